/*
 * These tests drive the running site over HTTP through sessions from a shared SiteFixture and
 * check both the response text and database rows, which the fixture reads and writes directly.
 * Each test seeds its own rows, keyed by fresh account ids or unique titles, so the tests don't
 * clash with one another. The backup test chains calls: it creates a backup id, checks its
 * password, sends customers, then reads the copy and its log back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace CRMSYS.Tests
{
    /// <summary>The jobs that go through the vendor's central server (appSetting Link, stubs/Vendor): J7, J16, J21.</summary>
    [Collection("site")]
    public class VendorTests
    {
        /// <summary>
        /// Each vendor call in the backup test appends a method name and its query parameters to
        /// this prefix.
        /// </summary>
        private const string Clound = "/Handlers/system/Clound.aspx?Method=";
        private readonly SiteFixture site;

        /// <summary>
        /// xUnit passes in the SiteFixture instance shared by the "site" collection.
        /// </summary>
        public VendorTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void GetupdateReadsTheVendorsProductHistory()
        {
            var s = site.NewSession();
            string history = s.Get("/Handlers/Registration/Registration.aspx?Method=czjl");
            // The expected prefix pairs total 0 with a non-empty rows array.
            Assert.StartsWith("{\"total\":0,\"rows\":[{", history);
            Assert.Contains("\"Title\":\"V1.2\"", history);
            // Passing history as the message prints the whole body if the order check fails.
            Assert.True(history.IndexOf("\"Title\":\"V1.2\"") < history.IndexOf("\"Title\":\"V1.0\""), history); // newest first
            // Both handlers must return exactly the same text.
            Assert.Equal(history, s.Get("/Handlers/Login.aspx?Method=Getupdate"));
        }

        [Fact]
        public void VendorNoticesCautionsAndFaq()
        {
            Account a = site.NewPaidAccount();
            string notice = "Notice " + a.ServiceId;
            // The notice text embeds the account's ServiceId, so the assertion can find it among
            // other notices.
            site.Execute("insert into RENDATIX_All_Notice (ID,Type,sort,notice,noticeContent) values (newid(),'0','',@n,'text')", new SqlParameter("@n", notice));
            Assert.Contains(notice, a.Session.Get("/Handlers/system/SetInfo.aspx?Method=LoadNotice&srvid=" + a.Srvid + "&userid=" + a.UserId + "&page=1&rows=50"));

            // every call to the vendor gives its connection back: more calls than the client's connection limit
            var cautions = site.Query("select ContentStr from RENDATIX_Caution").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
            for (int i = 0; i < 3; i++)
            {
                // Each response must equal one of the ContentStr values read from
                // RENDATIX_Caution.
                Assert.Contains(a.Session.Get("/Handlers/system/GongGao.aspx?Method=Caution"), cautions);
            }

            string title = "Meeting " + a.ServiceId;
            Assert.Equal("success", a.Session.Post("/Handlers/system/GongGao.aspx?Method=Add&srvid=" + a.Srvid + "&userID=" + a.UserId,
                "ggTitle", title, "ggType", "1", "txtAddContent", "at three", "GgState", "1", "hidfile", ""));
            // The row is looked up by its unique title to get the ID that getGG needs.
            string id = site.Scalar("select ID from RENDATIX_GongGaoGuanLi where Title=@t", new SqlParameter("@t", title));
            Assert.Contains(title, a.Session.Get("/Handlers/system/GongGao.aspx?Method=getGG&xt=xt&ID=" + id));

            // The name value is escaped because it is non-ASCII; FAQ0002 matches it and FAQ0001
            // must not.
            string faq = a.Session.Get("/Handlers/system/SetInfo.aspx?Method=Commonproblem&where=1&name=" + Uri.EscapeDataString("备份"));
            Assert.Contains("FAQ0002", faq);
            Assert.DoesNotContain("FAQ0001", faq);
            // Link_Help must be built from the fixture's BaseUrl.
            Assert.Contains("\"Link_Help\":\"" + site.BaseUrl + "/Help\"", a.Session.Get("/Handlers/system/SetInfo.aspx?Method=Commonproblem_BH&ID=FAQ0002"));
        }

        [Fact]
        public void CloudBackupSendsMyCustomersToTheVendor()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            // The phone number seeded here is checked later to be left out of the cloud copy.
            site.Execute("insert into RENDATIX_KeHuXinXi (ID,KeHuMingCheng,KeHuDiZhi,DianHuaHaoMa,ChuangJianRen,KeHuSuoShu,ServiceID,TrueorFalse) values (newid(),'郑州星辰科技','金水路1号','13912345678',@u,'0',@s,'0')",
                new SqlParameter("@u", a.UserId), new SqlParameter("@s", a.ServiceId));

            string made = s.Get(Clound + "ShengCheng&userID=" + a.UserId + "&MM=pw1");
            Assert.StartsWith("success----", made);
            // The backup id is whatever follows the prefix, so "success----abc" gives "abc".
            string bid = made.Substring("success----".Length);
            // The assertions match the handler's exact reply text "sucess", here followed by the
            // id and the password.
            Assert.Equal("sucess," + bid + ",pw1", s.Get(Clound + "loadCloundID&userID=" + a.UserId));
            Assert.Equal("False", s.Get(Clound + "pdbfid&id=" + bid + "&mm=wrong"));
            Assert.Equal("sucess", s.Get(Clound + "pdbfid&id=" + bid + "&mm=pw1"));
            Account b = site.NewPaidAccount(); // a password with characters that mean something in a URL
            // %26 and %2B escape & and +, so the stored password is p&w+1, and the check below
            // sends the same escaped form.
            string bid2 = b.Session.Get(Clound + "ShengCheng&userID=" + b.UserId + "&MM=p%26w%2B1").Substring("success----".Length);
            Assert.Equal("sucess", b.Session.Get(Clound + "pdbfid&id=" + bid2 + "&mm=p%26w%2B1"));

            string sent = s.Get(Clound + "bfsj&page=1&rows=50&userid=" + a.UserId + "&srvid=" + a.Srvid + "&start=&end=&id=" + bid + "&mm=pw1&cb=&uid=" + a.UserId);
            // A send must reply with this prefix and end with "----".
            Assert.StartsWith("sucess,1,", sent);
            Assert.EndsWith("----", sent);

            string cloud = s.Get(Clound + "loadC&bid=" + bid + "&page=1&rows=10");
            Assert.Contains("\"KeHuMingCheng\":\"郑州星辰科技\"", cloud);
            Assert.DoesNotContain("13912345678", cloud);
            Assert.Contains("\"total\":1", s.Get(Clound + "loadCloundLog&bid=" + bid + "&page=1&rows=10"));
            // The copied row keeps KeHuSuoShu as '0', the value seeded above.
            Assert.Equal("0", site.Scalar("select KeHuSuoShu from RENDATIX_B_KeHuXinXi where ChuangJianRen=@u", new SqlParameter("@u", a.UserId)));

            // backing up again with "same name" checked replaces the copy: the delete and the bulk copy run in one transaction
            string copy = "select LogID from RENDATIX_B_KeHuXinXi where ChuangJianRen=@u";
            // The first copy's LogID is kept so the replacement can be told apart from it.
            object firstLog = site.Query(copy, new SqlParameter("@u", a.UserId)).Rows[0][0];
            Assert.Equal("success----", s.Post(Clound + "bk&uid=" + a.UserId + "&cb=checked", "txtOP", "1", "txtName", bid, "txtMM", "pw1"));
            DataTable copies = site.Query(copy, new SqlParameter("@u", a.UserId));
            Assert.Equal(1, copies.Rows.Count);
            // Exactly one copy remains, and it carries a new LogID.
            Assert.NotEqual(firstLog, copies.Rows[0][0]);
            // The log keeps both backups even though the copy was replaced.
            Assert.Contains("\"total\":2", s.Get(Clound + "loadCloundLog&bid=" + bid + "&page=1&rows=10"));
        }
    }
}
