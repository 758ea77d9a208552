/*
 * Answers AJAX calls for plan and sales-opportunity records. The Method parameter picks a branch
 * in Page_Load, which reads request fields, calls a BLL object, writes a short status word or a
 * JSON page to the response and ends the request. Add, Update, Del and UpdateJHZhuangTai reply
 * "sucess" only when the BLL result reads "True", and "failed" otherwise. The two paging branches
 * turn a page number and row count into a 1-based inclusive row range. The static Edition value
 * decides whether opportunity queries and new customers are scoped by a decrypted service ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL.KaiFaJiHua;
using BLL;
using BLL.system;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using BLL.common;
using System.Timers;

namespace CRMSYS.Handlers.Development_plan.Development_plan
{
    public class DevelopmentPlan : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Decrypted once, when the class is first used, and shared by every request. When it
        /// equals "0", opportunity queries and new customers carry a service ID; any other value
        /// leaves them unscoped.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);

        protected void Page_Load(object sender, EventArgs e)
        {
            // Request.Params searches the query string, form, cookies and server variables. A
            // missing Method makes ToString throw before any branch runs.
            switch (Request.Params["Method"].ToString())
            {
                case "All":
                    RENDATIX_B_DevelopmentPlan developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    string DevelopmentPlanST = developmentPlan.SelectAll("all");
                    Response.Write(DevelopmentPlanST);
                    // Response.End stops the request here, so nothing after the returned list is
                    // written.
                    Response.End();
                    break;
                case "Add":
                    string JHNeiRong = Request.Form["JHNeiRong"].ToString();
                    string JHRiQi = Request.Form["JHRiQi"].ToString();
                    string JiHuiBianHao = Request["JiHuiBianHao"].ToString();
                    // Hsrvid arrives encrypted and is decrypted before it is passed as the service
                    // ID; Huserid is passed as the user name.
                    string ServiceID = Common.DESEncrypt.Decrypt(Request.Form["Hsrvid"].ToString());
                    string username = Request.Form["Huserid"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    string selectadd = developmentPlan.SelectAdd(JHNeiRong, JHRiQi, JiHuiBianHao, ServiceID, username);
                    // SelectAdd returns text, and only the exact string "True" counts as success.
                    if (selectadd == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "Update":
                    string UpdateJHNeiRong = Request.Form["UpdateJHNeiRong"].ToString();
                    string UpdateJHRiQi = Request.Form["UpdateJHRiQi"].ToString();
                    string UpdateJiHuaZhuangTai = Request.Form["UpdateJiHuaZhuangTai"].ToString();
                    string JHID = Request.Form["UpdateJHID"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    string Update = developmentPlan.SelectUpdate(UpdateJHNeiRong, UpdateJHRiQi, UpdateJiHuaZhuangTai, JHID);
                    if (Update == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "Del":
                    string ID = Request["ID"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    // Delete's result is converted to text so that it can be checked against
                    // "True" in the same way as the string-returning calls.
                    string Delete = developmentPlan.Delete(ID).ToString();
                    if (Delete == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "SelectPage":
                    // A page of "0" is treated as page 1. Any other value must parse as an
                    // integer, or Convert throws.
                    int pageNumb = Request["Page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["Page"].ToString());
                    int rows = Convert.ToInt32(Request["rows"].ToString());
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    // Clears anything already buffered so that the body holds only the JSON.
                    Response.Clear();
                    if (Request["ID"] == null)
                    {
                        // The row range is 1-based and inclusive: Page=3 with rows=10 asks for
                        // rows 21 to 30, and Page=0 asks for rows 1 to 10.
                        Response.Write(developmentPlan.GetListByPage2Json("", "", (pageNumb - 1) * rows + 1, pageNumb * rows));
                    }
                    else
                    {
                        // Single quotes are doubled so the ID stays inside one SQL string literal,
                        // e.g. O'Neil becomes O''Neil. Without an ID parameter no filter is
                        // applied.
                        string where = " JiHuiBianHao = '" + Request["ID"].ToString().Replace("'", "''") + "' ";
                        Response.Write(developmentPlan.GetListByPage2Json(where, "", (pageNumb - 1) * rows + 1, pageNumb * rows));
                    }
                    Response.End();
                    break;
                case "UpdateJHZhuangTai":
                    string ZT = Request["ZT"].ToString();
                    // ZT is URL-decoded before it is saved, so %20 in the request arrives as a
                    // space.
                    ZT = Server.UrlDecode(ZT);
                    string ID2 = Request["ID"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    string UpdateJHZhuangTai = developmentPlan.UpdateJHZhuangTai(ZT, ID2).ToString();
                    if (UpdateJHZhuangTai == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "SelectJiHui":
                    int page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int row = Convert.ToInt32(Request["rows"].ToString());
                    string ServiceID2 = "";
                    // Only edition "0" scopes by service. If Decrypt yields null, an empty string
                    // is used before the quotes are doubled.
                    if (Edition == "0")
                        ServiceID2 = (Common.DESEncrypt.Decrypt(Request["srvid"].ToString()) ?? "").Replace("'", "''");
                    string Username = Request["Userid"].ToString().Replace("'", "''");

                    BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities salesOpportunities = new RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    // Without a where parameter the list is filtered only by owner. With one, the
                    // name and value parameters add a LIKE condition.
                    if (Request["where"] == null)
                    {
                        string where = "";
                        string where2 = "";
                        if (Edition == "0")
                        {
                            where = " ServiceID='" + ServiceID2 + "' and username = '" + Username + "' ";
                            // where filters the opportunity rows by username. where2 applies to
                            // rows aliased T and matches the same user against ZhiPaiRen.
                            // getListByPage2Json receives both strings.
                            where2 = " T.ServiceID='" + ServiceID2 + "' and T.ZhiPaiRen = '" + Username + "' ";
                        }
                        else
                        {
                            where = "  username = '" + Username + "' ";
                            where2 = "  T.ZhiPaiRen = '" + Username + "' ";
                        }
                        Response.Write(salesOpportunities.getListByPage2Json(where, "", (page - 1) * row + 1, page * row,where2));
                    }
                    else
                    {
                        // Every character other than a letter, digit or underscore is stripped
                        // from the column name, e.g. "Ke Hu;1" becomes "KeHu1". The name is
                        // spliced in as a bare identifier, not as a quoted value.
                        string column = Regex.Replace(Request["name"].ToString(), "[^A-Za-z0-9_]", "");
                        string value = Request["value"].ToString();
                        // The value is URL-decoded first and has its quotes doubled second. The %
                        // wrappers below then let it match anywhere in the column.
                        value = Server.UrlDecode(value).Replace("'", "''");
                        string where = "";
                        string where2 = "";
                        if (Edition == "0")
                        {
                            where = " " + column + " like '%" + value + "%' and ServiceID='" + ServiceID2 + "' and username = '" + Username + "' ";
                            where2 = " T." + column + " like '%" + value + "%' and T.ServiceID='" + ServiceID2 + "' and T.ZhiPaiRen = '" + Username + "' ";
                        }
                        else
                        {
                            where = " " + column + " like '%" + value + "%' and  username = '" + Username + "' ";
                            where2 = " T." + column + " like '%" + value + "%' and T.ZhiPaiRen = '" + Username + "' ";
                        }
                        Response.Write(salesOpportunities.getListByPage2Json(where, "", (page - 1) * row + 1, page * row, where2));

                    }


                    Response.End();
                    break;
                case "AddKH":
                    string name = Request["name"].ToString();
                    string person = Request["lxr"].ToString();
                    string tel = Request["lxdh"].ToString();
                    // ServiceID2 is reset here, so editions other than "0" store an empty service
                    // ID on the new customer.
                    ServiceID2 = "";
                    if (Edition == "0")
                        ServiceID2 = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string user = Request["user"].ToString();
                    string id = Request["id"].ToString();
                    // name, lxr and lxdh arrive URL-encoded and are decoded before they are
                    // stored.
                    name = Server.UrlDecode(name);
                    person = Server.UrlDecode(person);
                    tel = Server.UrlDecode(tel);
                    Model.RENDATIX_M_Management customer = new Model.RENDATIX_M_Management();
                    // Each customer gets a fresh number from NewNumber. The address is left empty,
                    // the creator is the user parameter, and KeHuSuoShu is fixed to "0".
                    customer.KeHuBianHao = Common.PublicMethod.NewNumber();
                    customer.KeHuMingCheng = name;
                    customer.Contact = person;
                    customer.DianHuaHaoMa = tel;
                    customer.KeHuDiZhi = "";
                    // Every customer created through this branch gets this same fixed status text.
                    customer.ZhuangTai = "潜在客户";
                    customer.ChuangJianRen = user;
                    customer.ServiceID = ServiceID2;
                    customer.KeHuSuoShu = "0";
                    BLL.RENDATIX_B_Management management = new BLL.RENDATIX_B_Management();
                    // id is passed along with the customer, and the BLL's result string is written
                    // back unchanged.
                    string result = management.GenerateACustomer(customer, id);
                    Response.Write(result);
                    Response.End();
                    break;
                // Any Method value that matches no case, including an empty one, is answered with
                // "error".
                default:
                    Response.Clear();
                    Response.Write("error");
                    Response.End();
                    break;
            }
        }



    }

}
