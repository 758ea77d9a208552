/*
 * Picks one tip text at random. All rows are numbered by TimeStr, newest first, and a random row
 * number from 1 to the row count is chosen. The same query is then run again, filtered to that
 * row, and its first column is returned; an empty table gives an empty string.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DAL;
using Model;
using Common;
namespace BLL
{
    /// <summary>
    /// 提示信息表
    /// </summary>
    public class RENDATIX_B_Caution
    {
        /// <summary>
        /// 随机查询一条提示信息
        /// </summary>
        /// <returns></returns>
        public string GetCaution()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ContentStr,Row FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (order by TimeStr desc) AS Row,ContentStr from RENDATIX_Caution C");
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString());
            int count = ds.Tables[0].Rows.Count;

            if (count > 0)
            {
                Random random = new Random();
                // Next excludes its upper bound, so a count of 5 gives i from 1 to 5, matching the
                // ROW_NUMBER range.
                int i = random.Next(1, count + 1);

                strSql.AppendFormat(" WHERE TT.Row=" + i + "");
            }
            if (count > 0)
            {
                return DBHelper.Query(strSql.ToString()).Tables[0].Rows[0][0].ToString();
            }
            else { return ""; }

        }
    }
}
