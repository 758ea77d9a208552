/*
 * Serves grid data for two queries, chosen by the Method request value. loadapply lists sales
 * opportunities whose JiHuiZhuangTai is not the assigned status. applyuser lists application
 * users, either by saleid or by a column-and-value search. Each branch turns page and rows into an
 * inclusive row range and builds a SQL where fragment with quotes doubled by SqlEscape. It then
 * writes the BLL result and ends the response; any other Method gets the text error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Configuration;
using System.Text.RegularExpressions;

namespace CRMSYS.Handlers.SalesManagement.sellChance
{
    public class ChanceApply : System.Web.UI.Page
    {
        /// <summary>
        /// Read once per application domain when the class is first used; the value "0" adds a
        /// T.ServiceID filter to both loadapply where clauses.
        /// </summary>
        private static string Edition = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string method = Request["Method"].ToString();
            switch (method)
            {
                case "loadapply"://加载上次客户列表信息
                    // A page of "0" is treated as page 1; the range passed on runs from
                    // (page-1)*rows+1 to page*rows, so page 3 with 20 rows asks for rows 41 to 60.
                    int page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    // An absent rows value becomes 0, which gives the range 1 to 0.
                    int rows = Convert.ToInt32(Request["rows"] == null ? "0" : Request["rows"].ToString());
                    string srvid = "";
                    BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities sob = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    string where = string.Empty;
                    if (Edition == "0")
                    {
                       srvid = DESEncrypt.Decrypt(Request["srvid"].ToString());//获取父窗体传过来的当前所选服务ID
                    }
                    // Both branches keep the same JiHuiZhuangTai test, so a NULL status still
                    // counts as not assigned.
                    if (Request["stype"] == null)//如果查找的类型为null，则加载所有未指派的机会
                    {
                        if (Edition == "0")
                        {
                            where = " T.ServiceID='" + SqlEscape(srvid) + "' and (T.JiHuiZhuangTai <> '已指派' OR T.JiHuiZhuangTai IS NULL) ";
                        }
                        else
                        {
                            where = " (T.JiHuiZhuangTai <> '已指派' OR T.JiHuiZhuangTai IS NULL) ";
                        }
                    }
                    else
                    {
                        string name = Server.UrlDecode(Request["name"].ToString());
                        if (Edition == "0")
                        {
                            where = " T.ServiceID='" + SqlEscape(srvid) + "' and T.KeHuMingCheng like '%" + SqlEscape(name) + "%' and (T.JiHuiZhuangTai <> '已指派' OR T.JiHuiZhuangTai IS NULL) ";
                        }
                        else
                        {
                            where = " T.KeHuMingCheng like '%" + SqlEscape(name) + "%' and (T.JiHuiZhuangTai <> '已指派' OR T.JiHuiZhuangTai IS NULL) ";
                        }
                    }
                    Response.Write(sob.getShenQing(where, "", (page - 1) * rows + 1, page * rows));
                    Response.End();
                    break;
                case "applyuser":
                    int page1 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows1 = Convert.ToInt32(Request["rows"].ToString());
                    BLL.RENDATIX_B_SalesApplication.RENDATIX_B_SalesApplication csus = new BLL.RENDATIX_B_SalesApplication.RENDATIX_B_SalesApplication();
                    Response.Clear();
                    if (Request["saleid"] != null)
                    {
                        string saleid = Request["saleid"].ToString();
                        Response.Write(csus.GetListApplyUser(saleid, "", (page1 - 1) * rows1 + 1, page1 * rows1));
                    }
                    else
                    {
                        // name1 is placed into the SQL as a column name, so every character other
                        // than word characters and dots is stripped from it: T.KeHuMingCheng stays
                        // whole, while a space or quote is removed.
                        string name1 = Request["name"].ToString();
                        string value = Request["value"].ToString();
                        // Decoded before SqlEscape runs, so quotes that arrive URL-encoded are
                        // doubled too.
                        value = Server.UrlDecode(value);
                        where = " " + Regex.Replace(name1, @"[^\w\.]", "") + " like '%" + SqlEscape(value) + "%' ";//查找的条件
                        Response.Write(csus.GetListByPage2Json(where, "", (page1 - 1) * rows1 + 1, page1 * rows1));
                    }
                    Response.End();
                    break;
                default:
                    Response.Clear();
                    Response.Write("error");
                    Response.End();
                    break;
            }
        }
    }
}
