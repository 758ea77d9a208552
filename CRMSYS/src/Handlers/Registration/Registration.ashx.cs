/*
 * Serves the registration and verification steps chosen by the Method parameter, replying with
 * short status texts, some followed by a comma and a query string of encrypted fields. Message
 * templates are rows of the template table selected by a configured key; their Content is split on
 * '|' and segments equal to a placeholder name are replaced before the pieces are joined again.
 * Codes from CreateVerificationCode are kept in Session["code"] by the sending branches and
 * checked once by zhuce, so a send must come before registration in the same session. Email goes
 * out through Pop3ForJmail.SendMail and SMS through CRMTCWLMobileSMS.Mt.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Management;//引用命名空间
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Text;
using BLL;
using Model;
using System.Web.UI.WebControls;

namespace CRMSYS.Handlers.Registration
{
    /// <summary>
    /// Registration 的摘要说明
    /// </summary>
    public class Registration : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// These settings are read once when the class is first used and shared by every request;
        /// several hold encrypted text that is decrypted at each use.
        /// </summary>
        private static string EmailAddress = System.Configuration.ConfigurationManager.AppSettings["Email"];
        private static string EmailAllName = System.Configuration.ConfigurationManager.AppSettings["EmailAllName"];
        private static string EmailName = System.Configuration.ConfigurationManager.AppSettings["EmailName"];
        private static string EmailMM = System.Configuration.ConfigurationManager.AppSettings["EmailMM"];
        private static string EmailService = System.Configuration.ConfigurationManager.AppSettings["EmailService"];
        /// <summary>
        /// Stored encrypted; it is decrypted and put into the verification email in place of the
        /// TimeEnd placeholder.
        /// </summary>
        private static string YZTime = System.Configuration.ConfigurationManager.AppSettings["VerificationTime"];
        /// <summary>
        /// These keys select template rows through the Comprehensive column; VerificationEmail and
        /// EmailSuccessful are looked up with Classification 1, and the phone, password and binding
        /// keys with Classification 0.
        /// </summary>
        private static string VerificationEmail = System.Configuration.ConfigurationManager.AppSettings["VerificationEmail"];
        private static string EmailSuccessful = System.Configuration.ConfigurationManager.AppSettings["EmailSuccessful"];
        private static string VerificationPhone = System.Configuration.ConfigurationManager.AppSettings["VerificationPhone"];
        private static string PhoneSuccessful = System.Configuration.ConfigurationManager.AppSettings["PhoneSuccessful"];
        private static string VerificationGetpwd = System.Configuration.ConfigurationManager.AppSettings["VerificationGetpwd"];
        private static string VerificationBindingphone = System.Configuration.ConfigurationManager.AppSettings["VerificationBindingphone"];
        /// <summary>
        /// 生成六位验证码
        /// </summary>
        private static int CreateVerificationCode()
        {
            // Four random bytes form an unsigned value from 0 to 4294967295; modulo 900000 maps it
            // to 0..899999, and adding 100000 shifts it to 100000..999999, so the code always has
            // six digits. Example: 1234567 % 900000 = 334567, giving 434567.
            byte[] bytes = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return 100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 900000);
        }
        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request without Method throws here; an unknown value reaches the default branch
            // and gets "error".
            switch (Request["Method"].ToString())
            {
                case "zhuce":
                    BLL.RENDATIX_B_Registration bll = new BLL.RENDATIX_B_Registration();
                    Model.RENDATIX_M_Registration model = new Model.RENDATIX_M_Registration();
                    string qymc = Request["qymc"].ToString();// 企业名称
                    string lxr = Request["lxr"].ToString();// 联系人
                    string sjh = Request["sjh"].ToString();// 手机号
                    string yx = Request["yx"].ToString();// 邮箱
                    string yzm = Request["yzm"].ToString();// 验证码
                    string tjr = Request["tjr"].ToString();// 推荐人  
                    // The service number is "SVR" plus local time to the second, so two
                    // registrations within the same second get the same number.
                    string bh = "SVR"+DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Browser name and version come from the request's capability data and are
                    // later encrypted into the returned or emailed link.
                    string Browser = Request.Browser.Browser;
                    string Version = Request.Browser.Version;
                    // Inputs arrive URL-encoded and are decoded before being placed in templates
                    // or encrypted.
                    qymc = Server.UrlDecode(qymc);
                    lxr = Server.UrlDecode(lxr);
                    sjh = Server.UrlDecode(sjh);
                    yx = Server.UrlDecode(yx);
                    yzm = Server.UrlDecode(yzm);
                    tjr = Server.UrlDecode(tjr);
                    string N;
                    // A result of "1" lets registration skip both the email link and the code
                    // check; any other value requires one of them. The huoqu branch returns the
                    // same value to the client.
                    N = bll.YanZhengYorN();
                    // Later code takes the first matching active row of these lookups, so a
                    // missing template row makes Rows[0] throw when that template is used.
                    DataTable dt = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '1' and Comprehensive = '"+VerificationEmail+"'");
                    DataTable dtyx = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '1' and Comprehensive = '" + EmailSuccessful + "'");
                    DataTable dtphone = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '0' and Comprehensive = '"+VerificationPhone+"'");
                    DataTable dtphoneok = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '0' and Comprehensive = '" + PhoneSuccessful + "'");
                    if (N != "1")
                    {
                        // When an email address is given, the email branch is taken and no SMS
                        // code is checked.
                        if (yx != "" && yx != null)
                        {
                            string Parameterbh = bh;
                            string ServiceNumber = Common.DESEncrypt.Encrypt(Parameterbh);
                            string T = Common.DESEncrypt.Encrypt(DateTime.Now.ToString());
                            // This query string, returned to the caller, carries the fields in
                            // plain text beside the encrypted T and ServiceNumber, while url2 for
                            // the email carries every field encrypted plus the browser name and
                            // version.
                            string url = "T=" + T + "&qymc=" + qymc + "&lxr=" + lxr + "&yx=" + yx + "&sjh=" + sjh + "&tjr=" + tjr + "&ServiceNumber=" + ServiceNumber;
                            string qymcs = Common.DESEncrypt.Encrypt(qymc);
                            string lxrs = Common.DESEncrypt.Encrypt(lxr);
                            string yxs = Common.DESEncrypt.Encrypt(yx);
                            string sjhs = Common.DESEncrypt.Encrypt(sjh);
                            string tjrs = Common.DESEncrypt.Encrypt(tjr);
                            string Parameterwebbrows = Common.DESEncrypt.Encrypt(Browser);
                            string Parameterweb = Common.DESEncrypt.Encrypt(Version);
                            string url2 = EmailAddress + "/Registration/UserInformation.htm?T=" + T + "&qymc=" + qymcs + "&lxr=" + lxrs + "&yx=" + yxs + "&sjh=" + sjhs + "&tjr=" + tjrs + "&ServiceNumber=" + ServiceNumber + "&webbrow=" + Parameterwebbrows + "&webVersion=" + Parameterweb;
                            string HTML = "";
                            // Content such as "Hi |Name|, valid |TimeEnd|" splits into "Hi ",
                            // "Name", ", valid ", "TimeEnd", ""; the Name and TimeEnd pieces are
                            // replaced and all pieces joined. Matching is exact, so a placeholder
                            // with spaces around it stays as literal text.
                            string cont = dt.Rows[0]["Content"].ToString();
                            string[] conte = cont.Split('|');
                            for (int i = 0; i < conte.Length; i++)
                            {
                                if (conte[i] == "Name")
                                {
                                    conte[i] = qymc;
                                }                               
                                if (conte[i] == "TimeEnd")
                                {
                                    conte[i] = Common.DESEncrypt.Decrypt(YZTime);
                                }
                                if (conte[i] == "LianJie")
                                {
                                    conte[i] = url2;
                                }
                                HTML += conte[i];
                            }
                            try
                            {
                                // The account name and password settings are decrypted twice and
                                // the server and sender settings once, so the stored values must
                                // be encrypted that many times; the subject is the template's Name
                                // column.
                                Pop3ForJmail.SendMail(Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailName)), Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailMM)), Common.DESEncrypt.Decrypt(EmailService), dt.Rows[0]["Name"].ToString(), HTML, Common.DESEncrypt.Decrypt(EmailAllName), yx, "");
                                Response.Clear();
                                // The "sucessyx" prefix tells the client that an email was sent,
                                // as opposed to a code being accepted.
                                Response.Write("sucessyx,"+url);//发送成功
                            }
                            catch (Exception ex)
                            {
                                // A send failure leaves as a new exception carrying only the
                                // original message, so no status text is written.
                                throw new Exception(ex.Message);
                            }
                        }
                        else
                        {
                            // The code must have been stored by an earlier send in this session;
                            // comparison is exact text, and a session without a code counts as a
                            // mismatch.
                            if (Session["code"] != null && Session["code"].ToString() == yzm)
                            {
                                // Because the code is removed before replying, a second
                                // registration with the same code gets "yzmcw".
                                Session.Remove("code");//验证码只用一次
                                string success = "True";
                                Response.Clear();
                                string Parameterbh = bh;
                                string ServiceNumber = Common.DESEncrypt.Encrypt(Parameterbh);
                                string T = Common.DESEncrypt.Encrypt(DateTime.Now.ToString());
                                string qymcs = Common.DESEncrypt.Encrypt(qymc);
                                string lxrs = Common.DESEncrypt.Encrypt(lxr);
                                string yxs = Common.DESEncrypt.Encrypt(yx);
                                string sjhs = Common.DESEncrypt.Encrypt(sjh);
                                string tjrs = Common.DESEncrypt.Encrypt(tjr);
                                string Parameterwebbrows = Common.DESEncrypt.Encrypt(Browser);
                                string Parameterweb = Common.DESEncrypt.Encrypt(Version);
                                // The same encrypted query string as the email link, returned to
                                // the client after "sucess,".
                                string url = "T=" + T + "&qymc=" + qymcs + "&lxr=" + lxrs + "&yx=" + yxs + "&sjh=" + sjhs + "&tjr=" + tjrs + "&ServiceNumber=" + ServiceNumber + "&webbrow=" + Parameterwebbrows + "&webVersion=" + Parameterweb;
                                Response.Clear();
                                if (success == "True")
                                {
                                    Response.Write("sucess," + url);//发送成功
                                }
                                else
                                {
                                    Response.Write("failed");//系统异常
                                }
                            }
                            else
                            {
                                Response.Clear();
                                Response.Write("yzmcw");//验证码错误
                            }
                        }
                    }
                    else
                    {
                            // With verification off, no browser fields are added and the encrypted
                            // fields go straight back after "sucess,".
                            model.Name = qymc;
                            model.Contacts = lxr;
                            model.Email = yx;
                            model.Phone = sjh;
                            model.ServiceID = bh;
                            model.Recommended = tjr;
                            string success = "True";
                            Response.Clear();
                            string Parameterbh = bh;
                            string ServiceNumber = Common.DESEncrypt.Encrypt(Parameterbh);
                            string T = Common.DESEncrypt.Encrypt(DateTime.Now.ToString());
                            string qymcs = Common.DESEncrypt.Encrypt(qymc);
                            string lxrs = Common.DESEncrypt.Encrypt(lxr);
                            string yxs = Common.DESEncrypt.Encrypt(yx);
                            string sjhs = Common.DESEncrypt.Encrypt(sjh);
                            string tjrs = Common.DESEncrypt.Encrypt(tjr);
                            string url = "T=" + T + "&qymc=" + qymcs + "&lxr=" + lxrs + "&yx=" + yxs + "&sjh=" + sjhs + "&tjr=" + tjrs + "&ServiceNumber=" + ServiceNumber;
                            Response.Clear();
                            if (success == "True")
                            {
                                Response.Write("sucess," + url);//发送成功
                            }
                            else
                            {
                                Response.Write("failed");//系统异常
                            }
                        
                    }
                    // Response.End stops the request here, so nothing after it in Page_Load runs.
                    Response.End();
                    break;
                case "User":
                    DataTable dtUser = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '1' and Comprehensive = '" + VerificationEmail + "'");
                    DataTable dtUseryx = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '1' and Comprehensive = '" + EmailSuccessful + "'");
                    DataTable dtphone2 = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '0' and Comprehensive = '" + VerificationPhone + "'");
                    DataTable dtphoneok2 = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '0' and Comprehensive = '" + PhoneSuccessful + "'");
                    // page and rows must be numeric, or the conversions throw before any message
                    // is sent.
                    int page;
                    if (Request["page"].ToString() == "0")
                    {
                        page = 1;
                    }
                    else
                    {
                        page = Convert.ToInt32(Request["page"].ToString());
                    }                    
                    int start = page;
                    int end = Convert.ToInt32(Request["rows"].ToString());
                    BLL.common.RENDATIX_B_UserLog bllLog = new BLL.common.RENDATIX_B_UserLog();
                    Response.Clear();
                    string srid = Request["srvid"].ToString();
                    // The service ID is quoted into SQL with single quotes doubled; unlike other
                    // handlers in this code, it is used as sent, without decryption.
                    string whereGongsi = " serviceID = '" + srid.Replace("'", "''") + "' ";
                    // The company row's phone column chooses between SMS and email, and its Name,
                    // TimeStr and Email fill the message; Rows[0] requires the service to exist.
                    DataTable dtGongsi = bllLog.GetGongSiXinxi(whereGongsi);
                    string strAllWhere = "serviceID = '" + srid.Replace("'", "''") + "' and sort = '0' ";
                    // The first account row of this service with sort 0 supplies the user name and
                    // password placed in the message.
                    DataTable dtTw = bllLog.ZhuCeYH_S(strAllWhere, "", 1, 10);

                    // An empty phone means the notice goes by email to the company's stored
                    // address, using the EmailSuccessful template.
                    if (dtGongsi.Rows[0]["phone"].ToString() == "")
                    {
                        string HTML1 = "";
                        string cont = dtUseryx.Rows[0]["Content"].ToString();
                        string[] conte = cont.Split('|');
                        for (int i = 0; i < conte.Length; i++)
                        {
                            if (conte[i] == "Name")
                            {
                                conte[i] = dtGongsi.Rows[0]["Name"].ToString();
                            }
                            if (conte[i] == "TimeStr")
                            {
                                conte[i] = dtGongsi.Rows[0]["TimeStr"].ToString();
                            }
                            if (conte[i] == "serviceID")
                            {
                                conte[i] = srid;
                            }
                            if (conte[i] == "YongHuMingCheng")
                            {
                                conte[i] = dtTw.Rows[0]["userName"].ToString();
                            }
                            if (conte[i] == "YongHuMiMa")
                            {
                                conte[i] = dtTw.Rows[0]["userMM"].ToString();
                            }
                            HTML1 += conte[i];
                        }
                        Pop3ForJmail.SendMail(Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailName)), Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailMM)), Common.DESEncrypt.Decrypt(EmailService), dtUseryx.Rows[0]["Name"].ToString(), HTML1, Common.DESEncrypt.Decrypt(EmailAllName), dtGongsi.Rows[0]["Email"].ToString(), "");

                    }
                    else
                    {//发送短信
                        XmlDocument xDoc = new XmlDocument();
                        // The path is resolved relative to this handler, two directories up;
                        // GetElementById finds the element only if the file declares its id
                        // attribute as an ID type, otherwise xe is null.
                        xDoc.Load(HttpContext.Current.Server.MapPath("../../XMLConfig/SMSConfig.xml"));
                        XmlElement xe = xDoc.GetElementById("dx20130817042016");

                        // The element's first three children hold the SMS account, password and
                        // service address, each encrypted.
                        string username = Common.DESEncrypt.Decrypt(xe.ChildNodes.Item(0).InnerText);//用户账号
                        string password = Common.DESEncrypt.Decrypt(xe.ChildNodes.Item(1).InnerText);
                        string baseUrl = Common.DESEncrypt.Decrypt(xe.ChildNodes.Item(2).InnerText);//接口地址
                        // The SMS call is given an MD5 digest of the account followed by the
                        // password, not the password itself.
                        string pwd = CRMTCWLMobileSMS.getMD5(username + password);
                        string strMessage = "";
                        string cont = dtphoneok2.Rows[0]["Content"].ToString();
                        string[] conte = cont.Split('|');
                        for (int i = 0; i < conte.Length; i++)
                        {
                            if (conte[i] == "Name")
                            {
                                conte[i] = dtGongsi.Rows[0]["Name"].ToString();
                            }
                            if (conte[i] == "TimeStr")
                            {
                                conte[i] = dtGongsi.Rows[0]["TimeStr"].ToString();
                            }
                            if (conte[i] == "serviceID")
                            {
                                conte[i] = srid;
                            }
                            if (conte[i] == "YongHuMingCheng")
                            {
                                conte[i] = dtTw.Rows[0]["userName"].ToString();
                            }
                            if (conte[i] == "YongHuMiMa")
                            {
                                conte[i] = dtTw.Rows[0]["userMM"].ToString();
                            }
                            strMessage += conte[i];
                        }
                        // The service address is appended to the message text itself.
                        string retString = CRMTCWLMobileSMS.Mt(username, pwd, dtGongsi.Rows[0]["phone"].ToString(), strMessage + baseUrl, "", "", "");
                        // Only this exact failure text counts as failure; any other return value
                        // is treated as sent.
                        if (retString == "发送失败！参数错误，请检测所有参数。返回值是：-6")
                        {
                            Response.Write("failed");//失败
                            // Ending here skips the list written below, so the client receives
                            // only "failed".
                            Response.End();
                        }
                    }                    
                    Response.Clear();
                    // On success, the reply is the first ten account rows of the service as
                    // formatted by ZhuCeYH_B.
                    Response.Write(bllLog.ZhuCeYH_B(strAllWhere, "", 1, 10));
                    Response.End();
                    break;
                case "shouji":
                    DataTable dtShouji = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '0' and Comprehensive = '" + VerificationPhone + "'");
                    string shouji = Request["phone"].ToString();                                        
                    // Each send replaces any earlier code in the session, so zhuce accepts only
                    // the newest one.
                    int iRandomNumber = CreateVerificationCode();
                    string yanzhengma = iRandomNumber.ToString();
                    Session["code"] = yanzhengma;
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(HttpContext.Current.Server.MapPath("../../XMLConfig/SMSConfig.xml"));
                    XmlElement xmlEl = xmlDoc.GetElementById("dx20130817042016");

                    string strUserName = Common.DESEncrypt.Decrypt(xmlEl.ChildNodes.Item(0).InnerText);//用户账号
                    string strPassword = Common.DESEncrypt.Decrypt(xmlEl.ChildNodes.Item(1).InnerText);
                    string strBaseUrl = Common.DESEncrypt.Decrypt(xmlEl.ChildNodes.Item(2).InnerText);//接口地址
                    string Pwd = CRMTCWLMobileSMS.getMD5(strUserName + strPassword);
                    string HTML2 = "";
                    string cons = dtShouji.Rows[0]["Content"].ToString();
                    string[] cons2 = cons.Split('|');
                    for (int i = 0; i < cons2.Length; i++)
                    {
                        // The SMS template has one placeholder, YanZhengMa, which is replaced by
                        // the six-digit code.
                        if (cons2[i] == "YanZhengMa")
                        {
                            cons2[i] = yanzhengma;
                        }
                        HTML2 += cons2[i];
                    }
                    string a2 = CRMTCWLMobileSMS.Mt(strUserName, Pwd, shouji, HTML2 + strBaseUrl, "", "", "");
                    // Replies "sucess" unless Mt returns the one failure text, in which case it
                    // replies "phoneend".
                    if (a2 != "发送失败！参数错误，请检测所有参数。返回值是：-6")
                    {
                        Response.Write("sucess");//发送成功
                    }
                    else
                    {
                        Response.Write("phoneend");//发送失败
                    }
                    Response.End();
                    break;
                case "AgainEmail":
                    DataTable dtAgainEmail = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '1' and Comprehensive = '" + VerificationEmail + "'");                    
                    // yx, qymc, lxr and tjr were declared in the zhuce section; switch sections
                    // share one scope, so they are assigned again here before use.
                    yx = Request["yx"].ToString();// 邮箱
                    // bh is the service number sent back by the client, not a new one, so the
                    // resent link refers to the same registration.
                    string bhs = Request["bh"].ToString();// 编号

                    qymc = Request["qymc"].ToString();// 企业名称
                    lxr = Request["lxr"].ToString();// 联系人                    
                    tjr = Request["tjr"].ToString();// 推荐人  
                    bhs = Server.UrlDecode(bhs);
                    yx = Server.UrlDecode(yx);
                    qymc = Server.UrlDecode(qymc);
                    lxr = Server.UrlDecode(lxr);
                    tjr = Server.UrlDecode(tjr);                   
                    string serviceID = bhs;
                    string ServiceNumbers = Common.DESEncrypt.Encrypt(serviceID);
                    string TT = Common.DESEncrypt.Encrypt(DateTime.Now.ToString());
                    string qymcss = Common.DESEncrypt.Encrypt(qymc);
                    string lxrss = Common.DESEncrypt.Encrypt(lxr);
                    string yxss = Common.DESEncrypt.Encrypt(yx);
                    string tjrss = Common.DESEncrypt.Encrypt(tjr);
                    // No phone is sent on this path, so the sjh field carries the encryption of an
                    // empty string.
                    string sjhss = Common.DESEncrypt.Encrypt("");
                    if (yx != "" && yx != null)
                    {
                        // This link points to the success page rather than the user-information
                        // page of the first email, and it carries no browser fields.
                        string url = EmailAddress + "/Registration/MailboxRegisteredSuccess.aspx?T=" + TT + "&qymc=" + qymcss + "&lxr=" + lxrss + "&yx=" + yxss + "&sjh=" + sjhss + "&tjr=" + tjrss + "&ServiceNumber=" + ServiceNumbers;
                        string HTML3 = "";
                        string cont = dtAgainEmail.Rows[0]["Content"].ToString();
                        string[] conte = cont.Split('|');
                        for (int i = 0; i < conte.Length; i++)
                        {
                            if (conte[i] == "Name")
                            {
                                conte[i] = qymc;
                            }
                            
                            if (conte[i] == "TimeEnd")
                            {
                                conte[i] = Common.DESEncrypt.Decrypt(YZTime);
                            }
                            if (conte[i] == "LianJie")
                            {
                                conte[i] = url;
                            }
                            HTML3 += conte[i];
                        }
                        Pop3ForJmail.SendMail(Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailName)), Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailMM)), Common.DESEncrypt.Decrypt(EmailService), dtAgainEmail.Rows[0]["Name"].ToString(), HTML3, Common.DESEncrypt.Decrypt(EmailAllName), yx, "");
                        Response.Write("sucess"); ;
                    }
                    else
                    {
                        // Without an email address nothing is sent.
                        Response.Write("failed");
                    }
                    
                    Response.End();
                    break;
                case "SendEmail":
                    Response.Clear();                    
                    int iEmail = CreateVerificationCode();
                    string emailverificationcode = iEmail.ToString();
                    // SendEmail shares Session["code"] with the SMS branches, so the latest code
                    // of either kind is the one that counts.
                    Session["code"] = emailverificationcode;
                    string YYX = Request["yyx"].ToString();
                    string subject = "云点滴密码找回";//邮件标题
                    string HTML4 = "您在执行云点滴密码找回操作，此次操作的验证码是：" + emailverificationcode;//邮件内容
                    try
                    {
                        Pop3ForJmail.SendMail(Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailName)), Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(EmailMM)), Common.DESEncrypt.Decrypt(EmailService), subject, HTML4, Common.DESEncrypt.Decrypt(EmailAllName), YYX, "");
                        // This branch replies "success" and "error", spelled unlike the "sucess"
                        // of other branches, so callers must check each branch's own text.
                        Response.Write("success"); ;
                    }
                    catch (Exception ex)
                    {
                        // Unlike zhuce, a mail failure is caught and reported as text instead of
                        // being thrown.
                        Response.Write("error"); ;//邮件发送失败
                    }
                    Response.End();
                    break;
                case "huoqu":
                    BLL.RENDATIX_B_Registration TWgs = new BLL.RENDATIX_B_Registration();
                    // Returns the flag that zhuce reads, so the client can tell whether
                    // verification will be required.
                    Response.Write(TWgs.YanZhengYorN());
                    Response.End();
                    break;
                case "czjl":
                    BLL.RENDATIX_B_Registration czjl = new BLL.RENDATIX_B_Registration();
                    // Writes the BLL result unchanged as the whole response.
                    Response.Write(czjl.Upbringing());
                    Response.End();
                    break;
                case "Getpwd":
                    // Same flow as shouji, but with the VerificationGetpwd template.
                    DataTable dtGetpwd = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '0' and Comprehensive = '" + VerificationGetpwd + "'");
                    string phone = Request["phone"].ToString();
                    int iRandomNumbergetpwd = CreateVerificationCode();
                    // yanzhengma was declared in the shouji section and is reused here, since
                    // switch sections share one scope.
                    yanzhengma = iRandomNumbergetpwd.ToString();
                    Session["code"] = yanzhengma;
                    XmlDocument xmlDocgetpwd = new XmlDocument();
                    xmlDocgetpwd.Load(HttpContext.Current.Server.MapPath("../../XMLConfig/SMSConfig.xml"));
                    XmlElement xmlElgetpwd = xmlDocgetpwd.GetElementById("dx20130817042016");

                    string usernamegetpwd = Common.DESEncrypt.Decrypt(xmlElgetpwd.ChildNodes.Item(0).InnerText);//用户账号
                    string passwordgetpwd = Common.DESEncrypt.Decrypt(xmlElgetpwd.ChildNodes.Item(1).InnerText);
                    string baseUrlgetpwd = Common.DESEncrypt.Decrypt(xmlElgetpwd.ChildNodes.Item(2).InnerText);//接口地址
                    string Pwdgetpwd = CRMTCWLMobileSMS.getMD5(usernamegetpwd + passwordgetpwd);
                    string HTMLgetpwd = "";
                    string contgetpwd = dtGetpwd.Rows[0]["Content"].ToString();
                    string[] contegetpwd = contgetpwd.Split('|');
                    for (int i = 0; i < contegetpwd.Length; i++)
                    {
                        if (contegetpwd[i] == "YanZhengMa")
                        {
                            contegetpwd[i] = yanzhengma;
                        }
                        HTMLgetpwd += contegetpwd[i];
                    }
                    string aa = CRMTCWLMobileSMS.Mt(usernamegetpwd, Pwdgetpwd, phone, HTMLgetpwd + baseUrlgetpwd, "", "", "");                    
                    if (aa != "发送失败！参数错误，请检测所有参数。返回值是：-6")
                    {
                        Response.Write("sucess");//发送成功
                    }
                    else
                    {
                        Response.Write("phoneend");//发送失败
                    }
                    Response.End();
                    break;
                case "Bindingphone":
                    // Same flow as shouji with the VerificationBindingphone template; the new code
                    // replaces any earlier one in the session.
                    DataTable dtBindingphone = Common.DBHelper.GetDataTable("select * from RENDATIX_All_TemplateManagement where State = '0' and Classification = '0' and Comprehensive = '" + VerificationBindingphone + "'");
                    string phones = Request["phone"].ToString();
                    int iphonenumber = CreateVerificationCode();
                    yanzhengma = iphonenumber.ToString();
                    Session["code"] = yanzhengma;
                    XmlDocument xmlphone = new XmlDocument();
                    xmlphone.Load(HttpContext.Current.Server.MapPath("../../XMLConfig/SMSConfig.xml"));
                    XmlElement xmlphoneel = xmlphone.GetElementById("dx20130817042016");

                    string usernamephone = Common.DESEncrypt.Decrypt(xmlphoneel.ChildNodes.Item(0).InnerText);//用户账号
                    string passwordphone = Common.DESEncrypt.Decrypt(xmlphoneel.ChildNodes.Item(1).InnerText);
                    string baseUrlphone = Common.DESEncrypt.Decrypt(xmlphoneel.ChildNodes.Item(2).InnerText);//接口地址
                    string Pwdphone = CRMTCWLMobileSMS.getMD5(usernamephone + passwordphone);
                    string custom = "";
                    string bbcont = dtBindingphone.Rows[0]["Content"].ToString();
                    string[] bbconte = bbcont.Split('|');
                    for (int i = 0; i < bbconte.Length; i++)
                    {
                        if (bbconte[i] == "YanZhengMa")
                        {
                            bbconte[i] = yanzhengma;
                        }
                        custom += bbconte[i];
                    }
                    string bb = CRMTCWLMobileSMS.Mt(usernamephone, Pwdphone, phones, custom + baseUrlphone, "", "", "");
                    if (bb != "发送失败！参数错误，请检测所有参数。返回值是：-6")
                    {
                        Response.Write("sucess");//发送成功
                    }
                    else
                    {
                        Response.Write("phoneend");//发送失败
                    }
                    Response.End();
                    break;
                default:
                    Response.Clear();
                    // Method values matching no case get the plain text "error".
                    Response.Write("error");
                    Response.End();
                    break;
            }
        }
    }
}
