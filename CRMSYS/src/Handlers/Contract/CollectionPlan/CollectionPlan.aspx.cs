/*
 * Serves the collection-plan grid and its edit actions from one request handler. The Method
 * parameter picks a branch, which reads request fields, calls RENDATIX_B_CollectionPlan, writes
 * either the query result or a status word, and ends the response. Listing and searching build a
 * SQL WHERE fragment from request values, after passing them through SqlValue and SqlColumn, and
 * ask for a row range worked out from page and rows. Each matched branch finishes with
 * Response.End, so the closing "error" write runs only when Method matches no case.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BLL;
using Model;
using Common;

namespace CRMSYS.Handlers.Contract.CollectionPlan
{
    public class CollectionPlan : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            int pagenum;
            int rownum;
            string column;
            string value;
            string condition;

            RENDATIX_M_CollectionPlan collectionPlanModel;
            RENDATIX_B_CollectionPlan BLL;

            // Request.Params looks in the query string, form, cookies and server variables. A
            // missing Method makes ToString throw here, before any branch runs.
            string method = Request.Params["Method"].ToString();
            switch (method)
            {
                case "All"://表格初始读取
                    // Page 0 is treated as page 1, so the start row computed below is at least 1
                    // whenever rows is positive.
                    if (Request["page"].ToString() == "0")
                    {
                        pagenum = 1;
                    }
                    else
                    {
                        pagenum = Convert.ToInt32(Request["page"].ToString());
                    }
                    // The row window is 1-based and inclusive: page 3 with 10 rows asks SelectAll
                    // for rows 21 through 30.
                    rownum = Convert.ToInt32(Request["rows"].ToString());
                    BLL = new RENDATIX_B_CollectionPlan();
                    Response.Clear();
                    // Without a where parameter the grid lists the plans of one parent record
                    // given by ID. Otherwise it runs a substring search on one named column.
                    if (Request["where"] == null)
                    {
                        string HtId = Request["ID"].ToString();
                        // The parent ID is quoted as a string literal, so SqlValue doubles any
                        // single quote inside it before it is spliced in.
                        condition = " parentID = '" + SqlValue(HtId) + "' ";
                        Response.Write(BLL.SelectAll(condition, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    else
                    {
                        column = Request["name"].ToString();
                        value = Request["value"].ToString();
                        // The value is URL-decoded once more, on top of the framework's own
                        // decoding of request values, so a sequence such as %20 that survives the
                        // first pass becomes a space here.
                        value = Server.UrlDecode(value);
                        // The column name keeps only letters, digits, underscores and dots, and
                        // the value is wrapped in % wildcards. For example, name "T.Name--" and
                        // value "a'b" give " T.Name like '%a''b%' ".
                        condition = " " + SqlColumn(column) + " like '%" + SqlValue(value) + "%' ";
                        Response.Write(BLL.SelectAll(condition, "", (pagenum - 1) * rownum + 1, (pagenum) * rownum));
                    }
                    Response.End();
                    break;
                case "Add"://添加
                    collectionPlanModel = new RENDATIX_M_CollectionPlan();
                    collectionPlanModel.parentID = Request.Form["HtId"].ToString();
                    collectionPlanModel.dueDates =  Convert.ToDateTime(Request.Form["PDate"].ToString());
                    collectionPlanModel.receivedAmount = Convert.ToDecimal(Request.Form["PMoney"].ToString());
                    collectionPlanModel.Percentage = Request.Form["PPercent"].ToString();
                    // The service ID arrives encrypted in srvid and is decrypted with DESEncrypt
                    // before it is stored. It is read through the general Request indexer, not
                    // Request.Form, so a query-string value is accepted too.
                    collectionPlanModel.ServiceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    // Every newly added plan starts with State "0".
                    collectionPlanModel.State = "0";
                    bool addOK = false;
                    BLL = new RENDATIX_B_CollectionPlan();
                    addOK = BLL.Add(collectionPlanModel);
                    Response.Clear();
                    if (addOK)
                    {
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "Update"://修改
                    string ujhrq = Request.Form["ujhrq"].ToString();
                    string uskje = Request.Form["uskje"].ToString();
                    string ubfb = Request.Form["ubfb"].ToString();
                    string uJHID = Request.Form["JHID"].ToString();

                    BLL = new RENDATIX_B_CollectionPlan();
                    // SelectUpdate hands back a string, and success is judged by comparing it to
                    // "True". The date, amount and percentage are passed on exactly as posted.
                    string UpdateOK = BLL.SelectUpdate(uJHID, ujhrq, uskje, ubfb);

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
                    value = Request["ID"].ToString();

                    BLL = new RENDATIX_B_CollectionPlan();
                    // The boolean-like result of Delete is turned into text and compared to
                    // "True", so any other text counts as failure.
                    string DelOK = BLL.Delete(value).ToString();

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
                case "UpdateZT":
                    value = Request["ID"].ToString();
                    BLL = new RENDATIX_B_CollectionPlan();
                    // UpdateZT takes only the record ID. Its result is judged the same way as
                    // Delete's.
                    string UpdateZT = BLL.UpdateZT(value).ToString();

                    if (UpdateZT == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                default:
                    break;
            }
            // This is reached only from the default case, because every other branch has already
            // ended the response.
            Response.Clear();
            Response.Write("error");
            Response.End();
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null input stays null and adds nothing when concatenated.
        /// </summary>
        private static string SqlValue(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Filters a column name down to letters, digits, '_' and '.', so "u.userXM;x" becomes
        /// "u.userXMx". Null passes through unchanged.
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
