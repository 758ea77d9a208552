/*
 * Reads the RENDATIX_Area table: a paged listing with a total count, child lists by parent, and
 * lookups between an area's ID and its name. Lookups that find no row return an empty string
 * rather than null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;

namespace DAL.Area
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Area（地区 RENDATIX_Area，ParentID 为上级地区ID，'0' 为顶级）
    /// </summary>
    public class RENDATIX_D_Area
    {
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout)
        {
            string where = strWhere.Trim() != "" ? " WHERE " + strWhere : "";
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            strSql.Append(!string.IsNullOrEmpty(orderby.Trim()) ? "order by " + orderby : "order by T.ID");
            strSql.Append(")AS Row, T.ID,T.Name,T.ParentID from RENDATIX_Area T " + where + " ) TT");
            // Row numbers start at 1 and both bounds are inclusive, so startIndex 11 and endIndex
            // 20 return up to ten rows.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1} order by TT.Row", startIndex, endIndex);
            // The count applies the same filter but ignores paging, which gives the total for the
            // pager.
            totalCout = Convert.ToInt32(DBHelper.GetSingle("select count(1) from RENDATIX_Area T" + where));
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 下拉单列表：strWhere 为空时取上级为 id 的地区
        /// </summary>
        public DataTable GetList(string strWhere, string id)
        {
            // When strWhere is given, the @ParentID parameter is still sent but not used.
            // Otherwise a null id lists the areas under '0'.
            string sql = "select ID,Name,ParentID from RENDATIX_Area where " + (strWhere.Trim() != "" ? strWhere : "ParentID=@ParentID") + " order by ID";
            return DBHelper.Query(sql, new SqlParameter("@ParentID", id ?? "0")).Tables[0];
        }

        /// <summary>
        /// 得到地区名字
        /// </summary>
        public string GetAreaName(string id)
        {
            object obj = DBHelper.GetSingle("select Name from RENDATIX_Area where ID=@ID", new SqlParameter("@ID", id ?? ""));
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>
        /// 根据地名得到地区编码
        /// </summary>
        public string GetAreaID(string name)
        {
            // When several areas share a name, top 1 with no ordering returns whichever row the
            // server reads first.
            object obj = DBHelper.GetSingle("select top 1 ID from RENDATIX_Area where Name=@Name", new SqlParameter("@Name", name ?? ""));
            return obj == null ? "" : obj.ToString();
        }
    }
}
