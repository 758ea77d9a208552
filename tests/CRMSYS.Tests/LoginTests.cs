/*
 * Tests the login handler: the captcha check, the cookies set on success, login by remembered
 * password and by bound phone, refusals for payment and account state, and the logout and homepage
 * logs. Each login uses a new session from the fixture. Between logins, the user's row in
 * RENDATIX_User is changed by SQL, so each change is seen by the next login.
 */
using System.Data.SqlClient;
using Xunit;

namespace CRMSYS.Tests
{
    /// <summary>
    /// Joins the "site" collection, so xUnit runs these tests one after another with the other
    /// classes in it, sharing one fixture.
    /// </summary>
    [Collection("site")]
    public class LoginTests
    {
        private readonly SiteFixture site;

        public LoginTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void CaptchaIsCheckedBeforeTheAccount()
        {
            var s = site.NewSession();
            // Before any captcha is fetched, the reply is "lost" whatever the user and password
            // are.
            Assert.Equal("lost", s.Post("/Handlers/Login.aspx?Method=Login", "checkword", "1234", "userName", "a", "passWord", "b"));
            string code = s.Captcha();
            Assert.Equal(4, code.Length);
            // Sends a code that is sure to differ from the real one, to get "checkerror" rather
            // than an account check.
            Assert.Equal("checkerror", s.Post("/Handlers/Login.aspx?Method=Login", "checkword", code == "0000" ? "1111" : "0000", "userName", "a", "passWord", "b"));
            Assert.Equal("lost", s.Post("/Handlers/Login.aspx?Method=Login", "checkword", code, "userName", "a", "passWord", "b")); // each try takes a fresh captcha
        }

        // J1: a paid user gets the cookies; the remembered (encrypted) password logs in again; the bound phone logs in.
        [Fact]
        public void PaidUserLogsInByPasswordRememberedPasswordAndBoundPhone()
        {
            Account a = site.NewPaidAccount();
            // Decode turns the account's Srvid back into its ServiceId.
            Assert.Equal(a.ServiceId, a.Session.Get("/Handlers/Login.aspx?Method=Decode&code=" + a.Srvid));
            Assert.NotEmpty(a.Session.Cookie("RENDATIX_Time", "time"));

            var s = site.NewSession();
            // With rememberme on, the password is kept in the rendatix_remember cookie, and that
            // value alone logs in from a new session.
            Assert.Equal("success", s.Login(a.UserId, "123456", "rememberme", "on"));
            string remembered = s.Cookie("rendatix_remember", "password");
            Assert.Equal("success", site.NewSession().Login(a.UserId, remembered));

            // Binding a phone in the database lets that number stand in for the user name, and the
            // userid cookie still carries the user name.
            site.Execute("update RENDATIX_User set bindPhone='13900000001' where userName=@u", new SqlParameter("@u", a.UserId));
            var p = site.NewSession();
            Assert.Equal("success", p.Login("13900000001", "123456"));
            Assert.Equal(a.UserId, p.Cookie("userinf_rendatix", "userid"));
        }

        // J1: the payment/expiry check and the account state.
        [Fact]
        public void UnpaidExpiredDisabledAndWrongPasswordAreRefused()
        {
            Account a = site.NewPaidAccount();
            // A wrong password answers "failed".
            Assert.Equal("failed", site.NewSession().Login(a.UserId, "654321"));
            // A moneyTime 13 months back answers "error".
            site.Execute("update RENDATIX_User set moneyTime=dateadd(month,-13,getdate()) where userName=@u", new SqlParameter("@u", a.UserId));
            Assert.Equal("error", site.NewSession().Login(a.UserId, "123456"));
            // The updates pile up, so the last login runs with expiry, moneyState 0 and state 0
            // all set, yet still answers "error_N".
            site.Execute("update RENDATIX_User set moneyState='0' where userName=@u", new SqlParameter("@u", a.UserId));
            Assert.Equal("error", site.NewSession().Login(a.UserId, "123456"));
            site.Execute("update RENDATIX_User set state='0' where userName=@u", new SqlParameter("@u", a.UserId));
            Assert.Equal("error_N", site.NewSession().Login(a.UserId, "123456"));
        }

        // J2 and J3: the login log, logging out, the homepage visit.
        [Fact]
        public void LogOutAndHomepageVisitAreLogged()
        {
            Account a = site.NewPaidAccount();
            // The login log for the user holds the time written to the RENDATIX_Time cookie at
            // login.
            Assert.Contains(a.Session.Cookie("RENDATIX_Time", "time"), a.Session.Get("/Handlers/Login.aspx?Method=GetLog_ID&userid=" + a.UserId));
            // OutLogin writes exactly one RENDATIX_Log row with 用户退出系统 for this user and service.
            Assert.Equal("sucess", a.Session.Get("/Handlers/Login.aspx?Method=OutLogin&user=" + a.UserId + "&serviceid=" + a.Srvid));
            Assert.Equal(1, site.Query("select * from RENDATIX_Log where userID=@u and serviceID=@s and doSomething='用户退出系统'",
                new SqlParameter("@u", a.UserId), new SqlParameter("@s", a.ServiceId)).Rows.Count);
            // IndiLog records one homepage visit row for the login name.
            Assert.Equal("success", a.Session.Get("/Handlers/Login.aspx?Method=IndiLog&loginid=" + a.UserId));
            Assert.Equal(1, site.Query("select * from RENDATIX_IndiLog where LoginName=@u", new SqlParameter("@u", a.UserId)).Rows.Count);
        }
    }
}
