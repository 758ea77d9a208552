/*
 * Business layer for departments. Add, edit, delete and member calls go to one shared data-access
 * object, while the department tree JSON is built here. getUnit2json takes each row whose ParentID
 * is '0' as a root and calls findChildren, which selects rows by ParentID from the same in-memory
 * table, recursing for every child. Each node carries id, text and an attributes array holding
 * parentID and unitMemon, plus a children array only when it has descendants.
 */
using System.Data;
using Model.system;
using Common;

using DAL.system;

namespace BLL.system
{
    /// <summary>
    /// 对部门信息表
    /// </summary>
    public class RENDATIX_B_Unit
    {

        
        private readonly RENDATIX_D_Unit dal = new RENDATIX_D_Unit();
      

        /// <summary>
        /// 根据自身服务器取部门信息
        /// </summary>
        /// <param name="serviceID"></param>
        /// <returns></returns>
        public string getUnit2json(string serviceID,string v)
        {
           DataTable dt= dal.getUnit(serviceID , v);

           DataRow[] dr = dt.Select("ParentID='0'");
           string  tree = "[";
          
            for (int i = 0; i < dr.Length; i++)
            {

                // The recursion runs over the table already loaded and makes no further database
                // calls.
                string tree2 = findChildren(dr[i]["Id"].ToString(), dt);

                tree += "{";

                // A root with no children leaves out the children key entirely rather than writing
                // an empty array.
                if (tree2.Length > 1)
                {
                    // The doubled braces are string.Format escapes that produce a literal { and }
                    // around the attributes object.
                    tree += string.Format("\"id\":\"{0}\",\"text\":\"{1}\",\"children\":[{2}],\"attributes\":[{{\"parentID\":\"0\",\"unitMemon\":\"{3}\"}}]", dr[i]["Id"].ToString(), dr[i]["unitName"].ToString(), tree2, dr[i]["unitMemon"].ToString());
                }
                else
                {

                    tree += string.Format("\"id\":\"{0}\",\"text\":\"{1}\",\"attributes\":[{{\"parentID\":\"0\",\"unitMemon\":\"{2}\"}}]", dr[i]["Id"].ToString(), dr[i]["unitName"].ToString(), dr[i]["unitMemon"].ToString());
                }



                tree += "},";


            }

            // If at least one root was written, its trailing comma is replaced by "]"; otherwise
            // "[" becomes "[]".
            if (tree.Length > 2)
            {
                tree = tree.Substring(0, tree.Length - 1) + "]";
            }
            else
            {
                tree += "]";
            }
            return tree;
        }


        /// <summary>
        /// 删除部门
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string  delUnit(string ID)
        {
            return dal.del(ID);
        }


        /// <summary>
        /// 编辑部门
        /// </summary>
        /// <param name="u"></param>
        /// <returns></returns>
        public string editUnit(RENDATIX_M_Unit  u)
        {
            return dal.edit(u);
        }


        /// <summary>
        /// 增加部门
        /// </summary>
        /// <param name="u"></param>
        /// <returns></returns>
        public string addUnit(RENDATIX_M_Unit u)
        {
            return dal.Add(u);
        }
        



        //单级递归

        public string   findChildren(string parenid, DataTable dt)
        {
            // Selects direct children in memory; parenid is quoted as a string, the same way
            // ParentID is compared with '0' for roots.
            DataRow[] dr = dt.Select("ParentID='" + parenid + "'");
            string tree= "";

            if (dr.Length > 0)
            {
                for (int i = 0; i < dr.Length; i++)
                {

                    tree += "{";
                    tree += string.Format("\"id\":\"{0}\",\"text\":\"{1}\",\"attributes\":[{{\"parentID\":\"{2}\",\"unitMemon\":\"{3}\"}}]", dr[i]["Id"].ToString(), dr[i]["unitName"].ToString(), parenid, dr[i]["unitMemon"].ToString());
                    string tree2=findChildren(dr[i]["Id"].ToString(), dt);
                  
                    
                    // A child with descendants gets a ,"children":[...] property after its
                    // attributes and a leaf gets none, so in a chain A→B→C only A and B carry
                    // children.
                    if (tree2.Length>1)
                    {

                        tree += string.Format(",\"children\":[{0}]", tree2);
                        
                    }
                    tree += "},";  

               }
                if (tree.Length > 0)
            {
                // Removes the comma after the last "},", so siblings come out as {...},{...},
                // ready to sit inside the caller's brackets.
                tree = tree.Substring(0, tree.Length - 1);
            }

            }


            return tree;
        }




        /// <summary>
        /// 根据部门ID查询员工信息
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        public string getClientByUnit2json(string strWhere, string orderby, int startIndex, int endIndex,string parentID,string v)
        {
            int totalCout;


            // parentID and v pass through to the data layer, and its out parameter sets totalCout.
            DataTable dt = dal.getUserByPageUnit(strWhere, orderby, startIndex, endIndex, out totalCout,parentID,v);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }




        /// <summary>
        /// 向部门添加员工
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="departmentID"></param>
        /// <returns></returns>
        public string addUserByUnit(string userID, string departmentID)
        {
            return dal.addUser(userID, departmentID);
        }

        
    }
}
