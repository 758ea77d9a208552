/*
 * Runs the sales jobs against the shared running site: each test registers its own paid account,
 * drives the opportunity, application and development-plan handlers over HTTP and checks their
 * literal replies. It reads the database directly only for IDs and numbers that the replies don't
 * carry. The site and database are shared by the whole "site" collection, so list totals such as 1
 * or 0 hold only because every opportunity belongs to a fresh company. AddChance is the common
 * first step, and later calls refer to the opportunity by the ID it returns or by its number
 * JiHuiBianHao.
 */
using System.Data.SqlClient;
using Xunit;
using static CRMSYS.Tests.SiteFixture;

namespace CRMSYS.Tests
{
    /// <summary>Jobs J31-J33: sales opportunities, applications for them, development plans.</summary>
    [Collection("site")]
    public class SalesTests
    {
        /// <summary>
        /// Handler paths under the fixture's base URL; each call appends ?Method=... and its
        /// arguments.
        /// </summary>
        private const string SC = "/Handlers/sellChance/sellChance.aspx";
        private const string CA = "/Handlers/SalesManagement/sellChance/ChanceApply.aspx";
        private const string DP = "/Handlers/Development_plan/Development_plan/DevelopmentPlan.aspx";
        private readonly SiteFixture site;

        public SalesTests(SiteFixture site)
        {
            this.site = site;
        }

        // SC.Add, then the new opportunity's ID
        private string AddChance(Account a, string name)
        {
            // The Add handler's success reply is spelled "sucess"; srvid and userid carry the
            // cookie form and the login name, while the SQL below filters on the plain ServiceId.
            Assert.Equal("sucess", a.Session.Post(SC + "?Method=Add", "khmc", name, "lxr", "Li", "lxdh", "13900000000", "cgl", "50",
                "jhms", "first talk", "srvid", a.Srvid, "userid", a.UserId, "bz", "", "yqje", "1000", "zpr", ""));
            // Scalar returns the first row, so the name must be unique within the company for this
            // to be the new row.
            return site.Scalar("select ID from RENDATIX_XiaoShouJiHui where KeHuMingCheng=@n and ServiceID=@s",
                new SqlParameter("@n", name), new SqlParameter("@s", a.ServiceId));
        }

        [Fact]
        public void J31_OpportunitiesAreListedAssignedAndClosedPerCompany()
        {
            var a = site.NewPaidAccount();
            string id = AddChance(a, "Chance J31");
            string list = a.Session.Get(SC + "?Method=loaddata&page=1&rows=10&srvid=" + a.Srvid);
            Total(1, list);
            Assert.Contains("Chance J31", list);
            Assert.Equal("1", a.Session.Get(SC + "?Method=count&srvid=" + a.Srvid));
            var other = site.NewPaidAccount();
            // A second company's list stays empty, because loaddata is scoped by srvid.
            Total(0, other.Session.Get(SC + "?Method=loaddata&page=1&rows=10&srvid=" + other.Srvid));
            // The status filter zt is appended per call; khmc=J31 finds "Chance J31", so khmc
            // matches part of the name.
            string search = SC + "?Method=loaddata&where=1&page=1&rows=10&srvid=" + a.Srvid + "&khmc=J31&zpr=&zt=";
            Total(1, a.Session.Get(search + "%E6%9C%AA%E6%8C%87%E6%B4%BE"));       // 未指派
            // zp assigns the opportunity to a user by login name, moving it from the unassigned
            // filter to the assigned one.
            Assert.Equal("success", a.Session.Get(SC + "?Method=zp&userID=" + a.UserId + "&ID=" + id));
            Total(0, a.Session.Get(search + "%E6%9C%AA%E6%8C%87%E6%B4%BE"));
            Assert.Contains("\"username\":\"" + a.UserId + "\"", a.Session.Get(search + "%E5%B7%B2%E6%8C%87%E6%B4%BE")); // 已指派
            Assert.Equal("success", a.Session.Post(SC + "?Method=edit", "khmc", "Chance J31b", "lxr", "Wang", "lxdh", "1", "cgl", "80",
                "jhms", "", "bz", "", "yqje", "2500", "zpr", a.UserId, "id", id));
            // check=id narrows the list to the edited row; the amount comes back as a JSON number,
            // 2500.
            Assert.Contains("\"Expectedamount\":2500", a.Session.Get(SC + "?Method=loaddata&page=1&rows=10&srvid=" + a.Srvid + "&check=" + id));
            Assert.Equal("success", a.Session.Get(SC + "?Method=close&ID=" + id));
            Total(1, a.Session.Get(search + "%E6%9C%AA%E6%8C%87%E6%B4%BE"));       // a discarded chance is free again
            Assert.Contains("已指派", a.Session.Get(SC + "?Method=jhzt"));
            Assert.Equal("success", a.Session.Get(SC + "?Method=del&ID=" + id));
            // A second delete of the same ID answers "error", so del reports a row that no longer
            // exists.
            Assert.Equal("error", a.Session.Get(SC + "?Method=del&ID=" + id));
        }

