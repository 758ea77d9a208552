/*
 * Drives the site's customer handlers over HTTP, with one xUnit fact per job. Each fact starts
 * from a new paid account from the shared fixture, and J22 shows that a second account sees none
 * of the first account's customers. Requests go through the account's Session to three handler
 * paths. CM serves a user's own customers, and PMg and PM serve the public pool and the lookups.
 * Replies are asserted as plain text or JSON. The Id helper pulls row IDs out of list replies for
 * later calls, so inside a test each step relies on what earlier calls left behind.
 */
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using static CRMSYS.Tests.SiteFixture;

namespace CRMSYS.Tests
{
    /// <summary>Jobs J22-J30: customers, the public pool, imports, contacts and communication records.</summary>
    [Collection("site")]
    public class CustomerTests
    {
        /// <summary>
        /// CM takes its action as Method with a capital M, while PMg takes a lowercase method; the
        /// helpers and tests keep to each spelling.
        /// </summary>
        private const string CM = "/Handlers/CustomerInformation/CustomerManagement/CustomerManagement.aspx";
        private const string PMg = "/Handlers/CustomerInformation/PublicManagement/CustomerMg.aspx";
        private const string PM = "/Handlers/CustomerInformation/PublicManagement/PublicManagement.aspx";
        /// <summary>
        /// Fixture injected by xUnit for the "site" collection; tests use it for accounts, sessions
        /// and direct SQL such as Scalar.
        /// </summary>
        private readonly SiteFixture site;

        public CustomerTests(SiteFixture site)
        {
            this.site = site;
        }

        // PMg.Add (pool, strid) or PMg.Addkh (private, with userid)
        private static string AddForm(Account a, string method, string name, string phone, string guo = "", string sheng = "")
        {
            // Posts the whole add form, with every field present even when empty, and varies only
            // name, phone and the two area codes. Both strid and userid go in the query, so one
            // helper serves method Add, which in J26 lands the customer in the pool, and Addkh,
            // which in J23 lands it in the user's own list. A repeated name answers "exists".
            return a.Session.Post(PMg + "?method=" + method + "&strid=" + a.Srvid + "&userid=" + a.UserId, "uKeHuMingCheng", name, "ulxr", "Li",
                "uDianHuaHaoMa", phone, "uKeHuDiZhi", "", "ukhguo", guo, "ukhsheng", sheng, "ukhshi", "", "ukhqu", "", "uYouBian", "", "uChuanZhen", "",
                "uQQ", "", "uMSN", "", "uYouXiang", "", "ukhsex", "", "ukhbeizhu", "");
        }

        private static string Mine(Account a, string user = null)
        {
            // First page of up to 10 customers owned by user, or by the account's own user when
            // null; passing "bob" or "carol" shows where a transfer or share landed.
            return a.Session.Get(CM + "?Method=All&page=1&rows=10&userid=" + (user ?? a.UserId) + "&srvid=" + a.Srvid);
        }

        private static string Pool(Account a)
        {
            // First page of up to 10 pool customers for the account, read through PMg rather than
            // PM.
            return a.Session.Get(PMg + "?method=All&page=1&rows=10&userid=" + a.UserId + "&srvid=" + a.Srvid);
        }

        private static string Id(string json, string name)
        {
            // Matches an object that opens with Row then ID and reaches KeHuMingCheng without
            // nested braces, so {"Row":1,"ID":"k9",...,"KeHuMingCheng":"Alpha Trading"} yields k9.
            // The name is placed in the pattern unescaped, and a failed match gives an empty
            // string.
            return Regex.Match(json, "\\{\"Row\":\\d+,\"ID\":\"([^\"]+)\"[^{}]*\"KeHuMingCheng\":\"" + name + "\"").Groups[1].Value;
        }

