/*
 * Maps price reference records in the RENDATIX_PriceReference table to SQL commands run through
 * DBHelper. The single-record methods bind every value as a typed SqlParameter. They turn
 * DBHelper.ExecuteSql's affected-row count into a bool that is true when at least one row changed.
 * DeleteList builds one numbered parameter per comma-separated ID. GetJiaGeListByPage splices its
 * filter and sort text directly into the query and runs it twice: first without bounds to count
 * rows, then limited to one page. The class keeps no state between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using Common;
using Model;
namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_PriceData
    /// </summary>
    public class RENDATIX_D_PriceData
    {
        public RENDATIX_D_PriceData()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            StringBuilder strSql = new StringBuilder();
            // The ID is bound as an NVarChar of up to 36 characters, and DBHelper.Exists decides
            // what the count means.
            strSql.Append("select count(1) from RENDATIX_PriceReference");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,36)			};
            parameters[0].Value = ID;

            return DBHelper.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_PriceData model)
        {
            StringBuilder strSql = new StringBuilder();
            // ID is not in the column list, so this insert never sets it. ServiceID is set only
            // here, because Update and SelectUpdate leave it unchanged.
            strSql.Append("insert into RENDATIX_PriceReference(");
            strSql.Append("priceName,priceType,state,memon,ServiceID)");
            strSql.Append(" values (");
            strSql.Append("@priceName,@priceType,@state,@memon,@serviceid)");
            SqlParameter[] parameters = {
					new SqlParameter("@priceName", SqlDbType.NVarChar,50),
					new SqlParameter("@priceType", SqlDbType.NVarChar,20),
					new SqlParameter("@state", SqlDbType.Bit,1),
					new SqlParameter("@memon", SqlDbType.NVarChar,50),
                    new SqlParameter("@serviceid",SqlDbType.NVarChar,50)};
            parameters[0].Value = model.priceName;
            parameters[1].Value = model.priceType;
            parameters[2].Value = model.state;
            parameters[3].Value = model.memon;
            parameters[4].Value = model.Serviceid;

            // Any exception from ExecuteSql is not caught here. It reaches the caller instead of
            // becoming a false result.
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_PriceData model)
        {
            StringBuilder strSql = new StringBuilder();
            // This rewrites the name, type, state and memo of the row whose ID matches. ServiceID
            // is not touched, so a record stays under the service it was added with.
            strSql.Append("update RENDATIX_PriceReference set ");
            strSql.Append("priceName=@priceName,");
            strSql.Append("priceType=@priceType,");
            strSql.Append("state=@state,");
            strSql.Append("memon=@memon");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@priceName", SqlDbType.NVarChar,50),
					new SqlParameter("@priceType", SqlDbType.NVarChar,20),
					new SqlParameter("@state", SqlDbType.Bit,1),
					new SqlParameter("@memon", SqlDbType.NVarChar,50),
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = model.priceName;
            parameters[1].Value = model.priceType;
            parameters[2].Value = model.state;
            parameters[3].Value = model.memon;
            parameters[4].Value = model.ID;

            // An ID that matches no row affects zero rows, so the method returns false rather than
            // throwing.
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from RENDATIX_PriceReference ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,36)			};
            parameters[0].Value = ID;

            // Deleting an ID that is not present affects zero rows and returns false.
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from RENDATIX_PriceReference ");
            // A null list is treated as empty. Split on an empty string still yields one element,
            // so the query always has at least one placeholder, which is then bound to an empty
            // string.
            string[] ids = (IDlist ?? "").Split(',');
            List<SqlParameter> parameters = new List<SqlParameter>();
            List<string> names = new List<string>();
            for (int i = 0; i < ids.Length; i++)
            {
                SqlParameter parameter = new SqlParameter("@ID" + i, SqlDbType.NVarChar, 36);
                // Spaces are trimmed first, then single quotes. For example, input 'a', 'b' gives
                // @ID0 = a and @ID1 = b. The values travel as parameters, so quotes around them
                // would otherwise become part of the ID.
                parameter.Value = ids[i].Trim().Trim('\'');
                parameters.Add(parameter);
                names.Add("@ID" + i);
            }
            // The IN list holds only placeholder names. For example, three IDs produce where ID in
            // (@ID0,@ID1,@ID2).
            strSql.Append(" where ID in (" + string.Join(",", names) + ")  ");
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters.ToArray());
            // The result is true if any listed row was removed, even when some IDs matched
            // nothing.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion  BasicMethod
        #region  ExtensionMethod

        /// <summary>
        /// Returns one page of price rows numbered by ROW_NUMBER, and sets total to the count of
        /// all rows matching strWhere.
        /// </summary>
        public DataTable GetJiaGeListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby and strWhere are trimmed before the emptiness check, so passing null for
            // either throws. A blank orderby falls back to newest TimeStr first. The text follows
            // "T.", so it must name a column of T.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // state is turned into display text: '启用' when the bit reads 'True', otherwise '停用'.
            // Callers therefore get a string, not a bool, in that column.
            strSql.Append(")AS Row, T.ID,T.priceName,T.priceType,(case T.state when 'True' then '启用' else '停用' end) as state,T.memon,T.ServiceID  from RENDATIX_PriceReference T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            //获取总条数
            DataSet ds = DBHelper.Query(strSql.ToString());
            // The unbounded query fetches the whole filtered set just so its row count can fill
            // total.
            total = ds.Tables[0].Rows.Count;
            // The page filter is appended to the same builder after counting. Row starts at 1 and
            // BETWEEN is inclusive, so startIndex 11 and endIndex 20 return rows 11 through 20,
            // which is ten rows.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
           
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool SelectUpdate(RENDATIX_M_PriceData model)
        {
            // Runs the same UPDATE as Update with the same five bound values. Like Update, it
            // returns true only when a row with model.ID was changed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_PriceReference set ");
            strSql.Append("priceName=@priceName,");
            strSql.Append("priceType=@priceType,");
            strSql.Append("state=@state,");
            strSql.Append("memon=@memon");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@priceName", SqlDbType.NVarChar,50),
					new SqlParameter("@priceType", SqlDbType.NVarChar,20),
					new SqlParameter("@state", SqlDbType.Bit,1),
					new SqlParameter("@memon", SqlDbType.NVarChar,50),
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = model.priceName;
            parameters[1].Value = model.priceType;
            parameters[2].Value = model.state;
            parameters[3].Value = model.memon;
            parameters[4].Value = model.ID;

            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion  ExtensionMethod
    }
}
