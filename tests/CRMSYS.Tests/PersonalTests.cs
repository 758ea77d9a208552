/*
 * Exercises SMS sending and quota purchase, the phone book and its Excel import, the work log,
 * service requests and vendor support tickets through the site's handlers. Each test makes a new
 * paid account. Quota and balance are set or read straight from RENDATIX_All_CompanyInformation by
 * ServiceID, so handler effects are checked in the database as well as in replies. The Id helper
 * pulls a row ID by another field's value, and Workbook builds .xls uploads for the phone book
 * import.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using static CRMSYS.Tests.SiteFixture;

namespace CRMSYS.Tests
{
    /// <summary>Jobs J40-J45: SMS, SMS quota, phone book, work log, service requests and support tickets.</summary>
    [Collection("site")]
    public class PersonalTests
    {
        /// <summary>
        /// Each prefix ends in Method= so the test appends the method name and its other
        /// parameters.
        /// </summary>
        private const string Sms = "/Handlers/MessageSMS/SendSMS.aspx?Method=";
        private const string Book = "/Handlers/IndividualCenter/PhoneBook.aspx?Method=";
        private const string Log = "/Handlers/IndividualCenter/WorkingLog.aspx?Method=";
        private const string Svc = "/Handlers/ServiceManagement/ServiceCreation/ServiceCreation.aspx?Method=";
        private const string Ticket = "/Handlers/ServiceManagement_Z/ServiceManagement.aspx?Method=";
        private readonly SiteFixture site;

        public PersonalTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Reads one column of the account's company row; the column name is pasted into the SQL,
        /// so callers pass fixed names.
        /// </summary>
        private object Company(Account a, string column)
        {
            return site.Query("select " + column + " from RENDATIX_All_CompanyInformation where ServiceID=@s", new SqlParameter("@s", a.ServiceId)).Rows[0][0];
        }

        private static string Id(string json, string field, string value)
        {
            // Field and value go into the pattern raw, which lets J44 pass \d+ to match any
            // number; no match gives an empty string.
            return Regex.Match(json, "\"ID\":\"([^\"]+)\"[^{}]*\"" + field + "\":\"" + value + "\"").Groups[1].Value;
        }

        [Fact]
        public void J40_SendSmsAndReadTheRecord()
        {
            var a = site.NewPaidAccount();
            var s = a.Session;
            // Starts the quota at 3 so one send of two numbers leaves 1, too few for the second
            // send.
            site.Execute("update RENDATIX_All_CompanyInformation set MessageNumber=3 where ServiceID=@s", new SqlParameter("@s", a.ServiceId));
            // Putting the ServiceId in the text keeps this test's message apart from others.
            string text = "Meeting " + a.ServiceId;
            string[] send = { "xmlist", "Zhang,Li", "dhlist", "13911110001,13911110002", "srvid", a.Srvid, "userid", a.UserId, "nr", text };
            Assert.Equal("sucess", s.Post(Sms + "fsSMS", send));
            // Two numbers take 2 from the quota, 3 - 2 = 1.
            Assert.Equal(1, Convert.ToInt32(Company(a, "MessageNumber"))); // one SMS per number
            string sent = File.ReadAllText(site.Newest("sms", text));
            Assert.Contains("mobiles: 13911110001,13911110002", sent);
            Assert.Contains("content: " + text + "【CRMSYS】", sent); // the signature from SMSConfig.xml
            string record = s.Get(Sms + "All&page=1&rows=10&srvid=" + a.Srvid);
            Total(1, record);
            Assert.Contains("\"PhoneList\":\"13911110001,13911110002\"", record);
            Assert.Equal("slbg", s.Post(Sms + "fsSMS", send)); // quota 1 < 2
            Assert.Equal("70", s.Get(Sms + "GetCount"));
        }

        [Fact]
        public void J41_BuySmsQuota()
        {
            var a = site.NewPaidAccount();
            var s = a.Session;
            site.Execute("update RENDATIX_All_CompanyInformation set Balance=15 where ServiceID=@s", new SqlParameter("@s", a.ServiceId));
            // Buys 100 messages at 0.1 each for a total of 10.
            string buy = Sms + "AddSQ&srvid=" + a.Srvid + "&userID=" + a.UserId + "&sl=100&dj=0.1&zong=10&bz=x";
            Assert.Equal("sucess", s.Get(buy));
            // Balance 15 minus 10 leaves 5, and the quota reads 100.
            Assert.Equal(5m, Convert.ToDecimal(Company(a, "Balance")));
            Assert.Equal(100, Convert.ToInt32(Company(a, "MessageNumber")));
            Assert.Equal("nosucess", s.Get(buy)); // balance 5 < 10: recorded as failed, nothing charged
            Assert.Equal(5m, Convert.ToDecimal(Company(a, "Balance")));
            string records = s.Get(Sms + "Loadjl&page=1&rows=10&srvid=" + a.Srvid);
            // Both purchases are listed, the refused one with State 失败.
            Total(2, records);
            Assert.Contains("\"State\":\"失败\"", records);
            Assert.StartsWith("{\"total\":", s.Get(Sms + "GetMoney"));
        }

        [Fact]
        public void J42_PhoneBook()
        {
            var a = site.NewPaidAccount();
            var s = a.Session;
            // Ends with ss= so the caller appends 0 or 1.
            string mine = Book + "All&page=1&rows=10&srvid=" + a.Srvid + "&userID=" + a.UserId + "&ss=";
            // Zhang is added with ss 0 and Li with ss 1, and the owner's ss=0 list shows both.
            Assert.Equal("sucess", s.Post(Book + "Add", "ss", "0", "xm", "Zhang", "dh", "139001", "xb", "男", "bm", "Sales", "yx", "", "bz", "",
                "srvid", a.Srvid, "userID", a.UserId));
            Assert.Equal("sucess", s.Post(Book + "Add", "ss", "1", "xm", "Li", "dh", "139002", "xb", "女", "bm", "", "yx", "", "bz", "",
                "srvid", a.Srvid, "userID", a.UserId));
            string own = s.Get(mine + "0");
            Total(2, own);
            // Another user listing with ss=2 gets only the ss 1 entry.
            string others = s.Get(Book + "All&page=1&rows=10&srvid=" + a.Srvid + "&userID=someone&ss=2");
            Total(1, others); // another user sees only the shared entry
            Assert.Contains("\"Name\":\"Li\"", others);
            string id = Id(own, "Name", "Zhang");
            Assert.Equal("sucess", s.Post(Book + "Update", "ss", "0", "xm", "Zhang San", "dh", "139009", "xb", "男", "bm", "Sales", "yx", "",
                "bz", "", "id", id));
            string found = s.Get(mine + "0&where=1&name=Zhang");
            Total(1, found);
            Assert.Contains("\"Phone\":\"139009\"", found);
            Assert.Contains("\"FounderUser\":\"" + a.UserId + "\"", found); // Update keeps the creator
            Assert.Equal("sucess", s.Get(Book + "Del&ID=" + id));
            // Deleting the same ID twice answers "failed" the second time.
            Assert.Equal("failed", s.Get(Book + "Del&ID=" + id));
            // staff with a phone (the administrator) become shared entries, once
            Assert.Equal("1", s.Get("/Handlers/system/user.aspx?Method=ImportAll&srvid=" + a.Srvid + "&user=" + a.UserId));
            // The second import still answers "1" but adds nothing, since the shared list stays at
            // Li plus the administrator.
            Assert.Equal("1", s.Get("/Handlers/system/user.aspx?Method=ImportAll&srvid=" + a.Srvid + "&user=" + a.UserId));
            string shared = s.Get(mine + "1");
            Total(2, shared);
            Assert.Contains("\"Phone\":\"13800000000\"", shared);
        }

        /// <summary>
        /// Writes the header in row 0, then each given row behind its 1-based number; a short row
        /// such as Zhao's fills only its first cells.
        /// </summary>
        private static byte[] Workbook(params string[][] rows)
        {
            var book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("s");
            string[] head = { "序号", "姓名", "电话", "性别", "部门", "邮箱", "备注" };
            // Runs to rows.Length inclusive because row 0 is the header.
            for (int r = 0; r <= rows.Length; r++)
            {
                string[] v = r == 0 ? head : new[] { r.ToString() }.Concat(rows[r - 1]).ToArray();
                IRow row = sheet.CreateRow(r);
                for (int j = 0; j < v.Length; j++) row.CreateCell(j).SetCellValue(v[j]);
            }
            var ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        [Fact]
        public void J42_ImportPhoneBookFromExcel()
        {
            var a = site.NewPaidAccount();
            string url = "/IndividualCenter/Import.aspx?srvid=" + a.Srvid + "&userid=" + a.UserId;
            // Both rows import under ss 0, with Zhao's missing cells left out.
            Assert.Contains("OK();", a.Session.PostBack(url, Workbook(new[] { "Wang", "139101", "男", "Ops", "w@x.test", "note" }, new[] { "Zhao", "139102" }), "ss", "0"));
            string mine = a.Session.Get(Book + "All&page=1&rows=10&srvid=" + a.Srvid + "&userID=" + a.UserId + "&ss=0&where=1&name=");
            Total(2, mine);
            // Imported fields map to Name, Sex, Department, Phone, Email and Remarks, and State
            // takes the ss value 0.
            Assert.Contains("\"Name\":\"Wang\",\"Sex\":\"男\",\"Department\":\"Ops\",\"Phone\":\"139101\",\"Email\":\"w@x.test\",\"Remarks\":\"note\",\"State\":\"0\"", mine);
            Assert.Contains("TypeError();", a.Session.PostBack(url, Workbook(new[] { "Sun", "" }), "ss", "0")); // a row without a phone
            var narrow = new HSSFWorkbook(); // a sheet of two columns only
            ISheet sheet = narrow.CreateSheet("s");
            // Only column 1 is filled in each row.
            sheet.CreateRow(0).CreateCell(1).SetCellValue("姓名");
            sheet.CreateRow(1).CreateCell(1).SetCellValue("Sun");
            var ms = new MemoryStream();
            narrow.Write(ms);
            Assert.Contains("TypeError();", a.Session.PostBack(url, ms.ToArray(), "ss", "0"));
        }

        [Fact]
        public void J43_WorkLog()
        {
            var a = site.NewPaidAccount();
            var s = a.Session;
            // Ends with userID= so the caller appends whose log to list.
            string list = Log + "All&page=1&rows=10&srvid=" + a.Srvid + "&userID=";
            Assert.Equal("sucess", s.Post(Log + "Add", "ks", "2024-03-01 09:00", "js", "2024-03-01 18:00", "bz", "Visited Acme", "srvid", a.Srvid,
                "userID", a.UserId));
            string logs = s.Get(list + a.UserId);
            Assert.Contains("\"StartTime\":\"2024-03-01 09:00\",\"EndTime\":\"2024-03-01 18:00\",\"Content\":\"Visited Acme\"", logs);
            // Another user's log is empty.
            Total(0, s.Get(list + "someone"));
            string id = Id(logs, "Content", "Visited Acme");
            // Update sends only bz, and the start and end times stay as they were.
            Assert.Equal("sucess", s.Post(Log + "Update", "bz", "Visited Beta", "id", id));
            Assert.Contains("\"StartTime\":\"2024-03-01 09:00\",\"EndTime\":\"2024-03-01 18:00\",\"Content\":\"Visited Beta\"", s.Get(list + a.UserId));
            Assert.Equal("sucess", s.Get(Log + "Del&id=" + id));
            Total(0, s.Get(list + a.UserId));
        }

        [Fact]
        public void J44_ServiceRequests()
        {
            var a = site.NewPaidAccount();
            var s = a.Session;
            // Each of the four lookups returns JSON items with a text key.
            foreach (string lookup in new[] { "fwlx", "wtlx", "wtly", "jjcd" })
                Assert.Contains("\"text\"", s.Get(Svc + lookup));
            // H-prefixed fields carry the chosen lookup values and Hyglb names the handling user.
            Assert.Equal("sucess", s.Post(Svc + "Add&ServiceID=" + a.Srvid, "gy", "Printer down", "fwqq", "Repair", "Hfwlx", "维修", "Hwtlx", "产品问题",
                "Hjjcd", "紧急", "Hwtly", "电话", "Hkhid", "KH1", "lxr", "Li", "lxdh", "139", "lxyx", "", "lxdz", "", "wtms", "No output", "cplb", "",
                "Hyglb", a.UserId));
            string all = s.Get(Svc + "All&page=1&rows=10&srvid=" + a.Srvid);
            Total(1, all);
            Assert.Contains("\"GaiYao\":\"Printer down\"", all);
            // A new request starts as 未处理.
            Assert.Contains("\"ChuLiZhuangTai\":\"未处理\"", all);
            Total(1, s.Get(Svc + "All&where=1&page=1&rows=10&srvid=" + a.Srvid + "&name=GaiYao&value=Printer"));
            var b = site.NewPaidAccount();
            // Another account's search finds nothing, so requests are kept per account.
            Total(0, b.Session.Get(Svc + "All&where=1&page=1&rows=10&srvid=" + b.Srvid + "&name=GaiYao&value=Printer"));
            Assert.Contains("\"userName\":\"" + a.UserId + "\"", s.Get(Svc + "User&page=1&rows=10&srvid=" + a.Srvid));
            // \d+ matches whatever FuWuBianHao the request was given.
            string id = Id(all, "FuWuBianHao", "\\d+");
            Assert.Equal("sucess", s.Get(Svc + "Del&ID=" + id));
            // A second delete of the same ID answers "failed".
            Assert.Equal("failed", s.Get(Svc + "Del&ID=" + id));
            Total(0, s.Get(Svc + "All&page=1&rows=10&srvid=" + a.Srvid));
        }

        [Fact]
        public void J45_SupportTicketToTheVendor()
        {
            var a = site.NewPaidAccount();
            var s = a.Session;
            // The ticket type list includes PC03 with the text 系统故障.
            Assert.Contains("{\"id\":\"PC03\",\"text\":\"系统故障\"}", s.Get(Ticket + "loadtype"));
            // The title and the content arrive percent-encoded, one in the query and one in the
            // form.
            Assert.Equal("sucess", s.Post(Ticket + "Add&bt=Export%20fails&lxdh=139&wtfl=PC03&userID=" + a.UserId + "&srvid=" + a.Srvid,
                "Content_i", "Export%20shows%20an%20error"));
            var row = site.Query("select Theme,Description,State,Classificationid,Adduser from RENDATIX_Services_Z where ServiceID=@s",
                new SqlParameter("@s", a.ServiceId)).Rows[0];
            // Theme and Description are stored decoded, State starts at "0", and Adduser is the
            // account's user.
            Assert.Equal(new object[] { "Export fails", "Export shows an error", "0", "PC03", a.UserId }, row.ItemArray);
        }
    }
}
