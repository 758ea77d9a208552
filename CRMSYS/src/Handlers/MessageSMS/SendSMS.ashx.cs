/*
 * Answers SMS-related AJAX calls as a page. Page_Load reads the Method request value and runs one
 * branch, which builds its inputs from request values, calls RENDATIX_B_SMSRecord and writes that
 * call's result as the whole response. The "All" and "Loadjl" branches build SQL filter fragments
 * by joining strings. They use SqlText to double single quotes, and the static Edition setting
 * decides whether results are limited to the decrypted srvid. "fsSMS" first records the send
 * through the business layer and only then calls the SMS gateway, using credentials read from an
 * XML config file.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;
using BLL;
using Common;
using System.Web.SessionState;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace CRMSYS.Handlers.MessageSMS
{
    public class SendSMS : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing Method value throws a NullReferenceException here. An unrecognised value
            // matches no case, and this method writes nothing.
            switch (Request["Method"].ToString())
            {
                case "All":
                    // Page "0" is treated as page 1. The requested rows are a 1-based inclusive
                    // range, so page 3 with rows 10 asks for rows 21 to 30.
                    int pageIndex = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int pageSize = Convert.ToInt32(Request["rows"].ToString());
                    string ServerID = "";
                    // The decrypted srvid is used only when Edition is "0". Otherwise ServerID
                    // stays empty and no service filter is built below.
                    if (Edition == "0")
                    {
                        ServerID = SqlText(Common.DESEncrypt.Decrypt(Request["srvid"].ToString()));
                    }
                    string where = "";
                    string where1 = "";
                    string where2 = "";
                    // Without a where parameter, start, end and name are ignored. Only the service
                    // filter applies, if there is one, and where2 stays empty.
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + ServerID + "' ";
                            where1 = " j.ServiceID='" + ServerID + "' ";
                        }
                    }
                    else
                    {
                        string start = SqlText(Request["start"].ToString());
                        string end = SqlText(Request["end"].ToString());
                        string name = Request["name"].ToString();
                        // Decoding runs before SqlText, so quotes that appear only after decoding
                        // are doubled as well.
                        name = Server.UrlDecode(name);
                        name = SqlText(name);
                        if (name.Length > 0)
                        {
                            // where2 uses the y alias and is filled only for a non-empty name,
                            // while where repeats the same name match on the u alias.
                            where2 = "and y.userXM like '%" + name + "%' ";
                        }
                        if (Edition == "0")
                        {
                            where = " T.ServiceID='" + ServerID + "' and u.userXM like '%" + name + "%' ";
                            where1 = " j.ServiceID='" + ServerID + "' ";
                        }
                        else
                        {
                            where = " u.userXM like '%" + name + "%' ";
                        }
                        // Style 120 cut to 16 characters gives yyyy-mm-dd hh:mi, and the bounds
                        // are compared as text, so start and end must use that layout. A start
                        // opens a parenthesis that is closed after end or on its own; an end alone
                        // adds no parentheses.
                        if (start.Length > 0)
                        {
                            where += " and (CONVERT(nvarchar(16),T.TimeStr,120)>='" + start + "'";
                            where1 += " and (CONVERT(nvarchar(16),j.TimeStr,120)>='" + start + "'";
                            if (end.Length > 0)
                            {
                                where += " and CONVERT(nvarchar(16),T.TimeStr,120)<='" + end + "') ";
                                where1 += " and CONVERT(nvarchar(16),j.TimeStr,120)<='" + end + "') ";
                            }
                            else
                            {
                                where += ") ";
                                where1 += ") ";
                            }
                        }
                        else
                        {
                            if (end.Length > 0)
                            {
                                where += " and CONVERT(nvarchar(16),T.TimeStr,120)<='" + end + "'";
                                where1 += " and CONVERT(nvarchar(16),j.TimeStr,120)<='" + end + "'";
                            }
                        }
                    }
                    RENDATIX_B_SMSRecord bll = new RENDATIX_B_SMSRecord();
                    Response.Clear();
                    Response.Write(bll.GetListByPage(where, "", (pageIndex - 1) * pageSize + 1, pageIndex * pageSize, where1, where2));
                    // Response.End raises ThreadAbortException to stop the request, so the break
                    // after it is never reached.
                    Response.End();
                    break;
                case "fsSMS":
                    string xmlist=Request["xmlist"].ToString();
                    string dhlist=Request["dhlist"].ToString();
                    string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string userid=Request["userid"].ToString();
                    string content=Request["nr"].ToString();
                    xmlist= Server.UrlDecode(xmlist);
                    dhlist=Server.UrlDecode(dhlist);
                    content=Server.UrlDecode(content);
                    RENDATIX_B_SMSRecord bll1 = new RENDATIX_B_SMSRecord();
                    string smscount = System.Configuration.ConfigurationManager.AppSettings["SMSCount"];
                    // Add's result is compared with the literal "sucess". Any other string it
                    // returns is written back unchanged, and no message is sent.
                    string msg = bll1.Add(xmlist, dhlist, srvid, userid, content, smscount);
                    if (msg == "sucess")
                    {
                        XmlDocument myxmldocument = new XmlDocument();
                        // The relative path is resolved from the requested handler's virtual
                        // folder, two levels up.
                        myxmldocument.Load(System.Web.HttpContext.Current.Server.MapPath("../../XMLConfig/SMSConfig.xml"));
                        // XmlDocument.GetElementById only finds attributes declared as ID in a
                        // DTD. Without that declaration in the config file, root is null and the
                        // next line throws.
                        XmlElement root = myxmldocument.GetElementById("dx20130817042016");
                        // The first three child nodes must be, in this order, the encrypted appid,
                        // secret and qm. The decrypted qm is appended to the message text that is
                        // sent.
                        string appid = Common.DESEncrypt.Decrypt(root.ChildNodes[0].InnerText);
                        string appsecrt = Common.DESEncrypt.Decrypt(root.ChildNodes[1].InnerText);
                        string qm = Common.DESEncrypt.Decrypt(root.ChildNodes[2].InnerText);
                        // The MD5 is taken over appid followed by the secret, and Mt receives it
                        // together with the plain appid.
                        string md5 = CRMTCWLMobileSMS.getMD5(appid + appsecrt);
                        string mtresult = CRMTCWLMobileSMS.Mt(appid, md5, dhlist, content + qm, "", "", "");
                        // Only this exact result text turns the reply into "false"; every other
                        // text from Mt gives "sucess".
                        if (mtresult == "发送失败！参数错误，请检测所有参数。返回值是：-6")
                        {
                            msg = "false";
                        }
                        else
                        {
                            msg = "sucess";
                        }
                    }
                    Response.Clear();
                    Response.Write(msg);
                    Response.End();
                    break;
                //加载短信记录
                case "Loadjl":
                    // Same paging rule as the All branch: page 0 becomes page 1 and the row range
                    // is computed the same way.
                    int pageIndex1 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int pageSize1 = Convert.ToInt32(Request["rows"].ToString());
                    string ServerID1 = "";
                    if (Edition == "0")
                    {
                        ServerID1 = SqlText(Common.DESEncrypt.Decrypt(Request["srvid"].ToString()));
                    }
                    string where4 = "";
                    string where3 = "";
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            where4 = "  T.ServiceID='" + ServerID1 + "' ";
                            // where3 is the same filter without the T alias; both are passed to
                            // GetListShenQing.
                            where3 = "  ServiceID='" + ServerID1 + "' ";
                        }
                    }
                    else
                    {
                        string start = SqlText(Request["start"].ToString());
                        string end = SqlText(Request["end"].ToString());

                        if (Edition == "0")
                        {
                            where4 = " T.ServiceID='" + ServerID1 + "' ";
                            where3 = "  ServiceID='" + ServerID1 + "' ";
                        }
                        if (start.Length > 0)
                        {
                            // Style 120 cut to 11 characters keeps only the yyyy-mm-dd date and
                            // one trailing space, so time of day plays no part in these bounds.
                            where4 += " and (CONVERT(nvarchar(11),T.ApplicationTime,120)>='" + start + "'";
                            where3 += " and (CONVERT(nvarchar(11),ApplicationTime,120)>='" + start + "'";
                            if (end.Length > 0)
                            {
                                where4 += " and CONVERT(nvarchar(11),T.ApplicationTime,120)<='" + end + "') ";
                                where3 += " and CONVERT(nvarchar(11),ApplicationTime,120)<='" + end + "') ";
                            }
                            else
                            {
                                where4 += ") ";
                                where3 += ") ";
                            }
                        }
                        else
                        {
                            if (end.Length > 0)
                            {
                                where4 += " and CONVERT(nvarchar(11),T.ApplicationTime,120)<='" + end + "'";
                                where3 += " and CONVERT(nvarchar(11),ApplicationTime,120)<='" + end + "'";
                            }
                        }
                    }
                    RENDATIX_B_SMSRecord bll2 = new RENDATIX_B_SMSRecord();
                    Response.Clear();
                    Response.Write(bll2.GetListShenQing(where4, "", (pageIndex1 - 1) * pageSize1 + 1, pageIndex1 * pageSize1, where3));
                    Response.End();
                    break;
                //获取余额
                case "GetMoney":
                    RENDATIX_B_SMSRecord bll3 = new RENDATIX_B_SMSRecord();
                    Response.Clear();
                    // Fixed arguments: two empty strings and rows 1 to 10.
                    Response.Write(bll3.GetMoney("", "", 1, 10));
                    Response.End();
                    break;
                //添加充值申请记录
                case "AddSQ":
                    string ServerID2 = "";
                    if (Edition == "0")
                    {
                        // srvid is decrypted only when Edition is "0". Otherwise ServiceID is
                        // saved as an empty string.
                        ServerID2 = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    string userID = Request["userID"].ToString();
                    string sl = Request["sl"].ToString();
                    string dj = Request["dj"].ToString();
                    string bz = Request["bz"].ToString();
                    string zong = Request["zong"].ToString();
                    ServerID2 =Server.UrlDecode(ServerID2);
                    userID =Server.UrlDecode(userID);
                    sl=Server.UrlDecode(sl);
                    dj=Server.UrlDecode(dj);
                    bz=Server.UrlDecode(bz);
                    zong=Server.UrlDecode(zong);
                    RENDATIX_M_SMSApplicationRecord model=new RENDATIX_M_SMSApplicationRecord();
                    model.ServiceID=ServerID2;
                    model.Entry=userID;
                    // sl must parse as an integer, and zong and dj as decimals, or Convert throws
                    // FormatException. A missing value throws earlier, at ToString.
                    model.Number=Convert.ToInt32(sl);
                    model.Money=Convert.ToDecimal(zong);
                    model.Unitprice=Convert.ToDecimal(dj);
                    model.Remarks=bz;
                    // The application time is the server's local clock at the moment of the
                    // request.
                    model.ApplicationTime=DateTime.Now;
                    RENDATIX_B_SMSRecord bll4 = new RENDATIX_B_SMSRecord();
                    Response.Clear();
                    Response.Write(bll4.AddShenQing(model));
                    Response.End();
                    break;
                case "GetCount":
                   // Returns the raw SMSCount setting, the same value fsSMS passes to Add. A
                   // missing setting writes nothing.
                   string msgcount = System.Configuration.ConfigurationManager.AppSettings["SMSCount"];
                   Response.Clear();
                   Response.Write(msgcount);
                   Response.End();
                    break;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal; for example,
        /// it's becomes it''s. Null comes back as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Decrypted once, when the class's static fields are initialised, and read by the All,
        /// Loadjl and AddSQ branches.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);//系统版本
    }
}
