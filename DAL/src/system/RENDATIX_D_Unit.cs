/*
 * Reads and changes departments in RENDATIX_Unit, assigns users to a department, and pages through
 * RENDATIX_User with each user's department and role names looked up per row. The edit, add,
 * delete and assign calls answer "success" or "error" and turn any exception into "error". Delete
 * answers "success" whenever no exception occurs, while the others also need at least one affected
 * row. All values go through Param.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Common;
using Model.system;

namespace DAL.system
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Unit (部门)
    /// </summary>
    public class RENDATIX_D_Unit
    {
        /// <summary>
        /// 取部门信息
        /// </summary>
        /// <param name="serviceID">服务ID</param>
        /// <param name="v">版本</param>
        public DataTable getUnit(string serviceID, string v)
        {
            // A NULL memo comes back as an empty string. The @serviceID parameter is sent either
            // way, but only v equal to "0" adds the filter; any other v, null included, returns
            // every department.
            string sql = "select ID as Id,unitName,isnull(unitMemon,'') as unitMemon,parentID as ParentID,serviceID from RENDATIX_Unit";
            if (v == "0")
            {
                sql += " where serviceID=@serviceID";
            }
            return DBHelper.Query(sql, Param("@serviceID", serviceID)).Tables[0];
        }

        /// <summary>
        /// 删除部门
        /// </summary>
        public string del(string ID)
        {
            try
            {
                DBHelper.ExecuteSql("delete from RENDATIX_Unit where ID=@ID", Param("@ID", ID));
                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// 编辑部门
        /// </summary>
        public string edit(RENDATIX_M_Unit u)
        {
            try
            {
                int rows = DBHelper.ExecuteSql("update RENDATIX_Unit set unitName=@unitName where ID=@ID", Param("@unitName", u.unitName), Param("@ID", u.ID));
                return rows > 0 ? "success" : "error";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// 增加部门
        /// </summary>
        public string Add(RENDATIX_M_Unit u)
        {
            try
            {
                string sql = "insert into RENDATIX_Unit(unitName,unitMemon,parentID,serviceID) values(@unitName,@unitMemon,@parentID,@serviceID)";
                // An empty or null parentID is stored as "0". The other values pass through Param,
                // so a null unitMemon is stored as an empty string.
                int rows = DBHelper.ExecuteSql(sql, Param("@unitName", u.unitName), Param("@unitMemon", u.unitMemon), Param("@parentID", string.IsNullOrEmpty(u.parentID) ? "0" : u.parentID), Param("@serviceID", u.serviceID));
                return rows > 0 ? "success" : "error";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// 根据部门分页取员工
        /// </summary>
        /// <param name="strWhere">where条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="startIndex">起始行号</param>
        /// <param name="endIndex">终止行号</param>
        /// <param name="parentID">"0" 部门人员, "1" 所有人员</param>
        /// <param name="v">版本</param>
        public DataTable getUserByPageUnit(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout, string parentID, string v)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // Null orderby or strWhere fails at Trim. An empty orderby sorts by newest timeStr,
            // and strWhere is raw SQL over alias T, applied before numbering.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.timeStr desc");
            }
            // bumen is the unit whose ID is the text after the first '|' in belongDeparment. For
            // "x|12", charindex gives 2 and substring starts at 3, yielding "12"; with no '|',
            // charindex is 0 and the whole value is used. state '0' shows as 禁用, and any other
            // value, NULL included, shows as 活动.
            strSql.Append(@")AS Row, T.ID,T.userName,T.userXM,T.serviceID,T.sex,T.phone,T.Email,T.address,T.belongDeparment,
(case T.state when '0' then '禁用' else '活动' end) as state,
(select top 1 s.unitName from RENDATIX_Unit s where s.ID=substring(T.belongDeparment,charindex('|',T.belongDeparment)+1,len(T.belongDeparment))) as bumen,
(select top 1 roleName from RENDATIX_Role r where r.ID=T.belongRole) as belongRole
 from RENDATIX_User T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");

            DataSet ds = DBHelper.Query(strSql.ToString());
            totalCout = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 向部门添加员工 (userID 可为逗号分隔的多个员工ID)
        /// </summary>
        public string addUser(string userID, string departmentID)
        {
            try
            {
                // @dep is added before InList runs, so InList appends its parameters after it and
                // its returned text fills the IN list. The department ID is written as given; with
                // no '|' in it, the bumen lookup above uses the whole value.
                List<SqlParameter> ps = new List<SqlParameter>();
                ps.Add(Param("@dep", departmentID));
                string sql = "update RENDATIX_User set belongDeparment=@dep where ID in (" + DBHelper.InList(userID, ps) + ")";
                int rows = DBHelper.ExecuteSql(sql, ps.ToArray());
                return rows > 0 ? "success" : "error";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// A null value becomes an empty string, not NULL as in the other data classes. The
        /// SqlParameter(string, object) constructor infers the SQL type from the value's CLR type.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? "");
        }
    }
}
