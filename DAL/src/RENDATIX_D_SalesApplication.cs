/*
 * Reads and writes rows of RENDATIX_SalesApplication, each tying an applicant to a sales
 * opportunity through SalesID. Writes send named parameters built by Param to DBHelper.ExecuteSql
 * and succeed when at least one row is affected. The three paged reads share one shape: a
 * ROW_NUMBER() over the chosen order is wrapped as TT and run once in full to count rows into
 * totalCout, then run again with a Row range appended. They differ in how opportunity and
 * user-name columns are joined and in where the caller's filter is applied.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_SalesApplication (售前申请表)
    /// </summary>
    public class RENDATIX_D_SalesApplication
    {
        /// <summary>
        /// Null becomes DBNull.Value because SqlClient treats an SqlParameter with a null Value as
        /// not supplied, which fails the command instead of storing NULL.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// 售前申请
        /// </summary>
        public bool Add(RENDATIX_M_SalesApplication model)
        {
            // TimeStr comes from the server's getdate(), so any time held by the model is not used
            // on insert.
            string strSql = "insert into RENDATIX_SalesApplication(SalesID,Applicant,ApplicationReason,TimeStr) values (@SalesID,@Applicant,@ApplicationReason,getdate())";
            return DBHelper.ExecuteSql(strSql, Param("@SalesID", model.SalesID), Param("@Applicant", model.Applicant), Param("@ApplicationReason", model.ApplicationReason)) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_SalesApplication model)
        {
            string strSql = "update RENDATIX_SalesApplication set SalesID=@SalesID,Applicant=@Applicant,ApplicationReason=@ApplicationReason where ID=@ID";
            return DBHelper.ExecuteSql(strSql, Param("@SalesID", model.SalesID), Param("@Applicant", model.Applicant), Param("@ApplicationReason", model.ApplicationReason), Param("@ID", model.ID)) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            return DBHelper.ExecuteSql("delete from RENDATIX_SalesApplication where ID=@ID", Param("@ID", ID)) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            // Each ID is deleted by its own statement, and the result is true when any one of them
            // removed a row.
            bool ok = false;
            foreach (string id in IDlist.Split(','))
            {
                // Spaces and single quotes are stripped, so 'a', 'b' yields a and b. The
                // non-short-circuit | keeps Delete running for every ID even after ok is already
                // true.
                ok = Delete(id.Trim().Trim('\'')) | ok;
            }
            return ok;
        }

        /// <summary>
        /// 申请记录(含机会)的分页查询；strWhere为外层条件，列名不带别名
        /// </summary>
        public DataSet GetChangesListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            // orderby is a column of the derived table A, optionally with a direction, e.g.
            // TimeStr asc. It and strWhere must not be null, because Trim is called on them.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by A." + orderby);
            }
            else
            {
                strSql.Append("order by A.TimeStr desc");
            }
            strSql.Append(")AS Row, A.* FROM ( ");
            strSql.Append("SELECT T.ID,T.SalesID,T.Applicant,T.ApplicationReason,T.TimeStr,u.userXM,s.JiHuiBianHao,s.KeHuMingCheng,s.JiHuiZhuangTai,s.ZhiPaiRen,s.ServiceID ");
            strSql.Append("from RENDATIX_SalesApplication T left join RENDATIX_XiaoShouJiHui s on s.ID=T.SalesID left join RENDATIX_User u on u.userName=T.Applicant ) A ");
            // strWhere filters A after the joins, so it names joined columns such as KeHuMingCheng
            // or userXM without an alias.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The count comes from running the unpaged query and counting its rows; only then is
            // the Row range appended. Row starts at 1 and between is inclusive, so startIndex 11
            // and endIndex 20 return the second page of ten.
            totalCout = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 某机会的申请人
        /// </summary>
        public DataSet GetApplyListByPage(string SalesID, string orderby, int startIndex, int endIndex, out int totalCout)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            strSql.Append(")AS Row, T.ID,T.SalesID,T.Applicant,T.ApplicationReason,T.TimeStr,u.userXM from RENDATIX_SalesApplication T left join RENDATIX_User u on u.userName=T.Applicant ");
            strSql.Append(" WHERE T.SalesID=@SalesID ) TT");
            // A separate parameter object is built for each query, because an SqlParameter can
            // belong to only one parameter collection at a time.
            totalCout = DBHelper.Query(strSql.ToString(), Param("@SalesID", SalesID)).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), Param("@SalesID", SalesID));
        }

        /// <summary>
        /// 申请记录的分页查询(别名T)
        /// </summary>
        public DataSet GetRecordListByPageSQ(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // userXM comes from a top 1 subquery rather than a join, so several users sharing a
            // userName cannot repeat an application row.
            strSql.Append(")AS Row, T.ID,T.SalesID,T.Applicant,T.ApplicationReason,T.TimeStr,(select top 1 userXM from RENDATIX_User where userName=T.Applicant) as userXM from RENDATIX_SalesApplication T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                // Here strWhere sits inside the numbered select, so it may use the T alias and
                // takes effect before rows are numbered.
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            totalCout = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString());
        }
    }
}
