/*
 * Business layer for login, logout, access logging, user lists and the role-filtered navigation
 * menu, with most methods forwarding to one shared RENDATIX_D_Common instance. loadMenu holds the
 * main logic: it loads every menu row for a service plus the user's permission string. It then
 * builds JSON by hand from the root rows (ParentID '0') and recurses through FindChild for their
 * descendants, keeping only entries whose ValueStr appears in that string. The registered-user
 * list methods replace each userMM value with DESEncrypt.Decrypt's output before returning it,
 * either as a JSON envelope or as the DataTable itself.
 */
using System;
using System.Data;
using DAL.common;
using Model.common;
using Common;
namespace BLL.common
{
    public class RENDATIX_B_UserLog
    {

        private readonly RENDATIX_D_Common dal = new RENDATIX_D_Common();
        public RENDATIX_B_UserLog()
        {

        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string userLog(RENDATIX_M_UserInfo model, out string serviceID, out string au, out string mm, out string ID_log)
        {
            // The data layer's Exists call sets the login outputs serviceID, au, mm and ID_log,
            // and they are passed straight back; its string return value is the login result.
            return dal.Exists(model, out serviceID, out  au, out  mm, out ID_log);
            
        }

        /// <summary>
        /// 用户以绑定的手机号登录
        /// </summary>
        public string userPhone(RENDATIX_M_UserInfo model, out string serviceID, out string au, out string mm, out string ID_log)
        {
            // Same out-parameter contract as userLog, backed by the data layer's Binding call.
            return dal.Binding(model, out serviceID, out au, out mm, out ID_log);
        }

        /// <summary>
        /// 记录主页访问
        /// </summary>
        public bool IndiLog(string name, string ip)
        {
            return dal.IndiLog(name, ip);
        }

        /// <summary>
        /// 云平台操作日志
        /// </summary>
        public string Insertlog(Model.RENDATIX_M_LogTree model)
        {
            return dal.Insertlog(model);
        }

        /// <summary>
        /// 获得登陆跳转用户信息
        /// </summary>
        public string GetUserList(string strWhere)
        {
            DataSet ds = dal.GetUserList(strWhere);
            // Only the first table of the DataSet is serialized, without the total/rows envelope.
            return JsonHelper.DataTableToJson(ds.Tables[0]);
        }



        //单级递归

        public string FindChild(string parenid, DataTable dt, string auth, string serviceID, string userID)
        {
            // Selects the direct children of parenid from the in-memory table; the recursion makes
            // no database calls.
            DataRow[] dr = dt.Select("ParentID='" + parenid + "'");
            string tree = "";

            if (dr.Length > 0)
            {
                for (int i = 0; i < dr.Length; i++)
                {
                    // A child is kept only if auth contains its ValueStr as a substring. A skipped
                    // child is dropped together with its whole subtree, because the recursive call
                    // below is never reached for it.
                    if (!auth.Contains(dr[i]["ValueStr"].ToString()))
                    {
                        continue;
                    }

                    tree += "{";
                    // Each kept row writes text and url from textshow and NavigateUrl, followed by
                    // whatever the recursive call returns for that row's own children.
                    tree += string.Format("\"text\":\"{0}\",\"url\":\"{1}\"", dr[i]["textshow"].ToString(), dr[i]["NavigateUrl"].ToString());
                    tree += FindChild(dr[i]["Id"].ToString(), dt, auth, serviceID, userID);
                    tree += "},";
                }
                // Strips the trailing comma left by the last "},". When no child passed the
                // filter, tree stays empty and "" is returned.
                if (tree.Length > 1)
                {
                    tree = tree.Substring(0, tree.Length - 1);
                }


            }

            return tree;
        }


        /// <summary>
        /// 不同用户级别加载菜单
        /// </summary>
        /// <param name="serviceID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string loadMenu(string serviceID, string userID)
        {
            // Loads every menu row for the service once; FindChild then walks this table in
            // memory.
            DataTable dt = dal.LoadAllMenu(serviceID);

            //auth 存储菜单权限思路 菜单id,菜单权限；菜单id2，菜单权限1+菜单权限2+菜单权限n；
            string auth = dal.loadByUserMenu(serviceID,userID);

            // Root entries are those whose ParentID is the string '0'.
            DataRow[] dr = dt.Select("ParentID='0'");
            //lvl=1表示只查找根节点


            DataRow[] dr1 = dt.Select("lvl=1");


            string tree = "[";
            for (int i = 0; i < dr.Length; i++)
            {

                // A root whose filtered children give an empty string is skipped, so a section
                // with no permitted child never appears; the root itself is not checked against
                // auth.
                string tree2 = FindChild(dr[i]["Id"].ToString(), dt, auth, serviceID, userID);

                if (tree2 == "")
                {
                    continue;
                }

                tree += "{";
                tree += string.Format("\"title\":\"{0}\",\"icon\":\"{1}\",\"rows\":[{2}]", dr[i]["textshow"].ToString(), dr[i]["icon"].ToString(), tree2);

                tree += "},";


            }

            // A length above 2 means at least one root object was written after "[", and its
            // trailing comma is replaced with "]". Otherwise "[" becomes "[]".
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
        //得到菜单权限

        public string getAuthoByRole(string serviceID, string  userID)
        {
           return dal.loadByUserMenu(serviceID, userID);
        }



        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 分页获取数据列表(用于union all 前面字段不唯一的时候用)
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string GetListByPage2Json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout;
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// 指定主键的唯一性 返回参数分页json  日志表专用
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="key"> 主键</param>
        /// <returns></returns>
        public string GetListByPage2Json(string strWhere, string orderby, int startIndex, int endIndex, string key)
        {
            int totalCout = 0;//方法参数

            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out totalCout, key);

            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";



        }


        /// <summary>
        /// 注册用户列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string ZhuCeYH_B(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;//方法参数

            DataTable dt = dal.ZhuCeYH_D(strWhere, orderby, startIndex, endIndex, out totalCout);
            string dpwd = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Overwrites each row's userMM with DESEncrypt.Decrypt's output, so the serialized
                // rows carry the decrypted value.
                dpwd = DESEncrypt.Decrypt(dt.Rows[i]["userMM"].ToString());
                dt.Rows[i]["userMM"] = dpwd;
            }
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// 注册用户列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public DataTable ZhuCeYH_S(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;//方法参数

            DataTable dt = dal.ZhuCeYH_D(strWhere, orderby, startIndex, endIndex, out totalCout);
            string dpwd = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dpwd = DESEncrypt.Decrypt(dt.Rows[i]["userMM"].ToString());
                dt.Rows[i]["userMM"] = dpwd;
            }
            // Same decryption as ZhuCeYH_B, but the modified table itself is returned and the
            // total count is discarded.
            return dt;
        }



        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public DataTable GetGongSiXinxi(string where)
        {

            return dal.GetGongSiXinxi(where);
        }




        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string OutLogin(RENDATIX_M_UserInfo model)
        {

            return dal.OutLogin(model);
        }


        /// <summary>
        /// 当注销时需查询其登陆时插入的时间
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public string GetLog_ID(string user)
        {
            DataTable dt = dal.GetLog_ID(user);

            // Returns the first row's ID, or an empty string when the query finds no row for the
            // user.
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["ID"].ToString();

            }
            return "";
        }

    }
}
