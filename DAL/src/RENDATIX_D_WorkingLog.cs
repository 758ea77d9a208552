/*
 * Keeps work-log rows in RENDATIX_WorkingLog: inserts, content edits, deletes by one ID or by a
 * list of IDs, and a paged listing with formatted dates. Each write builds parameterized SQL, runs
 * it through DBHelper.ExecuteSql and returns true only when more than zero rows are affected. Null
 * model values are sent as DBNull. The listing runs its ROW_NUMBER query twice, first in full to
 * count the matching rows, then limited to the requested row range.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Model;
using Common;
using System.Data;


namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_WorkingLog
    /// </summary>
    public class RENDATIX_D_WorkingLog
    {
        public RENDATIX_D_WorkingLog()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_WorkingLog model)
        {
            // ID is not among the inserted columns. TimeStr comes from the model like the rest, so
            // a null TimeStr is stored as NULL rather than filled in here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_WorkingLog(");
            strSql.Append("Title,StartTime,EndTime,Content,FounderUser,serviceID,TimeStr)");
            strSql.Append(" values (");
            strSql.Append("@Title,@StartTime,@EndTime,@Content,@FounderUser,@serviceID,@TimeStr)");
            SqlParameter[] parameters = {
                    new SqlParameter("@Title", SqlDbType.NVarChar,200),
                    new SqlParameter("@StartTime", SqlDbType.DateTime),
                    new SqlParameter("@EndTime", SqlDbType.DateTime),
                    new SqlParameter("@Content", SqlDbType.NVarChar,4000),
                    new SqlParameter("@FounderUser", SqlDbType.NVarChar,50),
                    new SqlParameter("@serviceID", SqlDbType.NVarChar,50),
                    new SqlParameter("@TimeStr", SqlDbType.DateTime)};
            // SqlClient treats a parameter whose Value is null as not supplied and fails the
            // command, so each null is replaced by DBNull.Value.
            parameters[0].Value = (object)model.Title ?? DBNull.Value;
            parameters[1].Value = (object)model.StartTime ?? DBNull.Value;
            parameters[2].Value = (object)model.EndTime ?? DBNull.Value;
            parameters[3].Value = (object)model.Content ?? DBNull.Value;
            parameters[4].Value = (object)model.FounderUser ?? DBNull.Value;
            parameters[5].Value = (object)model.serviceID ?? DBNull.Value;
            parameters[6].Value = (object)model.TimeStr ?? DBNull.Value;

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
        /// 更新一条数据（只改日志内容）
        /// </summary>
        public bool Update(Model.RENDATIX_M_WorkingLog model)
        {
            // Title, times, author and serviceID stay unchanged. The row is found by ID, so an
            // unknown ID, or a null one sent as NULL, gives false.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_WorkingLog set ");
            strSql.Append("Content=@Content");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
                    new SqlParameter("@Content", SqlDbType.NVarChar,4000),
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = (object)model.Content ?? DBNull.Value;
            parameters[1].Value = (object)model.ID ?? DBNull.Value;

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
            strSql.Append("delete from RENDATIX_WorkingLog ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = (object)ID ?? DBNull.Value;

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
            strSql.Append("delete from RENDATIX_WorkingLog ");
            List<SqlParameter> parameters = new List<SqlParameter>();
            // DBHelper.InList receives the still-empty parameter list and returns the text placed
            // inside IN (...); whatever parameters it adds to that list are the ones sent with the
            // command. An empty result returns false before anything runs, so no delete without a
            // match clause is sent.
            string list = DBHelper.InList(IDlist, parameters);
            if (list.Length == 0) return false;
            strSql.Append(" where ID in (" + list + ")  ");
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters.ToArray());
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
        /// 分页查找工作日志
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount)
        {
            // Row numbers start at 1 and both bounds are included, so startIndex 1 and endIndex 15
            // give the first 15 logs. recordCount is the total of all logs matching strWhere, read
            // by loading them all.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby and strWhere must not be null, because Trim runs before each empty check.
            // orderby is prefixed with T., and an empty value sorts by newest StartTime.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.StartTime desc");
            }
            // StartTime, EndTime and TimeStr come back as text of the form yyyy-mm-dd hh:mi,
            // because style 20 output is cut to 16 characters. Callers therefore get strings
            // rather than DateTime values.
            strSql.Append(")AS Row, T.ID,T.Title,CONVERT(varchar(16), T.StartTime, 20) as StartTime,CONVERT(varchar(16), T.EndTime, 20) as EndTime,T.Content,T.FounderUser,T.serviceID,CONVERT(varchar(16), T.TimeStr, 20) as TimeStr from RENDATIX_WorkingLog T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                // The filter is raw SQL applied before numbering and can refer only to
                // RENDATIX_WorkingLog columns through the alias T.
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dsTotal = DBHelper.Query(strSql.ToString());
            recordCount = dsTotal.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        #endregion  ExtensionMethod
    }
}
