/*
 * Writes and reads the records of RENDATIX_Services_Z, which hold a theme, description, start and
 * end times, result, state, service ID, contact and classification. Each write builds
 * parameterized SQL, runs it through DBHelper.ExecuteSql and returns true only when the
 * affected-row count is above zero. Null model values are sent as SQL NULL. Reads return
 * DataTables: one page of records, numbered with ROW_NUMBER and joined to
 * RENDATIX_All_ProblemClassification for the classification name, or the classification list
 * itself. No state is kept, so the calls may come in any order.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using Model;
using Common;
using System.Data;


namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Services_Z（向厂商提交的问题单）
    /// </summary>
    public class RENDATIX_D_Services_Z
    {
        public RENDATIX_D_Services_Z()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Services_Z model)
        {
            // ID is not in the column list, so this insert never sets it; each listed column takes
            // the model property of the same name.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_Services_Z(");
            strSql.Append("Theme,Description,TimeStr,Result,TimeEnd,State,ServiceID,ContactInformation,Classificationid,Adduser)");
            strSql.Append(" values (");
            strSql.Append("@Theme,@Description,@TimeStr,@Result,@TimeEnd,@State,@ServiceID,@ContactInformation,@Classificationid,@Adduser)");
            SqlParameter[] parameters = {
                    new SqlParameter("@Theme", SqlDbType.NVarChar,200),
                    new SqlParameter("@Description", SqlDbType.NVarChar,4000),
                    new SqlParameter("@TimeStr", SqlDbType.DateTime),
                    new SqlParameter("@Result", SqlDbType.NVarChar,4000),
                    new SqlParameter("@TimeEnd", SqlDbType.DateTime),
                    new SqlParameter("@State", SqlDbType.NVarChar,10),
                    new SqlParameter("@ServiceID", SqlDbType.NVarChar,50),
                    new SqlParameter("@ContactInformation", SqlDbType.NVarChar,100),
                    new SqlParameter("@Classificationid", SqlDbType.NVarChar,36),
                    new SqlParameter("@Adduser", SqlDbType.NVarChar,50)};
            // The object cast lets ?? apply to any property type. A null becomes DBNull.Value
            // because SqlClient treats a parameter whose Value is null as not supplied and fails
            // the command, while DBNull stores NULL.
            parameters[0].Value = (object)model.Theme ?? DBNull.Value;
            parameters[1].Value = (object)model.Description ?? DBNull.Value;
            parameters[2].Value = (object)model.TimeStr ?? DBNull.Value;
            parameters[3].Value = (object)model.Result ?? DBNull.Value;
            parameters[4].Value = (object)model.TimeEnd ?? DBNull.Value;
            parameters[5].Value = (object)model.State ?? DBNull.Value;
            parameters[6].Value = (object)model.ServiceID ?? DBNull.Value;
            parameters[7].Value = (object)model.ContactInformation ?? DBNull.Value;
            parameters[8].Value = (object)model.Classificationid ?? DBNull.Value;
            parameters[9].Value = (object)model.Adduser ?? DBNull.Value;

            // Database errors are not caught here and reach the caller; only a reported count of
            // zero gives false.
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
        /// 更新一条数据（处理结果）
        /// </summary>
        public bool Update(Model.RENDATIX_M_Services_Z model)
        {
            // Theme, description, start time and the other columns keep their values. The row is
            // found by ID, so an ID matching no row gives false; a null ID is sent as NULL, and
            // ID=NULL matches nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_Services_Z set ");
            strSql.Append("Result=@Result,");
            strSql.Append("TimeEnd=@TimeEnd,");
            strSql.Append("State=@State");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
                    new SqlParameter("@Result", SqlDbType.NVarChar,4000),
                    new SqlParameter("@TimeEnd", SqlDbType.DateTime),
                    new SqlParameter("@State", SqlDbType.NVarChar,10),
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = (object)model.Result ?? DBNull.Value;
            parameters[1].Value = (object)model.TimeEnd ?? DBNull.Value;
            parameters[2].Value = (object)model.State ?? DBNull.Value;
            parameters[3].Value = (object)model.ID ?? DBNull.Value;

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

        #endregion  BasicMethod
        #region  ExtensionMethod

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            SqlParameter[] parameters = {
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = (object)ID ?? DBNull.Value;

            int rows = DBHelper.ExecuteSql("delete from RENDATIX_Services_Z where ID=@ID ", parameters);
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
        /// 分页获取数据列表
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int count)
        {
            // Builds an outer select over a derived table TT, whose Row column numbers the
            // filtered records from 1 in the chosen order. For startIndex 11 and endIndex 20, the
            // second query returns records 11 to 20, both bounds included.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby must not be null, since Trim runs before the empty check. It is placed after
            // the prefix T., so it names a column of RENDATIX_Services_Z and may end in ASC or
            // DESC; an empty value sorts by newest TimeStr.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // Style 20 renders yyyy-mm-dd hh:mi:ss and varchar(16) keeps the first 16 characters,
            // so both times come back as text of the form yyyy-mm-dd hh:mi, without seconds. The
            // left join keeps records with no matching classification, and their Classification is
            // NULL.
            strSql.Append(")AS Row, T.ID,T.Theme,T.Description,CONVERT(varchar(16), T.TimeStr, 20) as TimeStr,T.Result,CONVERT(varchar(16), T.TimeEnd, 20) as TimeEnd,T.State,T.ServiceID,T.ContactInformation,T.Classificationid,C.Name as Classification,T.Adduser from RENDATIX_Services_Z T left join RENDATIX_All_ProblemClassification C on C.ID=T.Classificationid ");
            // strWhere is raw SQL inside the numbered query, so it filters before numbering. It
            // must use columns through T and C, not output names such as Row or Classification,
            // and it must not be null.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // count is taken by loading the whole result rather than with COUNT; the paged query
            // reuses the same builder with the row range appended.
            DataSet dsTotal = DBHelper.Query(strSql.ToString());
            count = dsTotal.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 问题分类列表
        /// </summary>
        public DataTable GetListByType()
        {
            return DBHelper.Query("select ID as id,Name as text from RENDATIX_All_ProblemClassification order by Sort").Tables[0];
        }
        #endregion  ExtensionMethod
    }
}
