/*
 * Reads and writes role rows in RENDATIX_Role and permission tree nodes in RENDATIX_Tree, building
 * SQL text with string.Format and passing every string value through EscapeSql before it goes
 * inside single quotes. In loadRole and loadAuth, a v of "0" narrows the query to one service; any
 * other value lists across all services. The write methods report outcomes as status strings
 * instead of throwing: success, error, exist, del, or success| followed by the new ID. loadAuth
 * and getAuByRole return null on failure.
 */
using Common;
using Model;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace DAL.system
{
    public class RENDATIX_D_Role
    {

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal, e.g. it's
        /// becomes it''s. Null comes back as null, which string.Format writes as an empty string,
        /// so a null argument ends up as ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public System.Data.DataTable loadRole(string v, string srvID)
        {
            System.Data.DataTable data;
            // Only the exact string "0" filters by service; null or any other value returns every
            // role. Rows come back oldest first by timestr. The key column is named ID in the
            // first branch and id in the second.
            if (v == "0")
            {
                data = DBHelper.GetDataTable(string.Format("select ID,roleName,permission,serviceID,deleteYes from RENDATIX_Role where serviceID='{0}' order by timestr asc", EscapeSql(srvID)));
            }

            else
            {
                data = DBHelper.GetDataTable(string.Format("select id,roleName,permission,serviceID,deleteYes from RENDATIX_Role order by timestr asc"));
            }
            return data;
        }


        public string updateRole(string ID, string name)
        {
            try
            {
                // Returns "success" even when no row has that ID, since the affected count is not
                // read; any exception becomes "error".
                string sql = string.Format("update RENDATIX_Role set roleName='{0}' where ID='{1}' ", EscapeSql(name), EscapeSql(ID));
                DBHelper.ExecuteSQL(sql);
                return "success";
            }
            catch (Exception e)
            {
                return "error";
            }
        }

        public string addRole(string name, string srvID)
        {
            try
            {
                // Role names only need to be unique within one serviceID. An existing match
                // returns "exist" and nothing is inserted.
                string sqlCheck = string.Format("select roleName from RENDATIX_Role where roleName='{0}' and serviceID='{1}'", EscapeSql(name), EscapeSql(srvID));
                System.Data.DataTable dataCheck = DBHelper.GetDataTable(sqlCheck);
                if (dataCheck.Rows.Count > 0) return "exist";

                // New roles are stored with deleteYes set to '1'; ID and timestr are not supplied
                // here.
                string sql = string.Format("insert into RENDATIX_Role (roleName,serviceID,deleteYes) values('{0}','{1}','1')", EscapeSql(name), EscapeSql(srvID));
                DBHelper.ExecuteSQL(sql);

                // The new ID is found by re-reading on the same name and serviceID pair just
                // checked. If no row is found, "del" is returned; otherwise the result is
                // "success|" plus the first matching ID.
                System.Data.DataTable data = DBHelper.GetDataTable(string.Format("select ID from RENDATIX_Role where roleName='{0}' and serviceID='{1}'", EscapeSql(name), EscapeSql(srvID)));
                if (data.Rows.Count < 1) return "del";
                return "success|" + data.Rows[0][0].ToString();
            }
            catch (Exception e)
            {
                return "error";
            }
        }

        public string delRole(string ID)
        {
            try
            {
                // Reports success whether or not a row was deleted.
                string sql = string.Format("delete from RENDATIX_Role where id='{0}'", EscapeSql(ID));
                DBHelper.ExecuteSQL(sql);
                return "success";
            }
            catch (Exception e)
            {
                return "error";
            }
        }

        //load auth
        public System.Data.DataTable loadAuth(string serviceID, string v)
        {
            try
            {
                string sql = "";
                // With v "0", only nodes of the given service are listed; any other v lists nodes
                // of every service. Both branches keep only nodes whose own v column is '0'.
                if (v == "0")
                {
                    // Grouping by every selected column, id included, returns each distinct row
                    // once. op is an empty placeholder column.
                    sql = string.Format("select id, parentID, [ValueStr], [TextShow], functionList,sorter,'' as op from RENDATIX_Tree where serviceid='{0}' and v='0'   group by parentID ,sorter,functionList,[TextShow],[ValueStr],id ", EscapeSql(serviceID));
                    
                }
                else
                {
                    sql = string.Format("select id, parentID, [ValueStr], [TextShow], functionList,sorter,'' as op from RENDATIX_Tree where  v='0'  group by parentID ,sorter,functionList,[TextShow],[ValueStr] ,id");
                }

                return DBHelper.GetDataTable(sql);
            }
            catch (Exception e)
            {
                // Any failure yields null instead of a table, so callers must check for it.
                return null;
            }
        }

        //link Authrity to Role
        public System.Data.DataTable getAuByRole(string id)
        {
            try
            {
                // Yields a one-column table holding the role's permission string. An unknown ID
                // gives an empty table and a failure gives null.
                string sql = string.Format("select permission from RENDATIX_Role where  ID='{0}'", EscapeSql(id));

                return DBHelper.GetDataTable(sql);
            }
            catch (Exception e)
            {
                return null;
            }
        }
        //save the role 's authrity
        public string saveRoleAu(string roleID, string roleData, string srvid, string v)
        {
            try
            {
                string sql = "";
                string str = "";
                string sqlup = "";
                // For v "0", the functionList values of the service's nodes whose v is '1' are
                // added after roleData before saving. Otherwise roleData is stored unchanged.
                if (v == "0")
                {
                    sql = string.Format("select id, parentID, [ValueStr], [TextShow], functionList,sorter,'' as op from RENDATIX_Tree where serviceid='{0}' and v='1'   group by parentID ,sorter,functionList,[TextShow],[ValueStr],id ", EscapeSql(srvid));
                    System.Data.DataTable dt = DBHelper.GetDataTable(sql);
                    if (dt.Rows.Count > 0)
                    {

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Blank entries are skipped, and each kept value is trimmed and
                            // followed by a comma. Values a and b build "a,b,", so a roleData of
                            // "x," is stored as "x,a,b,".
                            if (dt.Rows[i]["functionList"].ToString().Trim().Length > 0)
                            {
                                str += dt.Rows[i]["functionList"].ToString().Trim() + ",";
                            }
                        }

                    }
                    // Escaping is applied to the combined string, so quotes in either part are
                    // doubled.
                    sqlup = string.Format("update RENDATIX_Role set permission='{0}' where id='{1}'", EscapeSql(roleData + str), EscapeSql(roleID));

                }
                else
                {
                    sqlup = string.Format("update RENDATIX_Role set permission='{0}' where id='{1}'", EscapeSql(roleData), EscapeSql(roleID));
                }

                DBHelper.ExecuteSQL(sqlup);
                return "success";
            }
            catch (Exception e)
            {

                return "error";
            }
        }


    }
}
