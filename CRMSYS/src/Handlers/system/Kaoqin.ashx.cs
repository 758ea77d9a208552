/*
 * Reads and saves per-service time settings assembled from hour and minute fields, and pages
 * records filtered by user and date, all from a Page_Load that switches on Method. The Edition
 * setting is decrypted once and shared. With Edition "0", settings are loaded and saved per
 * decrypted ServiceID and the lists add a K.ServiceID filter; other editions load nothing and
 * never save. Filters are SQL text built through SqlValue and SqlList and paged with a one-based
 * inclusive row range.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CRMSYS.Handlers.system
{
    public class Kaoqin : System.Web.UI.Page
    {
        /// <summary>
        /// This static field is initialized once per application domain and shared by every
        /// request.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);

        protected void Page_Load(object sender, EventArgs e)
        {
            // Method is dereferenced directly, so a request without it throws a
            // NullReferenceException instead of getting an error reply.
            string method = Request["Method"].ToString();
            switch (method)
            {
                case "Load":
                    BLL.RENDATIX_B_KaoQinSheZhi bll = new BLL.RENDATIX_B_KaoQinSheZhi();
                    string UserID = Request["userid"].ToString();
                    Response.Clear();
                    if (Edition == "0")
                    {
                        string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        // GetTb's output is written only when GetModel finds settings for the
                        // service. A service without settings, and any edition other than "0",
                        // gets an empty body.
                        Model.RENDATIX_M_KaoQinSheZhi model = bll.GetModel(srvid);
                        if (model != null)
                            Response.Write(bll.GetTb(srvid));
                    }
                    Response.End();
                    break;
                case "Update":
                    BLL.RENDATIX_B_KaoQinSheZhi bll1 = new BLL.RENDATIX_B_KaoQinSheZhi();
                    string UserId = Request["userid"].ToString();
                    string srvID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    // All nine form fields are required, including the third and fourth times even
                    // when setnum is not "4".
                    string hour1 = Request.Form["hour1"].ToString();
                    string hour2 = Request.Form["hour2"].ToString();
                    string hour3 = Request.Form["hour3"].ToString();
                    string hour4 = Request.Form["hour4"].ToString();
                    string minite1 = Request.Form["minite1"].ToString();
                    string minite2 = Request.Form["minite2"].ToString();
                    string minite3 = Request.Form["minite3"].ToString();
                    string minite4 = Request.Form["minite4"].ToString();
                    string setnum = Request.Form["setnum"].ToString();
                    Model.RENDATIX_M_KaoQinSheZhi model1 = new Model.RENDATIX_M_KaoQinSheZhi();
                    Response.Clear();
                    bool result = false;
                    if (Edition == "0")
                    {
                        // An existing row for the service is updated, and otherwise a new model is
                        // added, so the first save creates the settings.
                        model1 = bll1.GetModel(srvID);
                        if (model1 != null)
                        {
                            model1.ServiceID = srvID;
                            // setnum must parse as an integer, or Convert.ToInt32 throws a
                            // FormatException.
                            model1.Setting = Convert.ToInt32(setnum);
                            // Times are stored as hour:minute:00 text without padding or range
                            // checks, so hour 8 and minute 5 give 8:5:00.
                            model1.KaoQinShiJian1 = hour1 + ":" + minite1 + ":00";
                            model1.KaoQinShiJian2 = hour2 + ":" + minite2 + ":00";
                            // Only when setnum is exactly "4" are the third and fourth times set.
                            // Otherwise they keep the loaded model's values, or stay unset on a
                            // new model.
                            if (setnum == "4")
                            {
                                model1.KaoQinShiJian3 = hour3 + ":" + minite3 + ":00";
                                model1.KaoQinShiJian4 = hour4 + ":" + minite4 + ":00";
                            }
                            result = bll1.Update(model1);
                        }
                        else
                        {
                            Model.RENDATIX_M_KaoQinSheZhi TempModel = new Model.RENDATIX_M_KaoQinSheZhi();
                            TempModel.ServiceID = srvID;
                            TempModel.Setting = Convert.ToInt32(setnum);
                            TempModel.KaoQinShiJian1 = hour1 + ":" + minite1 + ":00";
                            TempModel.KaoQinShiJian2 = hour2 + ":" + minite2 + ":00";
                            if (setnum == "4")
                            {
                                TempModel.KaoQinShiJian3 = hour3 + ":" + minite3 + ":00";
                                TempModel.KaoQinShiJian4 = hour4 + ":" + minite4 + ":00";
                            }
                            result = bll1.Add(TempModel);
                        }
                    }
                    if (result)
                    {
                        // This handler answers success, spelled differently from the sucess that
                        // the customer handlers send, so clients must match each handler's own
                        // text.
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "LoadQd":
                    int page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows = Convert.ToInt32(Request["rows"].ToString());
                    BLL.RENDATIX_B_KaoQinXiangXi bll2 = new BLL.RENDATIX_B_KaoQinXiangXi();
                    string UserId1 = Request["userid"].ToString();
                    Response.Clear();
                    // By default only YongHuID filters the records. With Edition "0" the filter is
                    // rebuilt to also match K.ServiceID against the decrypted srvid.
                    string where = " YongHuID='" + SqlValue(UserId1) + "' ";
                    if (Edition == "0")
                    {
                        string srvid2 = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        where = "K.ServiceID='" + srvid2 + "' and YongHuID='" + SqlValue(UserId1) + "'";
                        Response.Write(bll2.GetListByPage(where, "", (page - 1) * rows + 1, page * rows));
                    }
                    else
                    {
                        Response.Write(bll2.GetListByPage(where, "", (page - 1) * rows + 1, page * rows));
                    }
                        Response.End();
                    break;
                case "Serch":
                    int page1 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows1 = Convert.ToInt32(Request["rows"].ToString());
                    BLL.RENDATIX_B_KaoQinXiangXi bll3 = new BLL.RENDATIX_B_KaoQinXiangXi();
                    string UserId2 = Request["userid"].ToString();
                    Response.Clear();
                    // userids is a comma-separated list that SqlList turns into the items of the
                    // IN clause.
                    string UserIDS = Request.Form["userids"].ToString();
                    string StartDate = Request.Form["startdate"].ToString();
                    string EndDate = Request.Form["enddate"].ToString();
                    // CONVERT style 23 turns TimeStr into yyyy-mm-dd text, so the dates must use
                    // that form. Between includes both ends, and any time on the end date still
                    // matches.
                    string where1 = " YongHuID in (" + SqlList(UserIDS) + ") and CONVERT(varchar(100),K.TimeStr,23) between '" + SqlValue(StartDate) + "' and '" + SqlValue(EndDate) + "'";
                    if (Edition == "0")
                    {
                        string srvid3 = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        where1 = where1 + " and K.ServiceID='" + srvid3 + "'";
                        Response.Write(bll3.GetListByPage(where1, "", (page1 - 1) * rows1 + 1, page1 * rows1));
                    }
                    else
                    {
                        Response.Write(bll3.GetListByPage(where1, "", (page1 - 1) * rows1 + 1, page1 * rows1));
                    }
                    Response.End();
                    break;
                // An unknown Method writes nothing and does not end the response.
                default:
                    break;
            }

        }

        private static string SqlValue(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma list into quoted literals, so the input a,'b', c becomes 'a','b','c'. Null
        /// or empty input yields a single '' item, so the IN list is never empty.
        /// </summary>
        private static string SqlList(string text)
        {
            string[] items = (text ?? "").Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "'" + SqlValue(items[i].Trim().Trim('\'')) + "'";
            }
            return string.Join(",", items);
        }
    }
}