        [Fact]
        public void J22_BrowseAndSearchMyCustomers()
        {
            var a = site.NewPaidAccount();
            Assert.Equal("sucess", AddCustomer(a, "Alpha Trading"));
            Assert.Equal("sucess", AddCustomer(a, "Beta Foods"));
            string all = Mine(a);
            Total(2, all);
            // The where=1 POST filters by khname as a part of the name, so "Beta" keeps only Beta
            // Foods.
            string found = a.Session.Post(CM + "?Method=All&where=1&page=1&rows=10&srvid=" + a.Srvid, "khname", "Beta", "Huserid", a.UserId);
            Total(1, found);
            Assert.Contains("Beta Foods", found);
            // Method=Serch runs the same search form and narrows "Alpha" to one row.
            Total(1, a.Session.Post(CM + "?Method=Serch&where=1&page=1&rows=10&srvid=" + a.Srvid, "khname", "Alpha", "Huserid", a.UserId));
            // All_week counts both customers added just now.
            Total(2, a.Session.Get(CM + "?Method=All_week&page=1&rows=10&userid=" + a.UserId + "&srvid=" + a.Srvid));
            // The count method answers a bare number as text, not JSON.
            Assert.Equal("2", a.Session.Get(PMg + "?method=count&userid=" + a.UserId + "&srvid=" + a.Srvid));
            string id = Id(all, "Alpha Trading");
            Assert.Contains("Alpha Trading", a.Session.Get(PMg + "?method=GetByID&id=" + id));
            Assert.Contains(id, a.Session.Get(PMg + "?method=GetByName&name=Alpha%20Trading"));
            // SelectKH by ID returns only that customer.
            Total(1, a.Session.Get(CM + "?Method=SelectKH&ID=" + id));
            Total(0, Mine(site.NewPaidAccount()));
        }

        [Fact]
        public void J23_AddEditAndDeleteACustomer()
        {
            var a = site.NewPaidAccount();
            // loadZone lists countries and quyu with id 100000 lists provinces; Getareaid maps 河南省
            // back to 410000, and these codes feed ukhguo and ukhsheng in the add below.
            string countries = a.Session.Get(PMg + "?method=loadZone");
            Assert.Contains("中国", countries);
            Assert.Contains("河南省", a.Session.Get(CM + "?Method=quyu&id=100000"));
            Assert.Equal("410000", a.Session.Get(PMg + "?method=Getareaid&areaname=河南省"));
            Assert.Equal("success", AddForm(a, "Addkh", "Gamma Ltd", "13911112222", "100000", "410000"));
            // Only the phone differs from the first add, yet the reply is "exists", so a repeated
            // name alone is refused.
            Assert.Equal("exists", AddForm(a, "Addkh", "Gamma Ltd", "13911113333"));
            Assert.Equal("exists", a.Session.Get(PMg + "?method=CheckName&name=Gamma%20Ltd&srvid=" + a.Srvid));
            // CheckPhone tests mbphone and telephone; the stored mobile answers "exists" and an
            // unused one "noexists".
            Assert.Equal("exists", a.Session.Get(PMg + "?method=CheckPhone&mbphone=13911112222&telephone=&srvid=" + a.Srvid));
            Assert.Equal("noexists", a.Session.Get(PMg + "?method=CheckPhone&mbphone=13900000000&telephone=&srvid=" + a.Srvid));
            string id = Id(Mine(a), "Gamma Ltd");
            // KeHuQuYu holds the four area levels as names joined by commas; city and district
            // were left blank, which gives 中国,河南省,, for the two codes sent.
            Assert.Contains("\"KeHuQuYu\":\"中国,河南省,,\"", a.Session.Get(PMg + "?method=GetByID&id=" + id));
            // Name/value pairs for CM Update; the address changes to New Road 9 so that SelectKH
            // can confirm the write.
            string[] update = { "ukhdj", "", "ukhly", "", "ukhguo", "100000", "ukhsheng", "410000", "ukhshi", "", "ukhqu", "", "ukhyxj", "",
                "udhlx", "", "ukhzt", "成交客户", "ukhjl", "", "uKeHuDiZhi", "New Road 9", "uYouBian", "", "uDianHuaHaoMa", "", "uChuanZhen", "",
                "uQQ", "", "uMSN", "", "uYouXiang", "", "ukhsex", "", "ukhbeizhu", "", "ukhxyd", "" };
            Assert.Equal("sucess", a.Session.Post(CM + "?Method=Update&ID=" + id, update));
            Assert.Contains("New Road 9", a.Session.Get(CM + "?Method=SelectKH&ID=" + id));
            // UpdateKh takes the customer ID as the form field Hukhid, not in the query.
            Assert.Equal("success", a.Session.Post(PMg + "?method=UpdateKh", "Hukhid", id, "uKeHuMingCheng", "Gamma Ltd", "ulxr", "Li", "uDianHuaHaoMa", "",
                "uKeHuDiZhi", "", "ukhguo", "", "ukhsheng", "", "ukhshi", "", "ukhqu", "", "uYouBian", "", "uChuanZhen", "", "uQQ", "", "uMSN", "", "uYouXiang", "")); // no drop-downs chosen
            // CM Del removes the customer from the list and from the name check that follows.
            Assert.Equal("sucess", a.Session.Get(CM + "?Method=Del&ID=" + id));
            Total(0, Mine(a));
            Assert.Equal("noexists", a.Session.Get(PMg + "?method=CheckName&name=Gamma%20Ltd&srvid=" + a.Srvid));
            AddCustomer(a, "Numbered 1"); // customers added one right after the other get numbers of their own
            AddCustomer(a, "Numbered 2");
            // Rows minus distinct KeHuBianHao for this ServiceID; with the two added customers, 2
            // - 2 = 0 means no number was handed out twice.
            Assert.Equal("0", site.Scalar("select count(*) - count(distinct KeHuBianHao) from RENDATIX_KeHuXinXi where ServiceID=@s", new SqlParameter("@s", a.ServiceId)));
        }

