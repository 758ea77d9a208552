/*
 * Pages two lists: past function applications with their module names and a money total, and the
 * function-tree nodes that can be requested. Add records a pending application for each requested
 * chargeable node. Both paging methods build a ROW_NUMBER query wrapped as TT. They run it once in
 * full to count rows and then again limited to the inclusive row range. Add reports its outcome as
 * the strings "success" or "error".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_FunctionApplication (功能申请)
    /// </summary>
    public class RENDATIX_D_FunctionApplication
    {
        /// <summary>
        /// 申请日志分页
        /// </summary>
        /// <param name="strWhere">where条件(T)</param>
        /// <param name="where">合计金额的where条件</param>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount, string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // orderby is qualified with alias T; by default the newest ApplicationTime comes
                // first.
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.ApplicationTime desc");
            }
            // Both times are returned as yyyy-mm-dd hh:mi:ss text (style 120), and Allmoney is a
            // scalar subquery whose value is repeated on every row.
            strSql.Append(@")AS Row, T.ID,T.ModularID,f.TextShow as ModularName,T.Money,T.UnitPrice,T.Long,T.Entry,T.Beizhu,
CONVERT(varchar(19),T.ApplicationTime,120) as ApplicationTime,T.Approval,T.Remarks,CONVERT(varchar(19),T.ApprovalTime,120) as ApprovalTime,T.State,T.ServiceID,
(select isnull(sum(Money),0) from RENDATIX_FunctionApplication");
            // The where argument filters only the Allmoney sum, independently of strWhere, so
            // Allmoney can cover other rows than the list. A blank where sums the whole table, and
            // isnull yields 0 when nothing matches.
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" where " + where);
            }
            // The left join keeps applications whose ModularID has no tree node; their ModularName
            // is then NULL.
            strSql.Append(") as Allmoney from RENDATIX_FunctionApplication T left join RENDATIX_Tree_Fun f on f.ID=T.ModularID ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // Counted from the full result before the range filter is appended to the same
            // builder.
            recordCount = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 可申请的收费功能分页
        /// </summary>
        public DataTable GetListByGn(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // No alias is used here, so orderby is taken as is; the default order is by
                // sorter.
                strSql.Append("order by " + orderby);
            }
            else
            {
                strSql.Append("order by sorter");
            }
            strSql.Append(")AS Row, ID,ValueStr,TextShow,parentID,functionList,money,icon from RENDATIX_Tree_Fun ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            recordCount = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 保存功能申请 (gnlist: 逗号分隔的功能ID或功能名称)
        /// </summary>
        public string Add(string srvid, string userID, string gnlist)
        {
            try
            {
                List<SqlParameter> ps = new List<SqlParameter>();
                // Null service and user IDs are bound as empty strings so that the parameters are
                // always sent.
                ps.Add(new SqlParameter("@ServiceID", srvid ?? ""));
                ps.Add(new SqlParameter("@Entry", userID ?? ""));
                // ps is passed to InList and later goes with the insert, so the placeholders
                // spliced into both IN clauses bind from it. An empty list means no usable item,
                // and nothing is inserted.
                string list = DBHelper.InList(gnlist, ps);
                if (list.Length == 0)
                {
                    return "error";
                }
                // Inserts one row per node with frees='1' whose ID or TextShow is in the list, so
                // gnlist may mix IDs and names, and a node matched both ways is still one row.
                // Money and UnitPrice both copy the node's money, Long is 1 and State starts at
                // '0'.
                string sql = "insert into RENDATIX_FunctionApplication(ModularID,Money,UnitPrice,Long,Entry,ApplicationTime,State,ServiceID) " +
                    "select ID,money,money,1,@Entry,getdate(),'0',@ServiceID from RENDATIX_Tree_Fun where frees='1' and (ID in (" + list + ") or TextShow in (" + list + "))";
                int rows = DBHelper.ExecuteSql(sql, ps.ToArray());
                // Requesting only nodes without frees='1' inserts nothing and gives "error".
                return rows > 0 ? "success" : "error";
            }
            catch (Exception ex)
            {
                // Any exception is also reported as "error".
                return "error";
            }
        }
    }
}
