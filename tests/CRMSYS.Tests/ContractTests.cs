/*
 * Works the contract and order pages on a new paid account in each test, so list counts and report
 * sums see only that company's rows. Form fields are posted as name/value pairs. Several values
 * pack whole records into one string, with ︿ between fields and ︶ or commas between records.
 * AddOrder gives J37-J39 a fresh order, looked up by its number, and the confirmation, receipt and
 * report calls then act on that order. Replies are checked as literal words or JSON fragments.
 */
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static CRMSYS.Tests.SiteFixture;

namespace CRMSYS.Tests
{
    /// <summary>Jobs J34-J39: contracts, collection plans, orders, their confirmation and collections, the sales report.</summary>
    [Collection("site")]
    public class ContractTests
    {
        /// <summary>
        /// ContractManagement and ContractMg are separate handlers, yet J34 counts a contract added
        /// through each of them in one ContractManagement list.
        /// </summary>
        private const string CT = "/Handlers/Contract/ContractManagement/ContractManagement.aspx";
        private const string CMg = "/Handlers/Contract/ContractManagement/ContractMg.aspx";
        private const string CP = "/Handlers/Contract/CollectionPlan/CollectionPlan.aspx";
        private const string Order = "/Handlers/Order/Order.aspx";
        private readonly SiteFixture site;

        public ContractTests(SiteFixture site)
        {
            this.site = site;
        }

        // Order.Add: jl = receipts "due︿method︿invoice︿amount︿note" joined by ︶
        private static string AddOrder(Account a, string no, string total, string jl)
        {
            // The order always goes to client-1 with yszje as the total due and sszje at 0
            // received.
            Assert.Equal("sucess", a.Session.Post(Order + "?Method=Add", "ddbh", no, "khbh", "client-1", "lxrbh", "", "lxdh", "139", "htlb", "sale",
                "yszje", total, "sszje", "0", "fp", "", "fj", "", "bz", "", "xs", a.UserId, "qdrq", "2026-02-10", "srvid", a.Srvid, "userID", a.UserId,
                "cp", "", "jl", jl));
            // loadOrder with check set to the order number finds the new row, so each order number
            // used in one account must be unique.
            return Id(a.Session.Get(Order + "?Method=loadOrder&page=1&rows=10&srvid=" + a.Srvid + "&check=" + no));
        }

        [Fact]
        public void J34_ContractsAreAddedFoundAndDeleted()
        {
            var a = site.NewPaidAccount();
            Assert.Equal("sucess", AddCustomer(a, "Buyer J34"));
            // khxx searches the company's clients by the field named in select, here a part of the
            // client name.
            string client = Id(a.Session.Get(CT + "?Method=khxx&page=1&rows=10&srvid=" + a.Srvid + "&select=KeHuMingCheng&value=Buyer"));
            // Kept in one array because the same contract is posted twice more at the end.
            string[] contract = { "htmc", "Contract J34", "Hkhid", client, "Hxsry", a.UserId, "qdrq", "2026-02-01",
                "Hqdry", a.UserId, "zje", "5000", "lxr", "Li", "lxdh", "139", "lxyx", "", "lxdz", "", "bz", "", "Hsrvid", a.Srvid };
            Assert.Equal("success", a.Session.Post(CT + "?Method=Add", contract));
            // ContrPlan packs one plan as ︿-separated fields with a trailing separator; its
            // content "first" is read back through GetPlanByHt below.
            Assert.Equal("success", a.Session.Post(CMg + "?Method=Add", "ContractID", "HT-J34", "ContractName", "Frame J34", "ConCustom", client,
                "ContrDate", "2026-02-02", "ContrType", "新建", "ContrCheck", "0", "ContrSum", "8000", "ContrLink", "Li", "ContrTel", "", "ContrEmail", "",
                "ContrAddr", "", "ContrBz", "", "ContrSer", a.Srvid, "ContrPay", "", "ContrAttr", "", "ContrFp", "1", "ContrDD", "",
                "ContrPlan", "2026-03-01︿4000︿50︿0︿first︿"));
            string list = a.Session.Get(CT + "?Method=All&page=1&rows=10&srvid=" + a.Srvid);
            // Both the contract added through ContractManagement and the one added through
            // ContractMg are counted here.
            Total(2, list);
            Assert.Contains("\"salesManName\":", list);
            // With where=1, ContractMg's All filters by the posted fields; htkhname given HT-J34
            // must match only the framework contract.
            string frame = a.Session.Post(CMg + "?Method=All&where=1&page=1&rows=10&srvid=" + a.Srvid, "htkhname", "HT-J34", "htlinkman", "");
            Total(1, frame);
            Assert.Contains("\"neirong\":\"first\"", a.Session.Get(CMg + "?Method=GetPlanByHt&id=" + Id(frame)));
            Total(1, a.Session.Get(CT + "?Method=Select&Selecthtmc=J34&Selectkhmc=Buyer&Selectxsry=&Selectqdry=&Selectzt=&Selectlxr=&serviceid=" + a.Srvid));
            Assert.Contains(a.UserId, a.Session.Get(CT + "?Method=User&page=1&rows=10&srvid=" + a.Srvid));
            Assert.Contains("新建", a.Session.Get(CT + "?Method=htzt"));
            // Takes the IDs of both listed contracts; Deletelist takes them comma-separated and
            // removes both, including the one added through the other handler.
            var ids = Regex.Matches(list, "\"ID\":\"([^\"]+)\"");
            Assert.Equal("success", a.Session.Get(CMg + "?Method=Deletelist&IDS=" + ids[0].Groups[1].Value + "," + ids[1].Groups[1].Value));
            Total(0, a.Session.Get(CT + "?Method=All&page=1&rows=10&srvid=" + a.Srvid));
            Assert.Equal("success", a.Session.Post(CT + "?Method=Add", contract)); // two contracts one right after the other
            Assert.Equal("success", a.Session.Post(CT + "?Method=Add", contract));
            // count(*) minus count(distinct contractNO) is 0 only when the two quick adds got
            // different numbers; two rows sharing one number would give 2 - 1 = 1.
            Assert.Equal("0", site.Scalar("select count(*) - count(distinct contractNO) from RENDATIX_Contract where ServiceID=@s", new SqlParameter("@s", a.ServiceId)));
        }