        [Fact]
        public void J24_CustomerDropDownLists()
        {
            var a = site.NewPaidAccount();
            // Status and grade lists come back as JSON items with a text key, and a new account
            // already has 潜在客户 and 重要客户.
            Assert.Contains("\"text\":\"潜在客户\"", a.Session.Get(CM + "?Method=khzt&srvID=" + a.Srvid));
            Assert.Contains("\"text\":\"重要客户\"", a.Session.Get(PMg + "?method=ukhdj&id=" + a.Srvid));
            // addposi adds a position once; the second call answers "exist", without the final s
            // used by other checks.
            Assert.Equal("success", a.Session.Get(PMg + "?method=addposi&name=Buyer&srvid=" + a.Srvid));
            Assert.Equal("exist", a.Session.Get(PMg + "?method=addposi&name=Buyer&srvid=" + a.Srvid));
            Assert.Contains("\"text\":\"Buyer\"", a.Session.Get(PMg + "?method=ukhposition&id=" + a.Srvid));
            var b = site.NewPaidAccount();
            // A second account's position list lacks Buyer, so positions are kept per account.
            Assert.DoesNotContain("Buyer", b.Session.Get(PMg + "?method=ukhposition&id=" + b.Srvid));
        }

        [Fact]
        public void J25_TransferAndShareCustomers()
        {
            var a = site.NewPaidAccount();
            AddCustomer(a, "Delta Co");
            AddCustomer(a, "Omega Co");
            string all = Mine(a);
            string id = Id(all, "Delta Co"), id2 = Id(all, "Omega Co");
            // zhuanyi moves Delta Co to bob, leaving the owner one customer and giving bob one.
            Assert.Equal("sucess", a.Session.Get(CM + "?Method=zhuanyi&ID=" + id + "&name=bob"));
            Total(1, Mine(a));
            Total(1, Mine(a, "bob"));
            // gongxiang_P takes a comma list of users; dave sees Omega Co after the share.
            Assert.Equal("sucess", a.Session.Get(CM + "?Method=gongxiang_P&ID=" + id2 + "&name=carol,dave"));
            Total(1, Mine(a, "dave"));
            // ShareCancel takes the parameter ids and removes the shares, so dave's list is empty
            // again.
            Assert.Equal("success", a.Session.Get(CM + "?Method=ShareCancel&ids=" + id2));
            Total(0, Mine(a, "dave"));
            // A share to carol by gongxiang is undone by ShareUndo with ID.
            Assert.Equal("sucess", a.Session.Get(CM + "?Method=gongxiang&ID=" + id2 + "&name=carol"));
            Assert.Equal("success", a.Session.Get(CM + "?Method=ShareUndo&ID=" + id2));
            Total(0, Mine(a, "carol"));
            // A new account's user list holds its own user, and the paged User list has exactly
            // one row.
            Assert.Contains(a.UserId, a.Session.Get(CM + "?Method=Users&srvid=" + a.Srvid));
            Total(1, a.Session.Get(CM + "?Method=User&page=1&rows=10&srvid=" + a.Srvid));
        }

