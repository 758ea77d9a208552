/*
 * Answers the contract pages' requests for the contract grid, contract add, update and delete, a
 * multi-field contract search, and the user, customer and status-dictionary pickers used in
 * contract forms. Method picks the branch. Each branch builds a SQL WHERE fragment or reads form
 * fields, calls one BLL class (RENDATIX_B_Contract, RENDATIX_B_UserLog,
 * RENDATIX_B_SalesOpportunities or RENDATIX_B_Management), writes the result and ends the
 * response. The static Edition value decides whether listings get a ServiceID filter taken from
 * the decrypted srvid. SqlValue and SqlColumn prepare each request value before it is spliced into
 * SQL text.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BLL;
using BLL.common;
using BLL.KaiFaJiHua;
using Model;
using Common;

namespace CRMSYS.Handlers.Contract.ContractManagement
{
    public class ContractManagement : System.Web.UI.Page
    {
        protected HtmlForm form1;

        /// <summary>
        /// Read from the Edition app setting and decrypted once, when the class is first used, then
        /// shared by all requests. When it equals "0", the All, Select, User and khxx listings add
        /// a ServiceID condition. Any other value leaves that condition out.
        /// </summary>
        static string Edition = DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        protected void Page_Load(object sender, EventArgs e)
        {
            int pagenum;
            int rownum;
            string column;
            string value;
            string condition;

            RENDATIX_B_Contract BLL;

            string customerName;

            // A missing Method parameter makes ToString throw before the switch runs.
            string method = Request.Params["Method"].ToString();
            switch (method)
            {
                case "All"://表格初始读取
                    // Page 0 is mapped to page 1. The start row is (page-1)*rows+1 and the end row
                    // is page*rows, so page 2 with 20 rows covers rows 21 to 40.
                    if (Request["page"].ToString() == "0")
                    {
                        pagenum = 1;
                    }
                    else
                    {
                        pagenum = Convert.ToInt32(Request["page"].ToString());
                    }
                    rownum = Convert.ToInt32(Request["rows"].ToString());
                    BLL = new RENDATIX_B_Contract();
                    Response.Clear();
                    if (Request["where"] == null)
                    {
                        // srvid is decrypted even when Edition is not "0", although the result is
                        // only used in the "0" case.
                        string serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                        // An empty condition leaves SelectAll to list contracts with no filter.
                        condition = "";
                        if (Edition == "0") {
                            condition = " T.ServiceID = '" + SqlValue(serviceID) + "' ";
                        }
                        Response.Write(BLL.SelectAll(condition, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    else
                    {
                        // A where parameter switches to a single-column substring search. Its
                        // value is URL-decoded once more and wrapped in % wildcards.
                        column = Request["name"].ToString();
                        value = Request["value"].ToString();
                        value = Server.UrlDecode(value);
                        condition = " " + SqlColumn(column) + " like '%" + SqlValue(value) + "%' ";
                        Response.Write(BLL.SelectAll(condition, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    Response.End();
                    break;
                case "Add"://添加
                    RENDATIX_M_Contract contractModel = new RENDATIX_M_Contract();
                    // The contract number is produced by PublicMethod.NewNumber, not taken from
                    // the form.
                    contractModel.contractNO = Common.PublicMethod.NewNumber();//系统自动产生
                    contractModel.contractName = Request.Form["htmc"].ToString();
                    // The H-prefixed fields carry the IDs chosen in pickers, so customerName,
                    // salesMan and signingStaff store IDs here.
                    contractModel.customerName = Request.Form["Hkhid"].ToString();
                    contractModel.salesMan = Request.Form["Hxsry"].ToString();
                    contractModel.signingDate = Convert.ToDateTime(Request.Form["qdrq"].ToString());
                    contractModel.signingStaff = Request.Form["Hqdry"].ToString();
                    // New contracts always start in the "新建" state, whatever the form posts.
                    contractModel.State = "新建";
                    // Convert.ToDateTime above and Convert.ToDecimal here throw on text they
                    // cannot parse, and that exception leaves the page before any status is
                    // written.
                    contractModel.AmountMoney = Convert.ToDecimal(Request.Form["zje"].ToString());
                    contractModel.Contacts = Request.Form["lxr"].ToString();
                    contractModel.ContactTelephone = Request.Form["lxdh"].ToString();
                    contractModel.ContactEmail = Request.Form["lxyx"].ToString();
                    contractModel.ContactAddress = Request.Form["lxdz"].ToString();
                    contractModel.Remarks = Request.Form["bz"].ToString();
                    // Unlike the grid branch, the service ID is read from the posted Hsrvid field,
                    // then decrypted.
                    contractModel.ServiceID = DESEncrypt.Decrypt(Request.Form["Hsrvid"].ToString());
                    bool addOK = false;
                    RENDATIX_B_Contract BLL_Contract = new RENDATIX_B_Contract();
                    addOK = BLL_Contract.Add(contractModel);
                    Response.Clear();
                    if (addOK)
                    {
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("fail");
                    }
                    Response.End();
                    break;
                case "Update"://修改
                    string uhtmc = Request.Form["uhtmc"].ToString();
                    string ukhid = Request.Form["uHkhid"].ToString();
                    string uxsry = Request.Form["uHxsry"].ToString();
                    string uqdrq = Request.Form["uqdrq"].ToString();
                    string uqdry = Request.Form["uHqdry"].ToString();
                    string uzt = Request.Form["uHzt"].ToString();
                    string uzje = Request.Form["uzje"].ToString();
                    string ulxr = Request.Form["ulxr"].ToString();
                    string ulxdh = Request.Form["ulxdh"].ToString();
                    string ulxyx = Request.Form["ulxyx"].ToString();
                    string ulxdz = Request.Form["ulxdz"].ToString();
                    string ubz = Request.Form["ubz"].ToString();
                    string uhtid = Request.Form["ID"].ToString();

                    BLL = new RENDATIX_B_Contract();
                    // SelectUpdate takes its thirteen strings in this fixed order, ending with the
                    // contract ID. Success is a returned "True".
                    string UpdateOK = BLL.SelectUpdate(uhtmc, ukhid, uxsry, uqdrq, uqdry, uzt, uzje, ulxr, ulxdh, ulxyx, ulxdz, ubz, uhtid);


                    if (UpdateOK == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "Del":
                    string id = Request["ID"].ToString();

                    BLL = new RENDATIX_B_Contract();
                    // Delete's result is compared as text to "True", and anything else is reported
                    // as failed.
                    string DelOK = BLL.Delete(id).ToString();

                    if (DelOK == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                // Runs a combined search over customer name, salesman, signer, contract name,
                // state and contact, each a substring match. An empty filter becomes '%%', which
                // matches any non-null value.
                case "Select":
                    string Selecthtmc = Request["Selecthtmc"].ToString();
                    string Selectkhmc = Request["Selectkhmc"].ToString();
                    string Selectxsry = Request["Selectxsry"].ToString();
                    string Selectqdry = Request["Selectqdry"].ToString();
                    string Selectzt = Request["Selectzt"].ToString();
                    string Selectlxr = Request["Selectlxr"].ToString();
                    // serviceid is URL-decoded with the other fields and only decrypted inside the
                    // Edition "0" condition below.
                    string serviceid = Request["serviceid"].ToString();

                    Selecthtmc = Server.UrlDecode(Selecthtmc);
                    Selectkhmc = Server.UrlDecode(Selectkhmc);
                    Selectxsry = Server.UrlDecode(Selectxsry);
                    Selectqdry = Server.UrlDecode(Selectqdry);
                    Selectzt = Server.UrlDecode(Selectzt);
                    Selectlxr = Server.UrlDecode(Selectlxr);
                    serviceid = Server.UrlDecode(serviceid);

                    BLL = new RENDATIX_B_Contract();
                    condition = "";
                    if (Edition == "0") {
                        // The aliases T, k, u and u1 must match the joins in
                        // RENDATIX_B_Contract.SelectAll. u and u1 are both searched on userXM,
                        // once for the salesman and once for the signer.
                        condition = " T.ServiceID = '" + SqlValue(DESEncrypt.Decrypt(serviceid)) + "' and k.KeHuMingCheng like '%" + SqlValue(Selectkhmc)
                            + "%' and u.userXM like '%" + SqlValue(Selectxsry) + "%' and u1.userXM like '%" + SqlValue(Selectqdry)
                            + "%' and T.contractName like '%" + SqlValue(Selecthtmc) + "%' and T.State like '%" + SqlValue(Selectzt)
                            + "%' and T.Contacts like '%" + SqlValue(Selectlxr) + "%' ";
                    } else {
                        condition = " k.KeHuMingCheng like '%" + SqlValue(Selectkhmc)
                            + "%' and u.userXM like '%" + SqlValue(Selectxsry) + "%' and u1.userXM like '%" + SqlValue(Selectqdry)
                            + "%' and T.contractName like '%" + SqlValue(Selecthtmc) + "%' and T.State like '%" + SqlValue(Selectzt)
                            + "%' and T.Contacts like '%" + SqlValue(Selectlxr) + "%' ";
                    }
                    // The search always returns rows 1 to 10, whatever paging the client uses.
                    Response.Write(BLL.SelectAll(condition, "", 1, 10));
                    Response.End();
                    break;
                // Feeds the user picker from RENDATIX_B_UserLog with the same paging arithmetic as
                // the grid.
                case "User":
                    if (Request["page"].ToString() == "0")
                    {
                        pagenum = 1;
                    }
                    else
                    {
                        pagenum = Convert.ToInt32(Request["page"].ToString());
                    }
                    rownum = Convert.ToInt32(Request["rows"].ToString());
                    RENDATIX_B_UserLog BLL_UserLog = new RENDATIX_B_UserLog();
                    Response.Clear();
                    string serviceID1 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string conditionUser = "";
                    if (Edition == "0") {
                        conditionUser = " T.serviceID = '" + SqlValue(serviceID1) + "' ";
                    }
                    // Without select, users are listed under the service condition alone. With
                    // select, a substring search on that column is added.
                    if (Request["select"] == null)
                    {
                        Response.Write(BLL_UserLog.GetListByPage2Json(conditionUser, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    else
                    {
                        column = Request["select"].ToString();
                        // Unlike the All branch, this value is not URL-decoded again.
                        value = Request["value"].ToString();
                        if (Edition == "0") {
                            // Under Edition "0" the column search is ANDed after the service
                            // filter, so results never leave the caller's service.
                            conditionUser = " T.serviceID = '" + SqlValue(serviceID1) + "' and " + SqlColumn(column) + " like '%" + SqlValue(value) + "%' ";
                        } else {
                            conditionUser = " " + SqlColumn(column) + " like '%" + SqlValue(value) + "%' ";
                        }
                        Response.Write(BLL_UserLog.GetListByPage2Json(conditionUser, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    Response.End();
                    break;

                // Feeds the customer picker through RENDATIX_B_SalesOpportunities, with the same
                // page and row window and the same Edition-dependent service filter.
                case "khxx":
                    if (Request["page"].ToString() == "0")
                    {
                        pagenum = 1;
                    }
                    else
                    {
                        pagenum = Convert.ToInt32(Request["page"].ToString());
                    }

                    rownum = Convert.ToInt32(Request["rows"].ToString());
                    string serviceIDkhxx = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    RENDATIX_B_SalesOpportunities BLL_Clientkhxx = new RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    if (Request["select"] == null)
                    {
                        string conditionkhxx = "";
                        if (Edition == "0") {
                            conditionkhxx = " T.ServiceID='" + SqlValue(serviceIDkhxx) + "'";
                        }
                        Response.Write(BLL_Clientkhxx.getClientInfListByPage2json(conditionkhxx, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    else
                    {
                        string conditionkhxx = "";
                        if (Edition == "0") {
                            // The column named in select is filtered by SqlColumn and the value is
                            // escaped by SqlValue before both are joined to the service condition.
                            conditionkhxx = " T.ServiceID='" + SqlValue(serviceIDkhxx) + "' and " + SqlColumn(Request["select"].ToString()) + "  like '%" + SqlValue(Request["value"].ToString()) + "%'";
                        } else {
                            conditionkhxx = " " + SqlColumn(Request["select"].ToString()) + "  like '%" + SqlValue(Request["value"].ToString()) + "%'";
                        }
                        Response.Write(BLL_Clientkhxx.getClientInfListByPage2json(conditionkhxx, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    Response.End();
                    break;
                // Returns the contract-state dictionary built by getDictionary from a JSON file.
                case "htzt":
                    Response.Clear();
                    RENDATIX_B_Management BLL_Management = new RENDATIX_B_Management();
                    // MapPath with a leading slash resolves against the application root, so the
                    // file must sit in its Json folder.
                    Response.Write(BLL_Management.getDictionary(Server.MapPath("/Json/htzt.json")));
                    Response.End();
                    break;
                // Lists the contracts of one customer for a picker, matching customerName exactly.
                // No Edition check is applied here.
                case "GetHT_K":
                    if (Request["page"].ToString() == "0")
                    {
                        pagenum = 1;
                    }
                    else
                    {
                        pagenum = Convert.ToInt32(Request["page"].ToString());
                    }
                    rownum = Convert.ToInt32(Request["rows"].ToString());
                    BLL = new RENDATIX_B_Contract();
                    Response.Clear();
                    customerName = Request["kh"].ToString();
                    string condition1 = " T.customerName = '" + SqlValue(customerName) + "' ";
                    // The contract-number filter is added only when both where and value are
                    // present. With only one of them, the customer match stands alone.
                    if (Request["where"] != null && Request["value"] != null)
                    {
                        value = Request["value"].ToString();
                        condition1 = " T.customerName = '" + SqlValue(customerName) + "' and contractNO like '%" + SqlValue(value) + "%'";
                    }
                    Response.Write(BLL.SelectAll(condition1, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    Response.End();
                    break;
                default:
                    break;
            }

            // Reached only from the default case, since every other branch ends the response
            // first.
            Response.Clear();
            Response.Write("error");
            Response.End();
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, so a'b becomes a''b. Null
        /// stays null.
        /// </summary>
        private static string SqlValue(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only letters, digits, '_' and '.', so a column such as "T.State" passes intact and
        /// "T.State)" loses the parenthesis.
        /// </summary>
        private static string SqlColumn(string name)
        {
            if (name == null)
            {
                return null;
            }
            return new string(name.Where(c => char.IsLetterOrDigit(c) || c == '_' || c == '.').ToArray());
        }
    }
}