        [Fact]
        public void J35_CollectionPlansOfAContract()
        {
            var a = site.NewPaidAccount();
            // The contract id is a plain string here, and the plans are added and listed by it.
            Assert.Equal("success", a.Session.Post(CP + "?Method=Add&srvid=" + a.Srvid, "HtId", "contract-35", "PDate", "2026-04-01", "PMoney", "1200", "PPercent", "30"));
            string plans = a.Session.Get(CP + "?Method=All&page=1&rows=10&ID=contract-35");
            Total(1, plans);
            string id = Id(plans);
            // Update takes the new date, amount and percent for the plan whose id is JHID.
            Assert.Equal("sucess", a.Session.Post(CP + "?Method=Update", "ujhrq", "2026-04-15", "uskje", "1500", "ubfb", "40", "JHID", id));
            Assert.Equal("sucess", a.Session.Get(CP + "?Method=UpdateZT&ID=" + id));
            plans = a.Session.Get(CP + "?Method=All&page=1&rows=10&ID=contract-35");
            // The list must show the updated date and 1500 in place of 1200, and the State set by
            // UpdateZT.
            Assert.Contains("\"dueDates\":\"2026-04-15\",\"receivedAmount\":1500", plans);
            Assert.Contains("\"State\":\"1\"", plans);
            // ContractMg's AddPlan adds a second plan to the same contract id, so GetPlanByHt
            // returns it along with the first.
            Assert.Equal("success", a.Session.Post(CMg + "?Method=AddPlan", "PAddHtID", "contract-35", "PDate", "2026-05-01", "PMoney", "300",
                "PPercent", "10", "PAddSerID", a.Srvid, "PState", "0", "PContent", "rest", "PBz", ""));
            string both = a.Session.Get(CMg + "?Method=GetPlanByHt&id=contract-35");
            Assert.Contains("\"neirong\":\"rest\"", both);
            Assert.Equal("sucess", a.Session.Get(CP + "?Method=Del&ID=" + id));
            // A second delete of the same plan answers failed.
            Assert.Equal("failed", a.Session.Get(CP + "?Method=Del&ID=" + id));
            // One plan remains, the one added through ContractMg.
            Total(1, a.Session.Get(CP + "?Method=All&page=1&rows=10&ID=contract-35"));
        }

