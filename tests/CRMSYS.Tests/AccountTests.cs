/*
 * Drives account journeys through the site's handler pages and checks the literal word or JSON
 * fragment each Method returns. Codes are never taken from the server: each step that sends a code
 * is followed by reading the newest message file the fixture finds for that phone or address (Sms,
 * Mail), and Code pulls the six digits out of it, so sending must come before reading. Paid
 * accounts log in with 123456, which J5, J6 and J8 rely on. Each change is confirmed by logging in
 * from a fresh session, so it is shown to be stored and not just kept in the acting session.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CRMSYS.Tests
{
    /// <summary>J4-J6, J8: forgotten password, password change, mobile binding, company registration (J7 is in VendorTests).</summary>
    [Collection("site")]
    public class AccountTests
    {
        /// <summary>
        /// Each path ends in Method=, so a call appends the method name and then its own query
        /// fields.
        /// </summary>
        private const string Login = "/Handlers/Login.aspx?Method=";
        private const string Reg = "/Handlers/Registration/Registration.aspx?Method=";
        private const string Company = "/Handlers/Registration/CompanyInformation.aspx?Method=";
        private const string User = "/Handlers/system/user.aspx?Method=";
        /// <summary>
        /// Shared through the xUnit "site" collection, so every test here runs against the same
        /// site and database and creates its own account or company instead of sharing rows.
        /// </summary>
        private readonly SiteFixture site;

        public AccountTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void J4_ForgottenPasswordIsResetAfterTheCode()
        {
            Account a = site.NewPaidAccount();
            var s = site.NewSession();
            // 13800000000 is the phone the paid account already carries, and the later SMS steps
            // in this test depend on it.
            Assert.Contains("\"Phone\":\"13800000000\"", s.Get(Login + "CheckName&loginid=" + a.UserId));
            // The account's mail address is its ServiceId at test.local, which SendEmail and Mail
            // use below.
            Assert.Equal("exists", s.Get(Login + "CheckEmail&loginid=" + a.UserId + "&email=" + a.ServiceId + "@test.local"));
            Assert.Equal("noexists", s.Get(Login + "CheckPhone&loginid=" + a.UserId + "&phone=13800000001"));
            Assert.Equal("exists", s.Get(Login + "CheckPhone&loginid=" + a.UserId + "&phone=13800000000"));

            // An empty code answers "null", which is not the "failed" that a wrong code gets.
            Assert.Equal("null", s.Post(Login + "mailcode", "emailcode", ""));
            Assert.Equal("failed", s.Post(Login + "resetPwd", "hidloginid", a.UserId, "pwdNew", "new-pw0")); // no code verified yet
            Assert.Equal("success", s.Get(Reg + "SendEmail&yyx=" + a.ServiceId + "@test.local"));
            Assert.Equal("failed", s.Post(Login + "mailcode", "emailcode", "000000"));
            // Code reads the digits from the newest mail to this address, so it only works after
            // SendEmail has run.
            Assert.Equal("success", s.Post(Login + "mailcode", "emailcode", Code(Mail(a.ServiceId + "@test.local"))));

            // resetPwd failed before any code was checked and succeeds after the mail and phone
            // codes pass in this same session.
            Assert.Equal("sucess", s.Get(Reg + "Getpwd&phone=13800000000"));
            Assert.Equal("failed", s.Post(Login + "phonecode", "syzm", "000000"));
            Assert.Equal("success", s.Post(Login + "phonecode", "syzm", Code(Sms("13800000000"))));
            Assert.Equal("success", s.Post(Login + "resetPwd", "hidloginid", a.UserId, "pwdNew", "new-pw1"));
            // A fresh session shows the new password is stored.
            Assert.Equal("success", site.NewSession().Login(a.UserId, "new-pw1"));
        }

        [Fact]
        public void J5_ChangeMyPassword()
        {
            Account a = site.NewPaidAccount();
            // Srvid is escaped for the query, while UserId is sent as it is.
            string q = "&userid=" + a.UserId + "&srvid=" + Uri.EscapeDataString(a.Srvid);
            Assert.Equal("failed", a.Session.Post("/Handlers/system/SetInfo.aspx?Method=PwdCheck" + q, "pwdOld", "wrong"));
            Assert.Equal("success", a.Session.Post("/Handlers/system/SetInfo.aspx?Method=PwdCheck" + q, "pwdOld", "123456"));
            // With a wrong old password PwdModify must fail and leave the password as it was,
            // which the next line relies on.
            Assert.Equal("failed", a.Session.Post("/Handlers/system/SetInfo.aspx?Method=PwdModify" + q, "pwdOld", "wrong", "pwdNew", "new-pw2"));
            Assert.Equal("success", a.Session.Post("/Handlers/system/SetInfo.aspx?Method=PwdModify" + q, "pwdOld", "123456", "pwdNew", "new-pw2"));
            Assert.Equal("success", a.Session.Post("/Handlers/system/SetInfo.aspx?Method=PwdCheck" + q, "pwdOld", "new-pw2"));
            // The old password must stop working for new logins.
            Assert.NotEqual("success", site.NewSession().Login(a.UserId, "123456"));
            Assert.Equal("success", site.NewSession().Login(a.UserId, "new-pw2"));
        }

        [Fact]
        public void J6_BindMyMobileLogInWithItAndUnbind()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            // 137 plus the clock ticks modulo 10^8, padded to eight digits; ticks ending in
            // 12345678 give 13712345678, so repeated runs bind different numbers.
            string phone = "137" + (DateTime.Now.Ticks % 100000000).ToString("D8");
            Assert.Equal("sucess", s.Get(Reg + "Bindingphone&phone=" + phone));
            Assert.Equal("success", s.Post(Login + "phonecode", "syzm", Code(Sms(phone))));
            Assert.Equal("failed", s.Get(User + "Binding&user=" + a.UserId + "&phone=" + phone + "&syzm=000000"));
            // Binding takes the code again in its own query; the newest SMS for the number still
            // holds the code that phonecode accepted.
            Assert.Equal("success", s.Get(User + "Binding&user=" + a.UserId + "&phone=" + phone + "&syzm=" + Code(Sms(phone))));
            Assert.Contains("\"bindPhone\":\"" + phone + "\"", s.Get(User + "GetBinding&user=" + a.UserId));
            // After binding, the phone number works as a login name with the account's password.
            Assert.Equal("success", site.NewSession().Login(phone, "123456"));

            // Unbundling needs the account's password, and a wrong one answers errorinf.
            Assert.Equal("errorinf", s.Get(User + "Unbundling&user=" + a.UserId + "&phone=" + phone + "&pwd=wrong"));
            Assert.Equal("success", s.Get(User + "Unbundling&user=" + a.UserId + "&phone=" + phone + "&pwd=123456"));
            Assert.Contains("\"bindPhone\":\"\"", s.Get(User + "GetBinding&user=" + a.UserId));
            // Once unbound, the number no longer logs in.
            Assert.NotEqual("success", site.NewSession().Login(phone, "123456"));
        }

        [Fact]
        public void J8_RegisterACompanyBySmsAndByMail()
        {
            var s = site.NewSession();
            Assert.Equal("0", s.Get(Reg + "huoqu")); // the seed asks for a code or a mail link
            Assert.Equal("sucess", s.Get(Reg + "shouji&phone=13900000001"));
            // The query ends with yzm=, so each call appends the code it tries; the company name
            // is escaped because it is not ASCII.
            string zhuce = Reg + "zhuce&qymc=" + Uri.EscapeDataString("测试公司") + "&lxr=Zhang&sjh=13900000001&yx=&tjr=&yzm=";
            Assert.Equal("yzmcw", s.Get(zhuce + "000000"));
            Assert.Equal("yzmcw", site.NewSession().Get(zhuce)); // no code asked for
            string reply = s.Get(zhuce + Code(Sms("13900000001")));
            // The reply is "sucess," followed by the link's query, and Substring(7) drops those
            // seven characters.
            Assert.StartsWith("sucess,", reply);
            Assert.Equal("yzmcw", s.Get(zhuce + Code(Sms("13900000001")))); // a code serves once
            string srv = RegisterByLink(s, reply.Substring(7), "测试公司,Zhang");

            Assert.Contains("\"text\":\"制造业\"", s.Get(Company + "gshy"));
            Assert.Equal("sucess", s.Get(Company + "tj&ID=" + srv + "&gshy=IT&gsdz=Guangzhou&gsym=www.test.cn"));
            var users = site.Query("select userName,state,frees,moneyState from RENDATIX_User where serviceID=@s order by state desc", new SqlParameter("@s", srv));
            Assert.Equal(3, users.Rows.Count); // UserNumber of the seed: the administrator and two disabled accounts
            // Skip(1) drops userName, so the administrator row, which sorts first by state
            // descending, must read state 1, frees 0 and moneyState 0.
            Assert.Equal("1|0|0", string.Join("|", users.Rows[0].ItemArray.Skip(1)));
            string admin = users.Rows[0][0].ToString();
            Assert.Contains("\"userName\":\"" + admin + "\",\"userMM\":\"123456\"", s.Get(Reg + "User&page=1&rows=10&srvid=" + srv));
            // The SMS to the registration phone carries the administrator's name and password.
            Assert.Contains("管理员账号" + admin + "，密码123456", File.ReadAllText(site.Newest("sms", "13900000001")));
            Assert.NotEqual("success", site.NewSession().Login(admin, "123456")); // registration does not pay

            Thread.Sleep(1100); // the service number is the time to the second
            reply = s.Get(Reg + "zhuce&qymc=ACME&lxr=Li&sjh=&yx=li@acme.test&yzm=&tjr=Wang");
            // With no phone and a mail address, the reply starts with sucessyx and the link comes
            // by mail.
            Assert.StartsWith("sucessyx,", reply);
            // Takes the query of the UserInformation.htm link from the decoded mail body.
            string link = Regex.Match(Mail("li@acme.test"), "href=\"[^\"]*/Registration/UserInformation\\.htm\\?([^\"]*)\"").Groups[1].Value;
            srv = RegisterByLink(s, link, "ACME,Li");
            s.Get(Reg + "User&page=1&rows=10&srvid=" + srv);
            Assert.Contains("服务编号：" + srv, Mail("li@acme.test")); // no phone: the account goes by mail
            // AgainEmail sends the registration mail again for the same service number.
            Assert.Equal("sucess", s.Get(Reg + "AgainEmail&yx=li@acme.test&bh=" + srv + "&qymc=ACME&lxr=Li&tjr=Wang"));
        }

        /// <summary>Opens the registration link as its page does: CompanyInformation.lj with the link's nine values.</summary>
        private string RegisterByLink(WebSession s, string query, string nameAndContact)
        {
            // Keeps the value of each name=value pair and joins them with |, so a=1&b=2 becomes
            // 1|2.
            string lj = string.Join("|", query.Split('&').Select(p => p.Substring(p.IndexOf('=') + 1)));
            string reply = s.Get(Company + "lj&lj=" + lj);
            // The first lj answers True, the new service number (SVR and 14 digits), then the name
            // and contact.
            Assert.Matches("^True,SVR\\d{14}," + nameAndContact + "$", reply);
            string srv = reply.Split(',')[1];
            // The same link a second time answers False with the same number, so a link registers
            // only once.
            Assert.Equal("False," + srv, s.Get(Company + "lj&lj=" + lj));
            return srv;
        }

        private string Sms(string phone)
        {
            // Reads the newest sms file the fixture finds holding the line "mobiles: " plus the
            // phone.
            return File.ReadAllText(site.Newest("sms", "mobiles: " + phone));
        }

        private string Mail(string to)
        {
            // Carriage returns are removed so the body starts after the first blank line; that
            // body is decoded from Base64 as UTF-8.
            string eml = File.ReadAllText(site.Newest("mail", "To: " + to)).Replace("\r", "");
            return Encoding.UTF8.GetString(Convert.FromBase64String(eml.Substring(eml.IndexOf("\n\n") + 2)));
        }

        private static string Code(string message)
        {
            // Takes the six digits after the code phrase, with the full-width colon optional; with
            // no match the result is an empty string.
            return Regex.Match(message, "码是：?(\\d{6})").Groups[1].Value;
        }
    }
}
