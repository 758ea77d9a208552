using Xunit;

namespace CRMSYS.Tests
{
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
            Assert.Equal("lost", s.Post("/Handlers/Login.aspx?Method=Login", "checkword", "1234", "userName", "a", "passWord", "b"));
            string code = s.Captcha();
            Assert.Equal(4, code.Length);
            Assert.Equal("checkerror", s.Post("/Handlers/Login.aspx?Method=Login", "checkword", code == "0000" ? "1111" : "0000", "userName", "a", "passWord", "b"));
        }
    }
}