        [Fact]
        public void J36_OrdersWithProductsReceiptsAndAttachment()
        {
            var a = site.NewPaidAccount();
            // price lists and products: no page writes them, so the company's own rows are set up here
            site.Execute("insert into RENDATIX_PriceReference (ID,priceName,state,ServiceID) values (@p,'List J36',1,@s);" +
                "insert into RENDATIX_Product (ID,productName,price,state,ServiceID) values (@d,'Widget',100,'0',@s);" +
                "insert into RENDATIX_PriceReference_ProductList (parentID,ProductID,price) values (@p,@d,90)",
                new SqlParameter("@p", "pr-" + a.ServiceId), new SqlParameter("@d", "pd-" + a.ServiceId), new SqlParameter("@s", a.ServiceId));
            Assert.Contains("List J36", a.Session.Get(Order + "?Method=pricereference&srvid=" + a.Srvid));
            // 90 is the list's price for the product, not its own 100.
            Assert.Contains("\"priceReference\":90", a.Session.Get(Order + "?Method=product&priceID=pr-" + a.ServiceId));
            Total(1, a.Session.Get(Order + "?Method=loadproduct&page=1&rows=10&srvid=" + a.Srvid));
            Assert.Contains("现金", a.Session.Get(Order + "?Method=fkfs"));
            Assert.Contains("月结", a.Session.Get(Order + "?Method=fktj"));
            Assert.Contains("发票", a.Session.Get(Order + "?Method=fplx"));
            // cp packs a product line as id, 90, 10, 900, an empty field and the name, where 900 =
            // 90 × 10 equals yszje; jl holds one receipt of the full 900.
            Assert.Equal("sucess", a.Session.Post(Order + "?Method=Add", "ddbh", "DD-J36", "khbh", "client-1", "lxrbh", "", "lxdh", "139", "htlb", "sale",
                "yszje", "900", "sszje", "0", "fp", "", "fj", "", "bz", "", "xs", a.UserId, "qdrq", System.DateTime.Now.ToString("yyyy-MM-dd"), "srvid", a.Srvid, "userID", a.UserId,
                "cp", "pd-" + a.ServiceId + ",90,10,900,,Widget", "jl", "2026-03-01︿cash︿否︿900︿all"));
            string orders = a.Session.Get(Order + "?Method=loadOrder&page=1&rows=10&srvid=" + a.Srvid);
            Total(1, orders);
            // A new order's state reads 待审 until it is confirmed.
            Assert.Contains("\"state\":\"待审\"", orders);
            string id = Id(orders);
            Assert.Contains("\"productName\":\"Widget\"", a.Session.Get(Order + "?Method=loadCP&page=1&rows=10&order=" + id));
            Total(1, a.Session.Get(Order + "?Method=loadJL&page=1&rows=10&order=" + id));
            // count answers how many orders this user has, one here.
            Assert.Equal("1", a.Session.Get(Order + "?Method=count&userid=" + a.UserId + "&srvid=" + a.Srvid));
            byte[] file = Encoding.UTF8.GetBytes("signed copy");
            // The file goes up as form field Filedata, and the reply is a path relative to the
            // handler folder.
            string path = a.Session.Upload(Order + "?Method=upload&srv=" + a.Srvid + "&kh=client-1", "Filedata", "scan.txt", file);
            Assert.StartsWith("../BELRETECUploadFile/FileUpload/ContractInformation/Images/", path);
            // Dropping the leading ".." leaves a site-relative path, and the bytes read back must
            // equal those sent.
            Assert.Equal(file, a.Session.GetBytes(path.Substring(2)));
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=Del&ID=" + id));
            Total(0, a.Session.Get(Order + "?Method=loadOrder&page=1&rows=10&srvid=" + a.Srvid));
            // Deleting the order also removed its receipt, since loadJL now lists none for it.
            Total(0, a.Session.Get(Order + "?Method=loadJL&page=1&rows=10&order=" + id));
        }

        [Fact]
        public void J37_OrdersAreConfirmedOrRejected()
        {
            var a = site.NewPaidAccount();
            // One order carries a receipt of 400 marked 是; the other has no receipt.
            string ok = AddOrder(a, "DD-J37a", "1000", "2026-03-01︿cash︿是︿400︿first");
            string no = AddOrder(a, "DD-J37b", "500", "");
            Total(2, a.Session.Get(Order + "?Method=loadOrderS&page=1&rows=10&srvid=" + a.Srvid));
            string receipt = Id(a.Session.Get(Order + "?Method=loadJL&page=1&rows=10&order=" + ok));
            // jl for UpdateQR is the receipt id, the user, the amount and the URL-encoded invoice
            // flag 是; the order then shows 400 received and Invoice 有.
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=UpdateQR&ID=" + ok + "&user=" + a.UserId + "&jl=" + receipt + "," + a.UserId + ",400,%E6%98%AF"));
            // UpdateS_N rejects the second order with the note in bz.
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=UpdateS_N&ID=" + no + "&bz=incomplete"));
            // The confirmed and the rejected order both leave the loadOrderS list.
            Total(0, a.Session.Get(Order + "?Method=loadOrderS&page=1&rows=10&srvid=" + a.Srvid));
            string orders = a.Session.Get(Order + "?Method=loadOrder&page=1&rows=10&srvid=" + a.Srvid);
            Assert.Contains("\"state\":\"已生效\"", orders);
            Assert.Contains("\"actualMoney\":400", orders);
            Assert.Contains("\"Invoice\":\"有\"", orders);
            Assert.Contains("\"state\":\"未生效\"", orders);
        }