        [Fact]
        public void J26_ThePublicPool()
        {
            var a = site.NewPaidAccount();
            // Method Add puts the customer in the pool rather than in the user's list.
            Assert.Equal("success", AddForm(a, "Add", "Pool One", "020-1"));
            string pool = Pool(a);
            string id = Id(pool, "Pool One");
            Total(1, pool);
            // PM's list reads the same pool as PMg's.
            Total(1, a.Session.Get(PM + "?Method=All&page=1&rows=10&srvid=" + a.Srvid));
            // daochu returns an .xls workbook; row 1 holds the headers with 客户名称 in column 1, and
            // row 2 holds the first customer.
            ISheet sheet = new HSSFWorkbook(new MemoryStream(a.Session.GetBytes(PM + "?Method=daochu&srvid=" + a.Srvid))).GetSheetAt(0);
            Assert.Equal("客户名称", sheet.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal("Pool One", sheet.GetRow(2).GetCell(1).StringCellValue);
            // ToKh takes the customer from the pool into the user's list.
            Assert.Equal("sucess", a.Session.Get(PMg + "?method=ToKh&ID=" + id + "&User=" + a.UserId));
            Total(0, Pool(a));
            Total(1, Mine(a));
            // ZhuanGH sends it back. MoreToKh and MoreToGh then take IDS lists and move it out and
            // back again, so the pool ends holding it.
            Assert.Equal("sucess", a.Session.Get(CM + "?Method=ZhuanGH&ID=" + id));
            Assert.Equal("success", a.Session.Get(PMg + "?method=MoreToKh&IDS=" + id + "&User=" + a.UserId));
            Assert.Equal("success", a.Session.Get(PMg + "?method=MoreToGh&IDS=" + id + "&User=" + a.UserId));
            Total(1, Pool(a));
            // Deletelist removes pool customers by an IDS list.
            Assert.Equal("success", a.Session.Get(PMg + "?method=Deletelist&IDS=" + id));
            Total(0, Pool(a));
        }

        [Fact]
        public void J27_ApplyForAndAssignPoolCustomers()
        {
            var a = site.NewPaidAccount();
            AddForm(a, "Add", "Pool Two", "020-2");
            string id = Id(Pool(a), "Pool Two");
            // ToSq records an application by bob with the SQ text; a second one by the same user
            // answers "exists".
            Assert.Equal("sucess", a.Session.Get(PMg + "?method=ToSq&ID=" + id + "&SQ=mine&user=bob"));
            Assert.Equal("exists", a.Session.Get(PMg + "?method=ToSq&ID=" + id + "&SQ=again&user=bob"));
            // GhApply lists applied-for customers with ApplyNum counting applications, here 1.
            string apply = a.Session.Get(PMg + "?method=GhApply&page=1&rows=10&userid=" + a.UserId + "&srvid=" + a.Srvid);
            Total(1, apply);
            Assert.Contains("\"ApplyNum\":1", apply);
            Assert.Contains("\"Applicant\":\"bob\"", a.Session.Get(PMg + "?method=CheckApply&page=1&rows=10&cusid=" + id));
            // PMg zhipai assigns the customer to bob, taking it out of the pool.
            Assert.Equal("success", a.Session.Get(PMg + "?method=zhipai&user=bob&id=" + id));
            Total(0, Pool(a));
            Total(1, Mine(a, "bob"));
            AddForm(a, "Add", "Pool Three", "020-3");
            // PM also has zhipai, with ID and name parameters, and it answers "sucess".
            Assert.Equal("sucess", a.Session.Get(PM + "?Method=zhipai&ID=" + Id(Pool(a), "Pool Three") + "&name=carol"));
            Total(1, Mine(a, "carol"));
        }

        /// <summary>
        /// Builds an .xls upload in memory: an optional title row, a header row, then one row per
        /// name with a running number, the contact Wang, phone 1380000000 plus the index and a
        /// street.
        /// </summary>
        private static byte[] Workbook(bool title, params string[] names)
        {
            var book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("s");
            int r = 0;
            // With title true, the headers move to row 1 and the data starts at row 2, the layout
            // daochu produces.
            if (title) sheet.CreateRow(r++).CreateCell(0).SetCellValue("title");
            string[] head = { "序号", "客户名称", "联系人", "电话号码", "客户地址" };
            IRow h = sheet.CreateRow(r++);
            for (int j = 0; j < head.Length; j++) h.CreateCell(j).SetCellValue(head[j]);
            for (int i = 0; i < names.Length; i++)
            {
                IRow row = sheet.CreateRow(r++);
                // An empty name still writes the row, leaving the 客户名称 cell blank.
                string[] v = { (i + 1).ToString(), names[i], "Wang", "1380000000" + i, "Street " + i };
                for (int j = 0; j < v.Length; j++) row.CreateCell(j).SetCellValue(v[j]);
            }
            var ms = new MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        [Fact]
        public void J28_ImportCustomersFromExcel()
        {
            var a = site.NewPaidAccount();
            // PostBack uploads the workbook with a userlist field naming the owner; success comes
            // back as a script call OK();.
            string reply = a.Session.PostBack("/CustomerInformation/CustomerManagement/Import.aspx?userid=" + a.UserId + "&srvid=" + a.Srvid,
                Workbook(false, "Imp A", "Imp B"), "userlist", a.UserId);
            Assert.Contains("OK();", reply);
            Total(2, Mine(a));
            // A workbook whose only customer has a blank name is answered with TypeError();.
            Assert.Contains("TypeError();", a.Session.PostBack("/CustomerInformation/CustomerManagement/Import.aspx?userid=" + a.UserId + "&srvid=" + a.Srvid,
                Workbook(false, ""), "userlist", a.UserId));
            // dr.aspx takes a workbook with a title row and adds its customers to the pool.
            Assert.Contains("OK();", a.Session.PostBack("/CustomerInformation/PublicManagement/dr.aspx?srvid=" + a.Srvid, Workbook(true, "Imp C")));
            string pool = Pool(a);
            Total(1, pool);
            Assert.Contains("Imp C", pool);
        }

        [Fact]
        public void J29_ACustomersContacts()
        {
            var a = site.NewPaidAccount();
            const string C = "/Handlers/CustomerInformation/Contact/Contact.aspx";
            AddCustomer(a, "Kappa Inc");
            string kh = Id(Mine(a), "Kappa Inc");
            // Name/value pairs, so fields[1] is the contact name and fields[13] the birth date
            // value of csrq.
            string[] fields = { "lxrmc", "Zhang", "ywmc", "", "xb", "男", "zw", "", "jcdj", "决策人", "dhhm", "139", "csrq", "1980-01-02",
                "cz", "", "QQ", "", "MSN", "", "yx", "", "ah", "", "bz", "" };
            Assert.Equal("sucess", a.Session.Post(C + "?Method=Add&khbh=" + kh, fields));
            string list = a.Session.Get(C + "?Method=All&page=1&rows=10&ID=" + kh);
            Total(1, list);
            Assert.Contains("\"ChuShengRiQi\":\"1980-01-02\"", list);
            string lxr = SiteFixture.Id(list);
            // Renaming to Zhao lets the value filter below find the contact by the new name.
            fields[1] = "Zhao";
            Assert.Equal("sucess", a.Session.Post(C + "?Method=Update&LxrId=" + lxr, fields));
            Total(1, a.Session.Get(C + "?Method=All&page=1&rows=10&ID=" + kh + "&value=Zhao"));
            // Blanking csrq shows that an update can clear the birth date, which then reads back
            // as an empty string.
            fields[13] = "";
            Assert.Equal("sucess", a.Session.Post(C + "?Method=Update&LxrId=" + lxr, fields));
            Assert.Contains("\"ChuShengRiQi\":\"\"", a.Session.Get(C + "?Method=All&page=1&rows=10&ID=" + kh));
            // jcdj and lxrzt are lookup lists that need no account parameters.
            Assert.Contains("决策人", a.Session.Get(C + "?Method=jcdj"));
            Assert.Contains("在职", a.Session.Get(C + "?Method=lxrzt"));
            Assert.Equal("sucess", a.Session.Get(C + "?Method=Del&ID=" + lxr));
            Total(0, a.Session.Get(C + "?Method=All&page=1&rows=10&ID=" + kh));
        }

        [Fact]
        public void J30_CommunicationRecords()
        {
            var a = site.NewPaidAccount();
            const string R = "/Handlers/CustomerInformation/CustomerCommunicationRecord/CommunicationRecord.aspx";
            AddCustomer(a, "Sigma Ltd");
            string kh = Id(Mine(a), "Sigma Ltd");
            // The communication record names its customer by khbh and its account by serviceid,
            // both as form fields.
            Assert.Equal("sucess", a.Session.Post(R + "?Method=Add", "khbh", kh, "serviceid", a.Srvid, "sj", "2024-05-01 10:30", "dd", "Office",
                "gy", "First call", "xxxx", "details"));
            string list = a.Session.Get(R + "?Method=All&page=1&rows=10&srvid=" + a.Srvid + "&ID=" + kh);
            Total(1, list);
            Assert.Contains("\"ShiJian\":\"2024-05-01 10:30\"", list);
            string id = SiteFixture.Id(list);
            // Update takes the record ID as the form field JwjlID and rewrites time, place,
            // summary and details.
            Assert.Equal("sucess", a.Session.Post(R + "?Method=Update", "JwjlID", id, "sj", "2024-05-02 09:00", "dd", "Site", "gy", "Visit", "xxxx", "x"));
            Assert.Contains("\"GaiYao\":\"Visit\"", a.Session.Get(R + "?Method=All&page=1&rows=10&srvid=" + a.Srvid + "&ID=" + kh));
            var b = site.NewPaidAccount();
            // A second account searching GaiYao for Visit finds nothing, so records are kept per
            // account.
            Total(0, b.Session.Get(R + "?Method=All&where=1&page=1&rows=10&srvid=" + b.Srvid + "&name=GaiYao&value=Visit"));
            Assert.Equal("sucess", a.Session.Get(R + "?Method=Del&ID=" + id));
            Total(0, a.Session.Get(R + "?Method=All&page=1&rows=10&srvid=" + a.Srvid + "&ID=" + kh));
        }
    }
}