        /// <summary>
        /// An application (sqjh) stores a reason and the applicant; granting it with zpList removes
        /// the opportunity from ChanceApply's pending list, with or without the name filter.
        /// </summary>
        [Fact]
        public void J32_ApplicationsForAnOpportunity()
        {
            var a = site.NewPaidAccount();
            string id = AddChance(a, "Chance J32");
            // A new opportunity is already listed by ChanceApply before anyone applies.
            Assert.Contains("Chance J32", a.Session.Get(CA + "?Method=loadapply&page=1&rows=10&srvid=" + a.Srvid));
            // sqjh replies "True" rather than "success".
            Assert.Equal("True", a.Session.Post(SC + "?Method=sqjh&ID=" + id, "sqjh", "I know the buyer", "Huser", a.UserId));
            string applicants = a.Session.Get(CA + "?Method=applyuser&page=1&rows=10&saleid=" + id);
            Total(1, applicants);
            Assert.Contains("I know the buyer", applicants);
            Assert.Contains("\"Applicant\":\"" + a.UserId + "\"", a.Session.Get(SC + "?Method=loadapplySQ&page=1&rows=10&ID=" + id));
            Assert.Contains("Chance J32", a.Session.Get(SC + "?Method=loadapply&page=1&rows=10&srvid=" + a.Srvid));
            Assert.Equal("success", a.Session.Get(SC + "?Method=zpList&userID=" + a.UserId + "&ID=" + id));
            Total(0, a.Session.Get(CA + "?Method=loadapply&page=1&rows=10&srvid=" + a.Srvid));
            Total(0, a.Session.Get(CA + "?Method=loadapply&page=1&rows=10&srvid=" + a.Srvid + "&stype=1&name=J32"));
        }

        /// <summary>
        /// Plans are tied to the opportunity's number JiHuiBianHao, not its ID, so the number is
        /// read first.
        /// </summary>
        [Fact]
        public void J33_PlansForMyOpportunityAndTurningItIntoACustomer()
        {
            var a = site.NewPaidAccount();
            string id = AddChance(a, "Chance J33");
            string no = site.Scalar("select JiHuiBianHao from RENDATIX_XiaoShouJiHui where ID=@id", new SqlParameter("@id", id));
            // SelectJiHui lists only opportunities assigned to the given user: none before zp,
            // this one after.
            Total(0, a.Session.Get(DP + "?Method=SelectJiHui&page=1&rows=10&srvid=" + a.Srvid + "&Userid=" + a.UserId));
            Assert.Equal("success", a.Session.Get(SC + "?Method=zp&userID=" + a.UserId + "&ID=" + id));
            Assert.Contains("Chance J33", a.Session.Get(DP + "?Method=SelectJiHui&page=1&rows=10&srvid=" + a.Srvid + "&Userid=" + a.UserId));
            Assert.Equal("sucess", a.Session.Post(DP + "?Method=Add&JiHuiBianHao=" + no, "JHNeiRong", "Visit", "JHRiQi", "2026-03-05",
                "Hsrvid", a.Srvid, "Huserid", a.UserId));
            string plans = a.Session.Get(DP + "?Method=SelectPage&Page=1&rows=10&ID=" + no);
            Total(1, plans);
            Assert.Contains("\"JiHuaShiJian\":\"2026-03-05\"", plans);
            string plan = site.Scalar("select ID from RENDATIX_ZDKaiFaJiHua where JiHuiBianHao=@n", new SqlParameter("@n", no));
            // Update takes its own Update-prefixed field names and the plan's table ID.
            Assert.Equal("sucess", a.Session.Post(DP + "?Method=Update", "UpdateJHNeiRong", "Visit again", "UpdateJHRiQi", "2026-03-09",
                "UpdateJiHuaZhuangTai", "进行中", "UpdateJHID", plan));
            Assert.Equal("sucess", a.Session.Get(DP + "?Method=UpdateJHZhuangTai&ZT=%E5%AE%8C%E6%88%90&ID=" + plan)); // 完成
            Assert.Contains("\"JiHuaZhuangTai\":\"完成\"", a.Session.Get(DP + "?Method=SelectPage&Page=1&rows=10&ID=" + no));
            string other = AddChance(a, "Chance J33b");
            a.Session.Get(DP + "?Method=AddKH&name=Chance%20J33&lxr=Li&lxdh=1&srvid=" + a.Srvid + "&user=" + a.UserId + "&id=" + id);
            a.Session.Get(DP + "?Method=AddKH&name=Chance%20J33b&lxr=Li&lxdh=1&srvid=" + a.Srvid + "&user=" + a.UserId + "&id=" + other); // right after: a number of its own
            // count(*) minus count(distinct KeHuBianHao) is 0 only when no customer number
            // repeats, e.g. two customers with two numbers give 2 - 2 = 0, so two conversions in a
            // row must not share a number; a NULL number also makes it non-zero, since
            // count(distinct) skips NULLs.
            Assert.Equal("0", site.Scalar("select count(*) - count(distinct KeHuBianHao) from RENDATIX_KeHuXinXi where ServiceID=@s", new SqlParameter("@s", a.ServiceId)));
            // Converting creates exactly one customer row under the opportunity's name.
            Assert.Equal(1, site.Query("select ID from RENDATIX_KeHuXinXi where KeHuMingCheng='Chance J33' and ServiceID=@s",
                new SqlParameter("@s", a.ServiceId)).Rows.Count);
            Assert.Equal("sucess", a.Session.Get(DP + "?Method=Del&ID=" + plan));
            // After Del the plan list for this number is empty again.
            Total(0, a.Session.Get(DP + "?Method=SelectPage&Page=1&rows=10&ID=" + no));
        }
    }
}
