/*
 * Reads the last stored position of located users, joined to each user's name and phone from
 * RENDATIX_User. It can restrict rows to one service and add a caller-supplied condition, and it
 * returns the first result table.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;

namespace DAL
{
	/// <summary>
	/// 数据访问类:RENDATIX_D_Position
	/// </summary>
    public class RENDATIX_D_Position
    {
        /// <summary>
        /// 获得定位人员最后坐标
        /// </summary>
        public DataTable GetList(string ServerID,string strWhere,string flag)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select UserID,Position,P.TimeStr,IfLogin,Pic,P.ServiceID,U.userXM,U.phone ");
            strSql.Append(" FROM RENDATIX_Position P left join RENDATIX_User U on U.ID=P.UserID ");
            // Only flag "0" adds the ServiceID filter. Any other flag returns positions from every
            // service, although @ServiceID is still sent with the command.
            if(flag=="0")
			{
                strSql.Append(" where P.ServiceID=@ServiceID ");
			}
            if (strWhere.Trim() != "")
            {
                // The connector follows flag, because with "0" a where clause already exists. For
                // example, flag "1" with strWhere "UserID='5'" appends " where UserID='5'".
                // strWhere must not be null, since Trim is called on it.
                strSql.Append((flag == "0" ? " and " : " where ") + strWhere);
            }
            SqlParameter[] parameters = {
					new SqlParameter("@ServiceID", SqlDbType.NVarChar, 50)};
            parameters[0].Value = ServerID;
            DataSet ds = DBHelper.Query(strSql.ToString(), parameters);
            // When the query yields no table, the result is null rather than an empty table.
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }
	}
}
