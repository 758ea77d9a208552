/*
 * Tests the company administration handlers under Handlers/system, each from a newly registered
 * paid account so that its lists start empty and counts are exact. A step usually calls a handler
 * through the account's WebSession, asserts its literal reply ("success", "exist", "failed" and so
 * on), then reads the result back through the matching load or list handler. Where a result is
 * visible only in the database, or rows are needed that no step here creates, the test reads or
 * writes tables through the fixture. Totals are extracted by the class's own Total and compared as
 * strings.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static CRMSYS.Tests.SiteFixture;

namespace CRMSYS.Tests
{
    /// <summary>System administration (Handlers/system): jobs J9-J15, J17-J20.</summary>
    [Collection("site")]
    public class SystemTests
    {
        private readonly SiteFixture site;

        public SystemTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the list total as digit text, e.g. "2" for {"total":2,...}, or "" when the reply
        /// has none; this one-argument Total is the one these tests call.
        /// </summary>
        private static string Total(string json)
        {
            return Regex.Match(json, "\"total\":(\\d+)").Groups[1].Value;
        }

        [Fact] // J9
        public void CompanyProfileIsEditedAndGetsALogo()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string q = "userid=" + a.UserId + "&srvid=" + a.Srvid;
            // Load returns the company's row, found by the account's srvid.
            Assert.Contains("\"ServiceID\":\"" + a.ServiceId + "\"", s.Get("/Handlers/system/SetInfo.aspx?Method=Load&" + q));
            // upload replies with a path starting "../"; Substring(2) below turns "../X" into "/X"
            // so it can be fetched from the site root.
            string logo = s.Upload("/Handlers/system/SetInfo.aspx?Method=upload&srv=" + a.Srvid, "Filedata", "logo.png", new byte[] { 1, 2, 3 });
            Assert.StartsWith("../BELRETECUploadFile/FileUpload/CompanyLogo/Images/", logo);
            Assert.Equal(new byte[] { 1, 2, 3 }, s.GetBytes(logo.Substring(2)));
            // sheng, shi and qu are stored together as Area "P,C,Q", as the Load check shows.
            Assert.Equal("success", s.Post("/Handlers/system/SetInfo.aspx?Method=Update&" + q, "ComName", "Acme", "ComYm", "acme.test",
                "comlogo", logo, "ComAddr", "Road 1", "ComLink", "Li", "ComEmail", "a@acme.test", "ComSort", "00001", "ComPhone", "123",
                "sheng", "P", "shi", "C", "qu", "Q", "ComMessage", "Hello"));
            string load = s.Get("/Handlers/system/SetInfo.aspx?Method=Load&" + q);
            Assert.Contains("\"Name\":\"Acme\"", load);
            Assert.Contains("\"Area\":\"P,C,Q\"", load);
            Assert.Contains("\"Logo\":\"" + logo + "\"", load);
            // Position is written directly, and GetCompany returns the raw value.
            site.Execute("update RENDATIX_All_CompanyInformation set Position='113.2,23.1' where ServiceID=@s", new SqlParameter("@s", a.ServiceId));
            Assert.Equal("113.2,23.1", s.Get("/Handlers/system/DiaoDu.aspx?Method=GetCompany&" + q));
            // An srvid that matches no company answers "null".
            Assert.Equal("null", s.Get("/Handlers/system/DiaoDu.aspx?Method=GetCompany&userid=x&srvid=" + Common.DESEncrypt.Encrypt("nope")));
        }

        [Fact] // J10
        public void DepartmentsAreBuiltAndStaffed()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string unit = "/Handlers/system/Unit.aspx?srvid=" + a.Srvid + "&Method=";
            // The first id in the loadunit tree is the company's root department.
            string root = Regex.Match(s.Get(unit + "loadunit"), "\"id\":\"([^\"]+)\"").Groups[1].Value;
            Assert.Equal("success", s.Post(unit + "Add", "txtName", "Sales", "txtID", root));
            // The pattern needs the id right before "text":"Sales", which picks the new child
            // rather than the root.
            string sales = Regex.Match(s.Get(unit + "loadunit"), "\"id\":\"([^\"]+)\",\"text\":\"Sales\"").Groups[1].Value;
            Assert.NotEqual("", sales);
            Assert.Equal("success", s.Post(unit + "edit", "txtName", "Sales 2", "txtID", sales));
            string me = site.Scalar("select ID from RENDATIX_User where userName=@u", new SqlParameter("@u", a.UserId));
            // adduser takes the user's table ID, not the login name.
            Assert.Equal("success", s.Get(unit + "adduser&userid=" + me + "&depid=" + sales));
            string people = s.Get(unit + "loadperson&page=1&rows=10&parentID=" + sales);
            Assert.Equal("1", Total(people));
            Assert.Contains("\"bumen\":\"Sales 2\"", people);
            // name=userName with value set to the login name finds exactly this one user.
            Assert.Equal("1", Total(s.Get("/Handlers/system/user.aspx?Method=loadallperson&page=1&rows=10&srvid=" + a.Srvid + "&name=userName&value=" + a.UserId)));
            Assert.Equal("success", s.Get(unit + "del&id=" + sales));
            Assert.DoesNotContain("Sales 2", s.Get(unit + "loadunit"));
            Assert.Contains("'services':{'name':'Services'", s.Get(unit + "ld"));
            // With Sales gone, deleting the root leaves loadunit an empty array.
            Assert.Equal("success", s.Get(unit + "del&id=" + root));
            Assert.Equal("[]", s.Get(unit + "loadunit"));
        }

        [Fact] // J11
        public void StaffAccountsAreAddedEditedResetAndDeleted()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string user = "/Handlers/system/user.aspx?srvid=" + a.Srvid + "&Method=";
            string login = "st" + a.ServiceId;
            // check answers "failed" while the name is free and "success" once it is taken; the
            // name is built from the company ID, so it is unique.
            Assert.Equal("failed", s.Get(user + "check&name=" + login));
            Assert.Equal("success", s.Post(user + "addUser", "txtName", "Zhang", "sex", "M", "txtphone", "13900000001", "states", "1",
                "loginName", login, "loginpwd", "pw1", "txtemail", "z@x.test", "txtaddress", "here"));
            Assert.Equal("success", s.Get(user + "check&name=" + login));
            Assert.Contains("\"userName\":\"" + login + "\"", s.Get(user + "loaduser&page=1&rows=50"));
            string id = site.Scalar("select ID from RENDATIX_User where userName=@u", new SqlParameter("@u", login));
            Assert.Equal("success", s.Post(user + "updateUser", "txtUsersID", id, "loginName", login, "txtName", "Zhang San", "sex", "M",
                "txtphone", "13900000001", "states", "1", "txtemail", "z@x.test", "txtaddress", "here"));
            Assert.Contains("Zhang San", s.Get(user + "searcher&page=1&rows=10&value=Zhang"));
            Assert.Equal("success", s.Get(user + "reset&id=" + id));
            // reset stores the encrypted default password, so the test compares encrypted forms.
            Assert.Equal(Common.DESEncrypt.Encrypt("123456"), site.Scalar("select userMM from RENDATIX_User where ID=@i", new SqlParameter("@i", id)));
            Assert.Equal("success", s.Get(user + "Del&id=" + id));
            Assert.Equal("failed", s.Get(user + "check&name=" + login));
        }

        [Fact] // J12
        public void RolesGetPermissions()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string control = "/Handlers/system/control.aspx?srvid=" + a.Srvid + "&Method=";
            string added = s.Get(control + "addRole&name=Clerk");
            Assert.StartsWith("success|", added);
            // Substring(8) drops the 8 characters of "success|", leaving the new role's ID.
            string id = added.Substring(8);
            // A second role with the same name answers "exist".
            Assert.Equal("exist", s.Get(control + "addRole&name=Clerk"));
            Assert.Contains("\"roleName\":\"Clerk\"", s.Get(control + "loadRole"));
            // Permissions travel as a comma-separated list with a trailing comma; roleAu returns
            // that list, possibly followed by more.
            Assert.Equal("success", s.Get(control + "setau&id=" + id + "&data=kh_add,kh_del,"));
            Assert.StartsWith("kh_add,kh_del,", s.Get(control + "roleAu&ID=" + id));
            Assert.Equal("success", s.Get(control + "updateRole&ID=" + id + "&name=Clerk2"));
            Assert.Equal("success", s.Get(control + "delRole&ID=" + id));
            Assert.DoesNotContain("Clerk", s.Get(control + "loadRole"));
        }

        [Fact] // J13
        public void DictionaryEntriesAreOwnedByTheCompany()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            // tbname picks the dictionary table; srvid and userid scope the entries.
            string dic = "/Handlers/system/DataDic.aspx?tbname=RENDATIX_All_Dic_CallType&srvid=" + a.Srvid + "&userid=" + a.UserId + "&Method=";
            Assert.Equal("success", s.Post(dic + "add", "txtName", "Visit"));
            // Adding a name that already exists within the company answers "exist".
            Assert.Equal("exist", s.Post(dic + "add", "txtName", "Visit"));
            string id = Regex.Match(s.Get(dic + "Load"), "\"id\":\"([^\"]+)\",\"text\":\"Visit\"").Groups[1].Value;
            Assert.Equal("success", s.Post(dic + "edit&ID=" + id, "txtName", "Visit 2"));
            Assert.Contains("\"text\":\"Visit 2\"", s.Get(dic + "Load"));
            Assert.Equal("success", s.Get(dic + "del&ID=" + id));
            Assert.DoesNotContain("Visit 2", s.Get(dic + "Load"));
        }

        [Fact] // J14
        public void AttendanceRulesAndClockIns()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string kq = "/Handlers/system/Kaoqin.aspx?userid=" + a.UserId + "&srvid=" + a.Srvid + "&Method=";
            // A company without an attendance rule loads as an empty reply.
            Assert.Equal("", s.Get(kq + "Load"));
            // Alternating names and values; slots 3 and 4 are left empty and setnum is 2.
            string[] times = { "hour1", "08", "minite1", "30", "hour2", "17", "minite2", "30", "hour3", "", "minite3", "", "hour4", "", "minite4", "", "setnum", "2" };
            Assert.Equal("success", s.Post(kq + "Update", times));
            // times[1] is hour1's value, so the second Update moves the first time to 09:30; Load
            // shows it, and the table still holds one row for the company, so Update overwrites.
            times[1] = "09";
            Assert.Equal("success", s.Post(kq + "Update", times));
            Assert.Contains("\"KaoQinShiJian1\":\"09:30:00\"", s.Get(kq + "Load"));
            Assert.Equal("1", site.Scalar("select count(*) from RENDATIX_KaoQinSheZhi where ServiceID=@s", new SqlParameter("@s", a.ServiceId)));
            // A clock-in row is inserted directly, keyed by login name and company ID.
            site.Execute("insert into RENDATIX_KaoQinXiangXi(DKShiJian1,YongHuID,ServiceID) values (getdate(),@u,@s)",
                new SqlParameter("@u", a.UserId), new SqlParameter("@s", a.ServiceId));
            Assert.Equal("1", Total(s.Get(kq + "LoadQd&page=1&rows=10")));
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // A range from today to today includes the row stamped with getdate().
            Assert.Equal("1", Total(s.Post(kq + "Serch&page=1&rows=10", "userids", a.UserId, "startdate", today, "enddate", today)));
        }

        [Fact] // J15
        public void AnnouncementsArePublishedEditedAndDeleted()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string gg = "/Handlers/system/GongGao.aspx?userID=" + a.UserId + "&srvid=" + a.Srvid + "&page=1&rows=10&Method=";
            // The content is sent percent-encoded inside the form value; getCon later returns
            // <p>Off</p>, so the handler decodes it once more.
            Assert.Equal("success", s.Post(gg + "Add", "ggTitle", "Holiday", "ggType", "notice", "txtAddContent", "%3Cp%3EOff%3C%2Fp%3E", "GgState", "1", "hidfile", ""));
            Assert.Equal("success", s.Post(gg + "Add", "ggTitle", "Draft", "ggType", "notice", "txtAddContent", "x", "GgState", "0", "hidfile", ""));
            Assert.Equal("2", Total(s.Get(gg + "Load")));
            // LoadNews counts 1 of the 2 announcements; the draft has GgState 0.
            Assert.Equal("1", Total(s.Get(gg + "LoadNews")));
            // where=1 turns on the posted ggTitle filter, which matches part of the title.
            Assert.Equal("1", Total(s.Post(gg + "Load&where=1", "ggTitle", "Holi")));
            string id = site.Scalar("select ID from RENDATIX_GongGaoGuanLi where Title='Holiday' and ServiceID=@s", new SqlParameter("@s", a.ServiceId));
            Assert.Equal("<p>Off</p>", s.Get(gg + "getCon&ID=" + id));
            Assert.Contains("\"Title\":\"Holiday\"", s.Get(gg + "get&ID=" + id));
            // edit uses e-prefixed field names and EditHid for the ID.
            Assert.Equal("success", s.Post(gg + "edit", "EditHid", id, "eggTitle", "Holiday 2", "eggType", "notice", "etxtAddContent", "y", "eGgState", "1", "ehidfile", ""));
            Assert.Contains("\"Title\":\"Holiday 2\"", s.Get(gg + "getGG&ID=" + id));
            string draft = site.Scalar("select ID from RENDATIX_GongGaoGuanLi where Title='Draft' and ServiceID=@s", new SqlParameter("@s", a.ServiceId));
            Assert.Equal("success", s.Get(gg + "del&ID=" + id));
            // Deletelist takes its IDs in IDS; with both gone, the list total is 0.
            Assert.Equal("success", s.Get(gg + "Deletelist&IDS=" + draft));
            Assert.Equal("0", Total(s.Get(gg + "Load")));
            string file = s.Upload("/Handlers/system/GongGao.aspx?Method=upload&srv=" + a.Srvid, "Filedata", "plan.txt", new byte[] { 65, 66 });
            // As with the logo, the returned path starts with ".." and is fetched from the site
            // root after Substring(2).
            Assert.StartsWith("../HNTCWLUploadFile/FileUpload/CompanyNews/Files/", file);
            Assert.Equal(new byte[] { 65, 66 }, s.GetBytes(file.Substring(2)));
            s.Upload("/Handlers/system/GongGao.aspx?Method=upload&srv=" + a.Srvid, "Filedata", "plan2.txt", new byte[] { 67 }); // right after: a name of its own
            // The first file must still hold its own bytes after the second upload.
            Assert.Equal(new byte[] { 65, 66 }, s.GetBytes(file.Substring(2)));
        }

        [Fact] // J17
        public void OperationsAreLoggedAndListedByDate()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            // %2520 decodes to %20 in the query string and to a space in the handler, so the log
            // reads "Exported list"; the reply is spelled "sucess".
            Assert.Equal("sucess", s.Get("/Handlers/system/SetInfo.aspx?Method=Insertlog&srvid=" + a.Srvid + "&user=" + a.UserId + "&txt=Exported%2520list"));
            string log = "/Handlers/system/Loglog.aspx?Method=All&page=1&rows=10&srvid=" + a.Srvid;
            string all = s.Get(log);
            Assert.Equal("1", Total(all));
            Assert.Contains("\"doSomething\":\"Exported list\"", all);
            string today = DateTime.Now.ToString("yyyy-MM-dd"), tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            // A start and end of today include today's entry; a start of tomorrow with an empty
            // end matches none.
            Assert.Equal("1", Total(s.Get(log + "&where=1&start=" + today + "&end=" + today)));
            Assert.Equal("0", Total(s.Get(log + "&where=1&start=" + tomorrow + "&end=")));
        }

        [Fact] // J18
        public void PaidModulesAreRequested()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string fa = "/Handlers/system/FunctionApplication.aspx?page=1&rows=50&srvid=" + a.Srvid + "&Method=";
            string offered = s.Get(fa + "AllGn");
            // The company must be offered at least one module; Id takes the first one's ID.
            Assert.NotEqual("0", Total(offered));
            string module = Id(offered);
            Assert.Equal("success", s.Get(fa + "Add&userID=" + a.UserId + "&gn=" + module));
            string mine = s.Get(fa + "All");
            // After Add, All lists exactly the one requested module.
            Assert.Equal("1", Total(mine));
            Assert.Contains("\"ModularID\":\"" + module + "\"", mine);
        }

        [Fact] // J19
        public void RenewalViewsListPayingStaffAndRenewals()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string user = "/Handlers/system/user.aspx?page=1&rows=10&srvid=" + a.Srvid + "&Method=";
            // User_Money lists the user that the fixture marked paid.
            Assert.Contains("\"userName\":\"" + a.UserId + "\"", s.Get(user + "User_Money"));
            // A renewal row is inserted directly with type 1 and state 0; GetAddUser_Money_Log
            // lists it and reports the amount as Allmoney.
            site.Execute("insert into RENDATIX_All_business(type,money,state,doSomething,userID,ServiceID) values (1,120.5,0,'用户续费',@u,@s)",
                new SqlParameter("@u", a.UserId), new SqlParameter("@s", a.ServiceId));
            string log = s.Get(user + "GetAddUser_Money_Log");
            Assert.Equal("1", Total(log));
            Assert.Contains("\"Allmoney\":120.5", log);
        }

        [Fact] // J20
        public void StaffPositionsAndDispatchSms()
        {
            Account a = site.NewPaidAccount();
            var s = a.Session;
            string me = site.Scalar("select ID from RENDATIX_User where userName=@u", new SqlParameter("@u", a.UserId));
            // Positions are keyed by the user's table ID, read above.
            site.Execute("insert into RENDATIX_Position(UserID,Position,ServiceID) values (@u,'113.3,23.2',@s)", new SqlParameter("@u", me), new SqlParameter("@s", a.ServiceId));
            string dd = "/Handlers/system/DiaoDu.aspx?userid=" + a.UserId + "&srvid=" + a.Srvid + "&Method=";
            Assert.Contains("\"Position\":\"113.3,23.2\"", s.Get(dd + "Load"));
            // Send writes its message under App_Data/sms, where Newest finds the latest file
            // containing the text.
            Assert.Equal("success", s.Post(dd + "Send", "lbTel", "13900000002", "content", "Go to site B"));
            string sent = File.ReadAllText(site.Newest("sms", "Go to site B"));
            // The message file lists the number on a line "mobiles: ..." that ends in a newline.
            Assert.Contains("mobiles: 13900000002\n", sent);
        }
    }
}
