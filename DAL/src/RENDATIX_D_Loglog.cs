/*
 * Reads one page of the operation log in RENDATIX_Log_Tree, adds each entry's user display name
 * from RENDATIX_User, and reports the total number of matching entries.
 */
using System;
using System.Data;
using System.Text;
using Common;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Loglog (操作日志 RENDATIX_Log_Tree)
    /// </summary>
    public class RENDATIX_D_Loglog
    {
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby must not be null. It is prefixed with "T.", so it has to be a column of the
            // log table, optionally followed by asc or desc.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // userXM comes from the first RENDATIX_User row whose userName equals the log's
            // userID, and is NULL when there is none. Style 120 in varchar(19) gives "yyyy-mm-dd
            // hh:mi:ss".
            strSql.Append(@")AS Row, T.ID,T.userID,(select top 1 u.userXM from RENDATIX_User u where u.userName=T.userID) as userXM,
T.doSomething,T.serviceID,T.CompanyName,CONVERT(varchar(19),T.TimeStr,120) as TimeStr from RENDATIX_Log_Tree T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The total comes from running the unpaged query and counting its rows. The page
            // filter is appended only after that, so startIndex 11 and endIndex 20 return rows 11
            // to 20 (1-based, inclusive) of the total.
            total = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
    }
}
