/*
 * Serves department and personnel requests chosen by Method. These cover listing the department
 * tree, adding, renaming and deleting departments, and moving a user into a department. They also
 * cover paging through the people in one department, or across the service with a search on a
 * chosen column. Each branch calls the unit business class and writes its result straight to the
 * response. Here the Edition setting is decrypted on every request into a local variable, not
 * cached in a static field.
 */
using System;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BLL.system;

namespace CRMSYS.Handlers.system
{
    public partial class Unit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Edition = Common.DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);//版本
            switch (Request["Method"].ToString())
            {
                #region 瀏覽部門
                case "loadunit":

                    string serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());

                    BLL.system.RENDATIX_B_Unit bll = new BLL.system.RENDATIX_B_Unit();
                    Response.Clear();
                    Response.Write(bll.getUnit2json(serviceID, Edition));
                     Response.End();

                    break;
                #endregion 瀏覽部門

                #region 山寨ztree
                case "ld":
                      // ld ignores all parameters and always writes this fixed literal.
                      string strjson = "{'for-sale':{'name':'For Sale','type':'folder'},'vehicles':{name:'Vehicles','type':'folder'},'rentals':{'name':'Rentals','type': 'folder'},'real-estate':{'name':'Real Estate',type:'folder'},'pets':{'name':'Pets','type':'folder'},'tickets':{'name':'Tickets','type':'item'},'services':{'name':'Services','type':'item'},'personals':{'name':'Personals','type':'item'}}";

                    Response.Clear(); 
                    Response.Write(strjson);
                     Response.End();
                    break;
                #endregion 山寨ztree

                #region 添加部門
                case "Add":
                    Model.system.RENDATIX_M_Unit model1 = new Model.system.RENDATIX_M_Unit();
                    model1.unitName = Request.Form["txtName"].ToString();
                    model1.serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    // For Add, txtID holds the parent department, while the edit branch reads the
                    // same field as the department's own ID.
                    model1.parentID = Request.Form["txtID"].ToString();
            
                    BLL.system.RENDATIX_B_Unit bll1 = new BLL.system.RENDATIX_B_Unit();
                    Response.Clear(); 
                    Response.Write(bll1.addUnit(model1));
                     Response.End();
                    break;
                #endregion 添加部門

                #region 刪除部門
                case "del":
                    string unitID = Request["id"].ToString();                    
                    BLL.system.RENDATIX_B_Unit bll2 = new BLL.system.RENDATIX_B_Unit();
                    Response.Clear(); 
                    Response.Write(bll2.delUnit(unitID));
                     Response.End();
                    break;
                #endregion 刪除部門

                #region 修改部門
                case "edit":
                    Model.system.RENDATIX_M_Unit model2 = new Model.system.RENDATIX_M_Unit();
                    model2.unitName = Request.Form["txtName"].ToString();
                    model2.ID = Request.Form["txtID"].ToString();                   
                    BLL.system.RENDATIX_B_Unit bll3 = new BLL.system.RENDATIX_B_Unit();
                    Response.Clear(); 
                    Response.Write(bll3.editUnit(model2));
                     Response.End();
                    break;
                #endregion 修改部門

                    #region 更改部門
                    case "adduser":
                    // adduser assigns the user named by userid to the department named by depid,
                    // passing both values as received.
                    string id = Request["userid"].ToString();
                    string depID = Request["depid"].ToString();
                     Response.Clear(); 
                    BLL.system.RENDATIX_B_Unit bll4 = new BLL.system.RENDATIX_B_Unit();
                    Response.Write(bll4.addUserByUnit(id, depID));
                     Response.End();
                    break; 
                #endregion 更改部門

                #region 瀏覽人员
                case "loadperson":

                    // Page 0 counts as page 1; page 2 with rows 20 requests rows 21 to 40.
                    int m = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int n = Convert.ToInt32(Request["rows"].ToString());
                    string serviceIDss = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    // belongDeparment is matched with like and wildcards on both sides, so an ID
                    // that is a substring of another matches both; for example, 1 also matches 12.
                    string depID1 = Request["parentID"].ToString().Replace("'", "''");

                    BLL.system.RENDATIX_B_Unit bll6 = new BLL.system.RENDATIX_B_Unit();
                    string where = "";

                    if (Edition == "0")
                    {
                        where = where + "  T.ServiceID='" + serviceIDss + "'   and T.belongDeparment like '%" + depID1 + "%'";
                    }
                    else
                    {
                        where = " T.belongDeparment like '%" + depID1 + "%'";
                    }
                    
                    // The fifth argument is 0 here and 1 in loadallperson, and Edition is passed
                    // through as well.
                    Response.Write(bll6.getClientByUnit2json(where, "", (m - 1) * n + 1, m * n, "0",Edition));
                     Response.End();
                    break;
                #endregion 瀏覽人员

                #region 所有人员
                case "loadallperson":

                    int m1 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int n1 = Convert.ToInt32(Request["rows"].ToString());
                    string serviceIDs = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());

                    BLL.system.RENDATIX_B_Unit bll5 = new BLL.system.RENDATIX_B_Unit();
                     Response.Clear(); 
                    string where1 = "";
                    // A column name cannot be quoted like a value, so every character other than
                    // word characters and dots is removed; for example, T.Name followed by a space
                    // and a bracket becomes T.Name.
                    string column = Regex.Replace(Request["name"].ToString(), @"[^\w\.]", "");
                    string value = Request["value"].ToString().Replace("'", "''");

                    if (Edition == "0")
                    {
                        // Only people with state 1 are listed, and the search is a substring match
                        // on the chosen column.
                        where1 = " T.state=1  and  T.ServiceID='" + serviceIDs + "' and " + column + "  like '%" + value + "%'";
                        Response.Write(bll5.getClientByUnit2json(where1, "", (m1 - 1) * n1 + 1, m1 * n1, "1",Edition));
                    }
                    else
                    {
                        where1 = " T.state=1  and   " + column + "  like '%" + value + "%'";
                        Response.Write(bll5.getClientByUnit2json(where1, "", (m1 - 1) * n1 + 1, m1 * n1, "1",Edition));
                    }

                    
                     Response.End();
                    break;
                #endregion 所有人员
            }

        }
    }
}
