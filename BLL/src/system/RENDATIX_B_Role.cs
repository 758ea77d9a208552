/*
 * Role management for a service. The CRUD calls pass to RENDATIX_D_Role and return its string
 * replies. loadAllRole builds a two-level JSON tree of permission rows by string concatenation.
 * getAuByRole joins a role's stored permission string and that tree with three hyphens, so the
 * caller can split the two parts apart.
 */
using System.Linq;
using DAL.system;
using System.Data;

namespace BLL.system
{
    public class RENDATIX_B_Role
    {
        private readonly DAL.system.RENDATIX_D_Role dal = new DAL.system.RENDATIX_D_Role();
        public string loadRole(string v,string srvID)
        {
            DataTable dt= dal.loadRole(v,srvID);
            return Common.JsonHelper.DataTableToJson(dt);
        }

        public string updateRole(string name,string id)
        {
            // The data layer takes id before name, the reverse of this method's parameter order.
            return dal.updateRole(id,name);
        }
        public string addRole(string name,string srvid)
        {
            return dal.addRole(name,srvid);
        }
        public string delRole(string id)
        {
            return dal.delRole(id);
        }


        public string loadAllRole(string v,string srvid)
        {
            // loadAuth takes srvid first and v second, the opposite of this method's argument
            // order.
            DataTable dt = dal.loadAuth(srvid,v);
            // Rows whose parentID is the text 0 become top-level groups. Every other row is
            // attached under the group whose id matches its parentID.
            DataRow[] pTable = dt.Select("parentID='0'");
            string data = "";

            for (int i = 0; i < pTable.Length; i++)
            {
                data += "{";
                // Only two levels are emitted. A row whose parentID matches no top-level id never
                // appears in the output.
                DataRow[] cTable = dt.Select("parentID='"+pTable[i]["id"]+"'");
                string astr = "";
                if (cTable.Length > 0)
                {
                    for (int j = 0; j < cTable.Length; j++)
                    {
                        astr += "{";
                        // Each child becomes an object with txtshow, au, value and op. The column
                        // values are inserted between quotes exactly as they are.
                        astr += "\"txtshow\":\"" + cTable[j]["TextShow"] + "\"," +
                            "\"au\":\"" + cTable[j]["functionList"] + "\"," +
                            "\"value\":\"" + cTable[j]["ValueStr"] + "\"," +
                            "\"op\":\"" + cTable[j]["op"] + "\"" +
                        
                        
                        "},";
                    }
                }
                if (astr.Length > 0)
                {
                    // Drops the comma after the last child, so {a},{b}, becomes {a},{b}.
                    astr = astr.Substring(0, astr.Length - 1);
                }
                data += "\"txt\":\"" + pTable[i]["TextShow"] + "\"," +
                    "\"child\":[" + astr + "]" + 
                    "},";
            }
            if (data.Length > 0)
            {
                // Applies the same trailing-comma trim to the outer list. With no top-level rows,
                // data stays empty and the result is [].
                data = data.Substring(0, data.Length - 1);
            }

            return "["+data+"]";
        }

        public string getAuByRole(string v,string roleid,string srvid)
        {
            DataTable dt = dal.getAuByRole(roleid);
            string str = "";
            if (dt.Rows.Count > 0)
            {
                // Only the first column of the first row is used as the role's permission string.
                // With no rows the string stays empty.
                str=dt.Rows[0][0].ToString();
            }
            string dtjson = loadAllRole(v,srvid);
            // For a stored string x and a tree [...], the result is x---[...].
            return str +"---"+ dtjson;
        }
        public string saveAuByRole(string role, string roleData, string srvid, string v)
        {
            return dal.saveRoleAu(role, roleData, srvid, v);
        }
        
    }
}
