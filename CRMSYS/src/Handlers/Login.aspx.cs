/*
 * Handles login and account AJAX calls, dispatched on the Method parameter in Page_Load. A login
 * must first match the captcha held in session. It then tries userLog and, when that returns
 * "failed", tries userPhone. On success, AddCookie writes the identity cookies and the "success"
 * reply. Password reset is a session handshake: phonecode or mailcode sets a codeok flag that
 * resetPwd requires and then clears. GetMac looks up the client's hardware address through the
 * Windows ARP call, falling back to the client IP. The remaining branches relay BLL checks,
 * decrypt a value, log out, or relay one line fetched from the configured Link server.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using BLL.common;
using Model.common;
using BLL.system;
using System.Runtime.InteropServices;

namespace CRMSYS.Handlers
{
    public class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Win32 ARP lookup that fills mac with the hardware address of dest, and length with its
        /// byte count.
        /// </summary>
        [DllImport("Iphlpapi.dll")]
        private static extern int SendARP(Int32 dest, Int32 host, ref Int64 mac, ref Int32 length);
        /// <summary>
        /// Converts a dotted IPv4 string to the 32-bit address form that SendARP takes.
        /// </summary>
        [DllImport("Ws2_32.dll")]
        private static extern Int32 inet_addr(string ip);
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing Method makes ToString throw. A value that matches no case runs none of the
            // branches, because there is no default.
            string method = Request["Method"].ToString();
            switch (method)
            {
                case "Login":
                    string yzm = Request.Form["checkword"];
                    // If the session holds no captcha, the reply is "lost" and no login is
                    // attempted.
                    if (Session["CheckCodeKF"] != null)
                    {
                        // The comparison ignores case, so "aB3x" matches "AB3X".
                        if (Session["CheckCodeKF"].ToString().ToLower() == yzm.ToLower())
                        {
                            string Ip = System.Web.HttpContext.Current.Request.UserHostAddress.ToString();
                            // GetMac can return a formatted MAC, the client IP, or an exception
                            // message; whichever comes back is stored as MACAddress.
                            string mac = GetMac();
                            RENDATIX_M_UserInfo userinf = new RENDATIX_M_UserInfo();
                            userinf.userName = Request.Form["userName"].ToString();
                            userinf.userMM = Request.Form["passWord"].ToString();
                            userinf.IPAddress = Ip;
                            userinf.MACAddress = mac;
                            string flag = "";
                            RENDATIX_B_UserLog userlog = new RENDATIX_B_UserLog();
                            string ServiceID = "";
                            string au = "";
                            string mm = "";
                            string ID_log = "";
                            // userLog returns a status string. Through its out parameters it also
                            // supplies the service ID, au, mm and ID_log that AddCookie later
                            // stores.
                            flag = userlog.userLog(userinf, out ServiceID, out au, out mm, out ID_log);
                            // The service ID is encrypted before it goes on userinf, so the cookie
                            // written by AddCookie carries the encrypted form.
                            userinf.serviceID = Common.DESEncrypt.Encrypt(ServiceID);
                            if (flag == "success")
                            {
                                AddCookie(ID_log, au, mm, userinf);
                            }
                            else
                            {
                                // Only a plain "failed" triggers the second lookup through
                                // userPhone. Any other non-success flag is written to the client
                                // unchanged.
                                if (flag == "failed")
                                {
                                    flag = userlog.userPhone(userinf, out ServiceID, out au, out mm, out ID_log);
                                    userinf.serviceID = Common.DESEncrypt.Encrypt(ServiceID);
                                }
                                if (flag == "success")
                                {
                                    AddCookie(ID_log, au, mm, userinf);
                                }
                                else
                                {
                                    Response.Write(flag);
                                }
                            }
                        }
                        else
                        {
                            Response.Write("checkerror");
                        }
                    }
                    else
                    {
                        Response.Write("lost");
                    }
                    // Removal runs after every outcome, success and wrong code alike, so each
                    // login attempt needs a fresh captcha.
                    Session.Remove("CheckCodeKF");//验证码只用一次
                    Response.End();
                    break;
                case "CheckName":
                    string loginid2 = Request["loginid"].ToString();
                    RENDATIX_B_User user = new RENDATIX_B_User();
                    Response.Write(user.getUser(loginid2));
                    Response.End();
                    break;
                case "IndiLog":
                    string loginid3 = Request["loginid"].ToString();
                    string ip = Request.UserHostAddress;
                    RENDATIX_B_UserLog userlog2 = new RENDATIX_B_UserLog();
                    // IndiLog receives the login id and the client IP as seen by the server; true
                    // is answered with "success".
                    if (userlog2.IndiLog(loginid3, ip))
                    {
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "CheckEmail":
                    string email = Request["email"].ToString();
                    string loginid5 = Request["loginid"].ToString();
                    user = new RENDATIX_B_User();
                    // True from CheckEmail is answered with "exists", anything else with
                    // "noexists". CheckPhone below follows the same pattern.
                    if (user.CheckEmail(loginid5, email))
                    {
                        Response.Write("exists");
                    }
                    else
                    {
                        Response.Write("noexists");
                    }
                    Response.End();
                    break;
                case "CheckPhone":
                    string phone = Request["phone"].ToString();
                    string loginid6 = Request["loginid"].ToString();
                    user = new RENDATIX_B_User();
                    if (user.CheckPhone(loginid6, phone))
                    {
                        Response.Write("exists");
                    }
                    else
                    {
                        Response.Write("noexists");
                    }
                    Response.End();
                    break;
                case "resetPwd":
                    string username = Request.Form["hidloginid"].ToString();
                    string pwd2 = Request.Form["pwdNew"].ToString();
                    user = new RENDATIX_B_User();
                    // && short-circuits, so ResetPwd is never called when no code has been
                    // verified in this session.
                    if (Session["codeok"] != null && user.ResetPwd(username, pwd2))//须先通过phonecode或mailcode验证
                    {
                        // Clearing the flag only after a successful reset means each verified code
                        // allows one reset. A failed ResetPwd keeps the flag, so the user can
                        // retry.
                        Session.Remove("codeok");
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "phonecode":
                    string phonecode = Request.Form["syzm"].ToString();
                    // "null" means no code is held in the session; "failed" means the code does
                    // not match.
                    if (Session["code"] != null)
                    {
                        // This match is exact and case-sensitive, unlike the captcha check. The
                        // code itself stays in the session after a match.
                        if (Session["code"].ToString() == phonecode)
                        {
                            Session["codeok"] = "1";
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                    }
                    else
                    {
                        Response.Write("null");
                    }
                    Response.End();
                    break;
                case "mailcode":
                    // Same check as phonecode, against the same Session["code"], but the code is
                    // read from the emailcode field.
                    string mailcode = Request.Form["emailcode"].ToString();
                    if (Session["code"] != null)
                    {
                        if (Session["code"].ToString() == mailcode)
                        {
                            Session["codeok"] = "1";
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                    }
                    else
                    {
                        Response.Write("null");
                    }
                    Response.End();
                    break;
                case "Decode":
                    string code = Request["code"].ToString();
                    // Writes the decrypted form of whatever code is passed in.
                    Response.Write(Common.DESEncrypt.Decrypt(code));
                    Response.End();
                    break;
                case "OutLogin":
                    string users = Request["user"].ToString();
                    // The service ID is expected in encrypted form, the same form the login stores
                    // in the serviceid cookie value, and is decrypted before the logout call.
                    string serviceid = Common.DESEncrypt.Decrypt(Request["serviceid"].ToString());
                    string ip2 = System.Web.HttpContext.Current.Request.UserHostAddress.ToString();
                    RENDATIX_M_UserInfo userinfo = new RENDATIX_M_UserInfo();
                    userinfo.userName = users;
                    userinfo.IPAddress = ip2;
                    userinfo.serviceID = serviceid;
                    RENDATIX_B_UserLog userlog3 = new RENDATIX_B_UserLog();
                    Response.Clear();
                    Response.Write(userlog3.OutLogin(userinfo));
                    Response.End();
                    break;
                case "GetLog_ID":
                    string user_ID = Request["userid"].ToString();
                    RENDATIX_B_UserLog userlog_ID = new RENDATIX_B_UserLog();
                    Response.Write(userlog_ID.GetLog_ID(user_ID));
                    Response.End();
                    break;
                case "Getupdate"://获取系统最新版本
                    // Asks the server at the configured Link base URL for its own Getupdate
                    // result. Only the first line of that reply is relayed.
                    string link = System.Configuration.ConfigurationManager.AppSettings["Link"];
                    string url = link + "/Handlers/Login.aspx?Method=Getupdate";
                    System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(new Uri(url));
                    System.Net.WebResponse webResponse = webRequest.GetResponse();
                    System.IO.Stream stream = webResponse.GetResponseStream();
                    System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                    string msg = reader.ReadLine();
                    webResponse.Close();
                    Response.Clear();
                    Response.Write(msg);
                    Response.End();
                    break;
            }
        }

        //获取mac地址
        private string GetMac()
        {
            // The result is dash-separated hex such as 0A-1B-2C-3D-4E-5F, or the client IP when
            // ARP finds nothing, or an exception message. The caller treats every result as plain
            // text.
            string macAddress = "";

            try
            {
                var hostIp = Request.UserHostAddress;
                var clientIP = Request.UserHostAddress.ToString().Trim();
                // ARP only resolves hosts on the server's local network, so a client beyond a
                // router yields a zero result.
                var ldest = inet_addr(clientIP);
                var lhost = inet_addr("");
                Int64 macinfo = new Int64();
                // len tells SendARP that the buffer holds 6 bytes, the size of a MAC address.
                Int32 len = 6;
                var res = SendARP(ldest, 0, ref macinfo, ref len);
                // The Int64 holds the MAC bytes in memory order, so the first MAC byte becomes the
                // last two hex digits and leading zeros are dropped. For example, bytes
                // 0A-1B-2C-3D-4E-5F give "5F4E3D2C1B0A".
                string mac_src = macinfo.ToString("X");

                // A zero value means no address was found, and the client IP is returned in its
                // place.
                if (mac_src == "0")
                {
                    if (hostIp == "127.0.0.1")
                    {
                        return "127.0.0.1";
                    }
                    return hostIp;
                }

                // Restores the dropped leading zeros so the string is exactly 12 hex digits, e.g.
                // "54E3D2C1B0A" becomes "054E3D2C1B0A".
                while (mac_src.Length < 12)
                {
                    mac_src = mac_src.Insert(0, "0");
                }

                // Walks the even offsets 0 to 10 and prepends each two-digit pair, which reverses
                // the byte order: "5F4E3D2C1B0A" becomes "0A-1B-2C-3D-4E-5F". The pair at offset
                // 10 is added without a leading dash.
                for (int i = 0; i < 11; i++)
                {
                    if (0 == (i % 2))
                    {
                        if (i == 10)
                            macAddress = macAddress.Insert(0, mac_src.Substring(i, 2));
                        else
                            macAddress = "-" + macAddress.Insert(0, mac_src.Substring(i, 2));
                    }

                }

                return macAddress;
            }
            catch (Exception er)
            {

                // The exception message is returned in place of the address, so the login carries
                // on and stores that text.
                return er.Message;

            }

        }

        /// <summary>
        /// Sets the login cookies and writes the "success" reply. Both callers reach it only after
        /// the flag equals "success".
        /// </summary>
        private void AddCookie(string ID_log, string au, string mm, RENDATIX_M_UserInfo userinf)
        {
            // These three cookies get no Expires value, so the browser drops them when it closes.
            // They carry ID_log, the user name with the encrypted service ID, and au.
            HttpCookie logId = new HttpCookie("RENDATIX_Time");
            logId.Values.Add("time", ID_log);
            HttpCookie Userinf = new HttpCookie("userinf_rendatix");
            Userinf.Values.Add("userid", userinf.userName);
            Userinf.Values.Add("serviceid", userinf.serviceID);
            HttpCookie cookie = new HttpCookie("RENDATIX_All");
            cookie.Values.Add("au", au);
            Response.AppendCookie(Userinf);
            Response.AppendCookie(cookie);
            Response.AppendCookie(logId);
            // Only the presence of rememberme is checked; an HTML checkbox is posted only when it
            // is ticked.
            if (Request.Form["rememberme"] != null)
            {
                // An existing remember cookie is reused with its old values cleared. It stores mm
                // in encrypted form, and DateTime.MaxValue keeps it with no practical expiry.
                HttpCookie remember = Request.Cookies["rendatix_remember"];
                if (remember != null)
                {
                    remember.Values.Clear();
                    remember.Values["userid"] = userinf.userName;
                    remember.Values["password"] = Common.DESEncrypt.Encrypt(mm);
                    remember.Values["time"] = "1";
                    remember.Expires = DateTime.MaxValue;
                    Response.AppendCookie(remember);
                }
                else
                {
                    HttpCookie rememberme = new HttpCookie("rendatix_remember");
                    rememberme.Values.Add("userid", userinf.userName);
                    rememberme.Values.Add("password", Common.DESEncrypt.Encrypt(mm));
                    rememberme.Values.Add("time", "1");
                    rememberme.Expires = DateTime.MaxValue;
                    Response.AppendCookie(rememberme);
                }
            }
            else
            {
                // Without rememberme, an existing remember cookie is sent back blank with an
                // expiry ten days in the past, which makes the browser delete it.
                HttpCookie remember = Request.Cookies["rendatix_remember"];
                if (remember != null)
                {
                    remember.Expires = DateTime.Now.AddDays(-10);
                    remember.Values["userid"] = "";
                    remember.Values["password"] = "";
                    remember.Values["time"] = "0";
                    remember.Values.Clear();
                    Response.AppendCookie(remember);
                }
            }
            // This is the reply the login caller receives on success.
            Response.Write("success");
        }
    }
}
