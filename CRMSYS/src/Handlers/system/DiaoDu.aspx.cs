/*
 * Answers three AJAX calls chosen by Method. Load lists positions for a decrypted service ID,
 * optionally filtered by a fragment of a user name. GetCompany returns the Position field of the
 * company record, or "null" when there is none. Send reads encrypted SMS credentials from an XML
 * file and passes them, with the numbers and the text, to Mt. The static Edition value is handed
 * to the position and company BLL calls along with the service ID.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml;


namespace CRMSYS.Handlers.system
{
    public class DiaoDu : System.Web.UI.Page
    {
        /// <summary>
        /// Decrypted once and shared by every request; it is passed unchanged to GetList and
        /// GetModel.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        protected void Page_Load(object sender, EventArgs e)
        {
            switch (Request["Method"].ToString())
            {
                case "Load":
                    BLL.RENDATIX_B_Position Bll_Position = new BLL.RENDATIX_B_Position();
                    string userid = Request["userid"].ToString();
                    Response.Clear();
                    string ServiceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    // Without a where parameter no filter is sent. With one, the users form field
                    // becomes a LIKE filter on userXM with its quotes doubled, e.g. O'Li gives
                    // userXM like '%O''Li%'.
                    if (Request["where"] == null)
                    {
                        Response.Write(Bll_Position.GetList(ServiceID, "", Edition));
                    }
                    else
                    {
                        string users = Request.Form["users"].ToString().Replace("'", "''");
                        Response.Write(Bll_Position.GetList(ServiceID, " userXM like '%" + users + "%' ", Edition));
                    }
                    Response.End();
                    break;
                case "GetCompany":
                    Response.Clear();
                    userid = Request["userid"].ToString();
                    ServiceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    Model.RENDATIX_M_CompanyInformation Model_CompanyInformation = new Model.RENDATIX_M_CompanyInformation();
                    BLL.RENDATIX_B_CompanyInformation Bll_CompanyInformation = new BLL.RENDATIX_B_CompanyInformation();
                    Model_CompanyInformation = Bll_CompanyInformation.GetModel(ServiceID, Edition);

                    // A missing company record is answered with the literal text "null".
                    if (Model_CompanyInformation == null)
                    {
                        Response.Write("null");
                    }
                    else
                    {
                        Response.Write(Model_CompanyInformation.Position);
                    }
                    Response.End();
                    break;
                case "Send":
                    //发送短信
                    XmlDocument xmlsms = new XmlDocument();
                    // The path is resolved relative to this page, two folders up.
                    xmlsms.Load(System.Web.HttpContext.Current.Server.MapPath("../../XMLConfig/SMSConfig.xml"));
                    XmlElement xmlelesms = xmlsms.GetElementById("dx20130817042016");
                    // The element's first three child nodes, in order, hold the encrypted uid, key
                    // and tail. Reordering them in the XML changes which value lands where.
                    string smsuid = Common.DESEncrypt.Decrypt(xmlelesms.ChildNodes[0].InnerText);
                    string smskey = Common.DESEncrypt.Decrypt(xmlelesms.ChildNodes[1].InnerText);
                    string smstail = Common.DESEncrypt.Decrypt(xmlelesms.ChildNodes[2].InnerText);
                    // smspwd is getMD5 of the uid and key joined together, computed fresh for each
                    // request.
                    string smspwd = CRMTCWLMobileSMS.getMD5(smsuid + smskey);
                    string mobiles = Request.Form["lbTel"].ToString();
                    string content = Request.Form["content"].ToString();

                    // The decrypted tail is appended to the message text, and lbTel is passed
                    // exactly as posted.
                    string result = CRMTCWLMobileSMS.Mt(smsuid, smspwd, mobiles, content + smstail, "", "", "");
                    // Only this exact result text is reported as "failed"; every other result from
                    // Mt is reported as "success".
                    if (result == "发送失败！参数错误，请检测所有参数。返回值是：-6")
                    {
                        Response.Write("failed");
                    }
                    else
                    {
                        Response.Write("success");
                    }
                    Response.End();
                    break;
            }
        }
    }

}