        [Fact]
        public void J38_ReceiptsAreRecordedAndApproved()
        {
            var a = site.NewPaidAccount();
            string id = AddOrder(a, "DD-J38", "1000", "");
            // The order is confirmed with no receipt, so the two AddJL receipts below are recorded
            // after confirmation.
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=UpdateQR&ID=" + id + "&user=" + a.UserId + "&jl="));
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=AddJL&sj=2026-03-01&fs=cash&fp=%E5%90%A6&je=1000&bz=all&id=" + id + "&userID=" + a.UserId + "&srvID=" + a.Srvid));
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=AddJL&sj=2026-03-02&fs=cash&fp=%E5%90%A6&je=5&bz=typo&id=" + id + "&userID=" + a.UserId + "&srvID=" + a.Srvid));
            string waiting = a.Session.Get(Order + "?Method=loadOrderJ&page=1&rows=10&srvid=" + a.Srvid);
            // Both receipts wait in loadOrderJ until each one is rejected or approved.
            Total(2, waiting);
            // The two receipts are told apart by amount; the pattern needs ID, parentID and
            // receivedAmount to come next to each other in that order.
            string all = Regex.Match(waiting, "\"ID\":\"([^\"]+)\",\"parentID\":\"[^\"]+\",\"receivedAmount\":1000").Groups[1].Value;
            string typo = Regex.Match(waiting, "\"ID\":\"([^\"]+)\",\"parentID\":\"[^\"]+\",\"receivedAmount\":5").Groups[1].Value;
            // UpdateJN rejects the receipt of 5.
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=UpdateJN&ID=" + typo + "&User=" + a.UserId));
            // UpdateJ approves the 1000 receipt for the order, which covers the 1000 due; the
            // order's state then reads 完成.
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=UpdateJ&ID=" + all + "&money=1000&bh=" + id + "&user=" + a.UserId + "&fp=%E5%90%A6"));
            Total(0, a.Session.Get(Order + "?Method=loadOrderJ&page=1&rows=10&srvid=" + a.Srvid));
            Assert.Contains("\"state\":\"完成\"", a.Session.Get(Order + "?Method=loadOrder&page=1&rows=10&srvid=" + a.Srvid));
            // UpdateHT rewrites the order's header fields for the order id.
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=UpdateHT&bh=DD-J38&sj=2026-03-05&lb=x&fp=x&fs=x&bz=x&user=" + a.UserId + "&id=" + id));
        }

        [Fact]
        public void J39_ContractSalesReport()
        {
            var a = site.NewPaidAccount();
            // An order of 800 with one receipt of 300.
            string id = AddOrder(a, "DD-J39", "800", "2026-03-01︿cash︿否︿300︿part");
            string receipt = Id(a.Session.Get(Order + "?Method=loadJL&page=1&rows=10&order=" + id));
            // Confirming with that receipt records 300 as received.
            Assert.Equal("sucess", a.Session.Get(Order + "?Method=UpdateQR&ID=" + id + "&user=" + a.UserId + "&jl=" + receipt + "," + a.UserId + ",300,%E5%90%A6"));
            // type picks the grouping; start and end take in the signing date that AddOrder sets.
            string report = "/Handlers/Reports/Contract.aspx?method=StaticAll&srvid=" + a.Srvid + "&start=2026-01-01&end=2026-12-31&type=";
            // One monthly row for the signing month: 800 due, 300 received and 500 = 800 - 300
            // still to collect.
            Assert.Equal("{\"rows\":[{\"AllMoney\":800.00,\"RecMoney\":300.00,\"UncMoney\":500.00,\"Time\":\"2026-02\"}]}", a.Session.Get(report + "month"));
            Assert.Contains("\"Time\":\"2026\"", a.Session.Get(report + "year"));
            // Quarter labels join the year, 年 and the quarter number, and this order falls in the
            // first quarter.
            Assert.Contains("\"UncMoney\":500.00,\"Time\":\"2026年1\"", a.Session.Get(report + "Quarter"));
        }
    }
}
