/*
 * Handles requests chosen by the Method parameter. "Add" builds a RENDATIX_M_Services_Z record
 * from query and form values and stores it through RENDATIX_B_Services_Z. "loadtype" returns that
 * business class's type list. Each branch clears the response, writes one result and ends it, and
 * any other Method value writes nothing.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;
using Common;
namespace CRMSYS.Handlers.ServiceManagement_Z
{
    public class ServiceManagement : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Decrypted once when the class is first used and shared by every request; it decides
        /// whether the service ID is read.
        /// </summary>
        private static string Edition = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);
        protected void Page_Load(object sender, EventArgs e)
        {
            string RequestName = Request["Method"].ToString();
            switch (RequestName)
            {
                case "Add":
                    string title = Request["bt"].ToString();
                    string LinkType = Request["lxdh"].ToString();
                    string ProblemCategory = Request["wtfl"].ToString();
                    string AddUser = Request["userID"].ToString();
                    // Stays empty unless the decrypted Edition equals "0", so srvid is read, and
                    // must then be present, only in that case.
                    string ServiceID = "";
                    if (Edition == "0")
                    {
                        ServiceID = DESEncrypt.Decrypt( Request["srvid"].ToString());
                    }
                    string AddContent = Request.Form["Content_i"].ToString();

                    // Every text value is URL-decoded before it is stored; the content comes from
                    // the form body and the rest from Request's combined collections.
                    title = Server.UrlDecode(title);
                    AddContent = System.Web.HttpUtility.UrlDecode(AddContent);
                    LinkType = Server.UrlDecode(LinkType);
                    ProblemCategory = Server.UrlDecode(ProblemCategory);
                    AddUser = Server.UrlDecode(AddUser);


                    RENDATIX_M_Services_Z model = new RENDATIX_M_Services_Z();
                    model.Theme = title;
                    model.Description = AddContent;
                    model.Adduser = AddUser;
                    model.State = "0";
                    model.Classificationid = ProblemCategory;
                    model.ServiceID = ServiceID;
                    model.ContactInformation = LinkType;
                    RENDATIX_B_Services_Z bll = new RENDATIX_B_Services_Z();
                    // The client receives only a success or failure word, chosen by the boolean
                    // that Add returns.
                    bool result = bll.Add(model);
                    Response.Clear();
                    if (result)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "loadtype":
                    RENDATIX_B_Services_Z bll_t = new RENDATIX_B_Services_Z();
                    Response.Clear();
                    Response.Write(bll_t.GetListByType());
                    Response.End();
                    break;
                default:
                    break;
           }
        }
    }
}
