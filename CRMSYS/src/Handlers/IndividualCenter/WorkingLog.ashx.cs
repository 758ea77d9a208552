/*
 * Serves working-log requests for the current user, with the Method parameter choosing the branch:
 * All returns one page of entries, Add creates an entry, Update changes an entry's content and Del
 * removes one. Each branch reads its inputs from Request, hands a filter or model to the
 * working-log BLL object, and writes that object's result as the whole plain-text response before
 * ending it. Whether entries are also filtered by service depends on the Edition setting, which is
 * decrypted once and shared by every request.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Management;//引用命名空间
using System.Data.SqlClient;
using BLL;
using Model;
using System.Web.UI.WebControls;
namespace CRMSYS.Handlers.IndividualCenter
{
    /// <summary>
    /// WorkingLog 的摘要说明
    /// </summary>
    public class WorkingLog : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Decrypted once when the class is first used and shared by every request; the value "0"
        /// makes All filter by the caller's decrypted service ID as well as by user.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        protected void Page_Load(object sender, EventArgs e)
        {
           
            // Request's indexer looks in the query string, form, cookies and server variables in
            // turn; a request without Method throws a null reference here, and a value matching no
            // case gets no output from this handler.
            switch (Request["Method"].ToString())
            {
                case "All":
                    int page;
                    // A page of "0" is treated as page 1; any other value must be numeric or the
                    // conversion throws.
                    if (Request["page"].ToString() == "0")
                    {
                        page = 1;
                    }
                    else
                    {
                        page = Convert.ToInt32(Request["page"].ToString());
                    }
                    // Rows are numbered from 1 and both bounds are inclusive: page 3 with rows 10
                    // gives start 21 and end 30.
                    int start = (page - 1) * Convert.ToInt32(Request["rows"].ToString()) + 1;
                    int end = page * Convert.ToInt32(Request["rows"].ToString());
                    string serviceID = "";
                    // Single quotes are doubled because the value is placed inside a quoted SQL
                    // literal in the filter text.
                    string userID = Request["userID"].ToString().Replace("'", "''");
                    if (Edition == "0")
                    {
                        serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                    }
                    // The filter is raw SQL on the alias T and is passed unchanged to
                    // GetListByPage; both branches below build it from the user ID, plus the
                    // service ID when Edition is "0".
                    string where = "";
                    if (Request["where"] == null)
                    {                        
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + serviceID + "' and T.FounderUser = '" + userID + "' ";
                        }
                        else
                        {
                            where = "  T.FounderUser = '" + userID + "' ";
                        }
                    }
                    else
                    {                        
                        if (Edition == "0")
                        {
                            where = " T.ServiceID='" + serviceID + "' and T.FounderUser = '"+userID+"' ";
                        }
                        else
                        {
                            where = " T.FounderUser = '" + userID + "' ";
                        }
                    }
                    BLL.RENDATIX_B_WorkingLog workinglog = new BLL.RENDATIX_B_WorkingLog();
                    // Clear discards anything already buffered, so the body holds only the list
                    // text.
                    Response.Clear();
                    Response.Write(workinglog.GetListByPage(where, "", start, end));
                    Response.End();
                    break;
                case "Add":
                    string ks = Request["ks"].ToString();
                    string js = Request["js"].ToString();
                    string bz = Request["bz"].ToString();
                    // Unlike All, the service ID is decrypted and stored whatever the Edition.
                    string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string userids = Request["userID"].ToString();
                    // The client sends these values URL-encoded, so they are decoded here; ks and
                    // js must then parse as dates or Convert.ToDateTime throws.
                    ks = Server.UrlDecode(ks);
                    js = Server.UrlDecode(js);
                    bz = Server.UrlDecode(bz);
                    Model.RENDATIX_M_WorkingLog modelworkinglogAdd = new Model.RENDATIX_M_WorkingLog();
                    modelworkinglogAdd.StartTime = Convert.ToDateTime(ks);
                    modelworkinglogAdd.EndTime = Convert.ToDateTime(js);
                    modelworkinglogAdd.Content = bz;
                    modelworkinglogAdd.serviceID = srvid;
                    modelworkinglogAdd.FounderUser = userids;
                    BLL.RENDATIX_B_WorkingLog bllworkinglogAdd = new BLL.RENDATIX_B_WorkingLog();
                    Response.Clear();
                    bool sucessAdd = bllworkinglogAdd.Add(modelworkinglogAdd);
                    Response.Clear();
                    // The client matches these exact texts, including the "sucess" spelling.
                    if (sucessAdd)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    Response.End();
                    break;
                case "Update":
                    string bzs = Request["bz"].ToString();
                    string id = Request["id"].ToString();
                    bzs = Server.UrlDecode(bzs);
                    Model.RENDATIX_M_WorkingLog modelworkinglogUpdate = new Model.RENDATIX_M_WorkingLog();
                    // Only the content and the ID come from the request; no times are sent on this
                    // path.
                    modelworkinglogUpdate.Content = bzs;
                    modelworkinglogUpdate.ID = id;
                    BLL.RENDATIX_B_WorkingLog bllworkinglogUpdate = new BLL.RENDATIX_B_WorkingLog();
                    Response.Clear();
                    bool sucessUpdate = bllworkinglogUpdate.Update(modelworkinglogUpdate);
                    Response.Clear();
                    if (sucessUpdate)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    Response.End();
                    break;
                case "Del":
                    string idDel = Request["id"].ToString();
                    BLL.RENDATIX_B_WorkingLog bllworkinglogDel = new BLL.RENDATIX_B_WorkingLog();
                    Response.Clear();
                    // Deletion is by the ID exactly as sent, and the boolean result is reported as
                    // the same two status texts.
                    bool sucessDel = bllworkinglogDel.Delete(idDel);
                    Response.Clear();
                    if (sucessDel)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    Response.End();
                    break;
            }
        }
    }
}
