/*
 * Acts as a JSON/text endpoint for sales opportunities and related lookups. The "Method" value
 * picks a case. Most cases build a T-SQL WHERE fragment by string concatenation, call a BLL method
 * and write its result, then end the response. When the decrypted Edition setting is "0", list
 * queries are limited to the decrypted "srvid" service. Paged cases turn "page" and "rows" into a
 * 1-based inclusive row range for the BLL.
 */
namespace CRMSYS.Handlers.sellChance
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Services;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Model;
    using System.Web.UI;
    using BLL;
    using BLL.common;
    using BLL.KaiFaJiHua;
    using BLL.RENDATIX_B_SalesApplication;
    using Common;


    public class sellChance : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all requests and decrypted once. The value "0" selects per-service filtering
        /// in the cases below.
        /// </summary>
        private static string Edition = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);
        protected HtmlForm form1;

        /// <summary>
        /// Doubles each single quote so a value stays inside a quoted T-SQL literal, for example
        /// O'Neil becomes O''Neil. Null is returned as null. Percent and underscore are left alone
        /// and still act as LIKE wildcards.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only letters (Unicode ones included), digits, underscore and dot. This lets a
        /// column name be spliced in unquoted, for example "T.KeHu Ming-Cheng" becomes
        /// "T.KeHuMingCheng". Null is returned as null.
        /// </summary>
        private static string SqlName(string name)
        {
            return name == null ? name : new string(name.Where(c => char.IsLetterOrDigit(c) || c == '_' || c == '.').ToArray());
        }

        /// <summary>
        /// Locals are declared once and reused by several cases, so each case assigns what it uses
        /// before reading it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            int Page;
            int PageSize;
            string serviceID;
            BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities salesOpportunities;
            string where;
            string condition;
            string khmc;
            string zpr;
            string zt;
            BLL.RENDATIX_B_SalesApplication.RENDATIX_B_SalesApplication application;
            string name;
            string value;
            string ID;
            BLL.RENDATIX_B_DataDictionary dataDictionary;
            string serviceID2;
            RENDATIX_M_SalesOpportunities mOpp;
            string text;
            bool result;
            BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities opp;
            string userID;
            BLL.RENDATIX_B_SalesApplication.RENDATIX_B_SalesApplication app;
            RENDATIX_M_SalesApplication ml;
            string sqjh;
            // A missing "Method" throws a NullReferenceException, and an unrecognised value falls
            // to default.
            switch (Request["Method"].ToString())
            {
                case "loaddata":
                    // Page "0" is treated as 1. The range passed on is (Page-1)*PageSize+1 to
                    // Page*PageSize, so page 3 with rows 20 asks for rows 41 to 60.
                    Page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    PageSize = Convert.ToInt32(Request["rows"].ToString());
                    serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    salesOpportunities = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    // Only the presence of "where" matters, not its value. Without it, an optional
                    // "check" value can narrow the list to one ID.
                    if (Request["where"] == null)
                    {
                        string where2 = "";
                        // With Edition "0" and check X the fragment is " ServiceID='<srvid>' and
                        // ID='X'". Otherwise it is "ID='X'", or empty when no check is sent.
                        if (Edition == "0")
                        {
                            where2 = " ServiceID='" + serviceID + "'";
                            if (Request["check"] != null)
                            {
                                where2 = where2 + " and ID='" + SqlText(Request["check"].ToString()) + "'";
                            }
                        }
                        else
                        {
                            where2 = "";
                            if (Request["check"] != null)
                            {
                                where2 = where2 + "ID='" + SqlText(Request["check"].ToString()) + "'";
                            }
                        }
                        Response.Write(salesOpportunities.getListByPage2Json(where2, "", (Page - 1) * PageSize + 1, Page * PageSize, ""));
                    }
                    else
                    {
                        where = "";
                        condition = "";
                        // All three filter values are required in this mode. Each is URL-decoded
                        // before SqlText, so a quote that arrives encoded as %27 is doubled too.
                        khmc = Request["khmc"].ToString();
                        zpr = Request["zpr"].ToString();
                        zt = Request["zt"].ToString();
                        khmc = Server.UrlDecode(khmc);
                        zpr = Server.UrlDecode(zpr);
                        zt = Server.UrlDecode(zt);
                        khmc = SqlText(khmc);
                        zpr = SqlText(zpr);
                        zt = SqlText(zt);
                        if (Edition == "0")
                        {
                            // With zt equal to "全部", the resulting condition filters on customer
                            // name or contact, assignee and service ID, and adds no status term.
                            if (zt == "全部")
                            {
                                if (zt == "未指派")
                                {
                                    if (Edition == "0")
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and ServiceID='" + serviceID + "'";
                                    }
                                    else
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' ";
                                    }
                                }
                                else
                                {
                                    if (Edition == "0")
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and ServiceID='" + serviceID + "'";
                                    }
                                    else
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and ";
                                    }
                                }
                            }
                            else
                            {
                                // The "未指派" choice maps to rows whose JiHuiZhuangTai is '丢弃' or
                                // NULL.
                                if (zt == "未指派")
                                {
                                    if (Edition == "0")
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and (JiHuiZhuangTai = '丢弃' or JiHuiZhuangTai is null) and ServiceID='" + serviceID + "'";
                                    }
                                    else
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and (JiHuiZhuangTai = '丢弃' or JiHuiZhuangTai is null) ";
                                    }
                                }
                                else
                                {
                                    // Any other zt value must equal JiHuiZhuangTai exactly. For
                                    // khmc "a", zpr "" and zt S the fragment reads "
                                    // (KeHuMingCheng like '%a%' or LianXiRen like '%a%') and
                                    // ZhiPaiRen like '%%' and JiHuiZhuangTai = 'S' and
                                    // ServiceID='<srvid>'".
                                    if (Edition == "0")
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and JiHuiZhuangTai = '" + zt + "' and ServiceID='" + serviceID + "'";
                                    }
                                    else
                                    {
                                        condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and JiHuiZhuangTai = '" + zt + "' ";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For other editions the same three zt cases apply without any
                            // ServiceID term.
                            if (zt == "全部")
                            {
                                if (zt == "未指派")
                                {
                                    condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' ";
                                }
                                else
                                {
                                    condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' ";
                                }
                            }
                            else
                            {
                                if (zt == "未指派")
                                {
                                    condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and (JiHuiZhuangTai = '丢弃' or JiHuiZhuangTai is null) ";
                                }
                                else
                                {
                                    condition = " (KeHuMingCheng like '%" + khmc + "%' or LianXiRen like '%" + khmc + "%') and ZhiPaiRen like '%" + zpr + "%' and JiHuiZhuangTai = '" + zt + "' ";
                                }
                            }
                        }
                        Response.Write(salesOpportunities.getListByPage2Json(condition, "", (Page - 1) * PageSize + 1, Page * PageSize, ""));
                    }
                    Response.End();
                    break;
                // Writes the count of opportunities whose TimeStr falls in the current calendar
                // month. SQL Server's datediff(month, ...) counts month boundaries, so the result
                // is 0 only for the same month and year.
                case "count":
                    Response.Clear();
                    serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    salesOpportunities = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    text = " datediff(month,TimeStr,getdate())=0 ";
                    if (Edition == "0")
                    {
                        text = text + " and ServiceID='" + serviceID + "'";
                    }
                    Response.Write(salesOpportunities.GetRecordCount(text));
                    Response.End();
                    break;
                // Pages sales applications. Without "where" the list is unfiltered, and this case
                // applies no service scope.
                case "loadapply":
                    Page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    PageSize = Convert.ToInt32(Request["rows"].ToString());
                    serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    application = new BLL.RENDATIX_B_SalesApplication.RENDATIX_B_SalesApplication();
                    Response.Clear();
                    if (Request["where"] == null)
                    {
                        where = "";
                        Response.Write(application.GetListByPage2Json(where, "", (Page - 1) * PageSize + 1, Page * PageSize));
                    }
                    else
                    {
                        // The column name cannot be quoted, so it passes through SqlName, while
                        // the value is decoded and quote-doubled. For name "Applicant" and value
                        // "ab" the fragment is " Applicant like '%ab%' ".
                        name = SqlName(Request["name"].ToString());
                        value = Request["value"].ToString();
                        value = SqlText(Server.UrlDecode(value));
                        condition = " " + name + " like '%" + value + "%' ";
                        Response.Write(application.GetListByPage2Json(condition, "", (Page - 1) * PageSize + 1, Page * PageSize));
                    }
                    Response.End();
                    break;
                // Lists the applications for one sales opportunity through GetListByPage2JsonSQ.
                // The "ID" value sets T.SalesID only in the unfiltered branch; the filtered branch
                // builds just the name/value term.
                case "loadapplySQ":
                    Page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    PageSize = Convert.ToInt32(Request["rows"].ToString());
                    ID = Request["ID"].ToString();
                    application = new BLL.RENDATIX_B_SalesApplication.RENDATIX_B_SalesApplication();
                    Response.Clear();
                    if (Request["where"] == null)
                    {
                        where = " T.SalesID = '" + SqlText(ID) + "' ";
                        Response.Write(application.GetListByPage2JsonSQ(where, "", (Page - 1) * PageSize + 1, Page * PageSize));
                    }
                    else
                    {
                        name = SqlName(Request["name"].ToString());
                        value = Request["value"].ToString();
                        value = SqlText(Server.UrlDecode(value));
                        condition = " " + name + " like '%" + value + "%' ";
                        Response.Write(application.GetListByPage2JsonSQ(condition, "", (Page - 1) * PageSize + 1, Page * PageSize));
                    }
                    Response.End();
                    break;
                // The jhlx, jhly, jhdj and jhjd cases differ only in the dictionary method they
                // call. Each passes the decrypted "srvID" when Edition is "0" and "" otherwise.
                case "jhlx":
                    serviceID2 = "";
                    if (Edition == "0")
                    {
                        serviceID2 = DESEncrypt.Decrypt(Request["srvID"].ToString());
                    }
                    Response.Clear();
                    dataDictionary = new BLL.RENDATIX_B_DataDictionary();
                    Response.Write(dataDictionary.GetOpportunityType(serviceID2));
                    Response.End();
                    break;
                case "jhly":
                    serviceID2 = "";
                    if (Edition == "0")
                    {
                        serviceID2 = DESEncrypt.Decrypt(Request["srvID"].ToString());
                    }
                    Response.Clear();
                    dataDictionary = new BLL.RENDATIX_B_DataDictionary();
                    Response.Write(dataDictionary.GetChancesOf(serviceID2));
                    Response.End();
                    break;
                case "jhdj":
                    serviceID2 = "";
                    if (Edition == "0")
                    {
                        serviceID2 = DESEncrypt.Decrypt(Request["srvID"].ToString());
                    }
                    Response.Clear();
                    dataDictionary = new BLL.RENDATIX_B_DataDictionary();
                    Response.Write(dataDictionary.GetChanceToGrade(serviceID2));
                    Response.End();
                    break;
                case "jhjd":
                    serviceID2 = "";
                    if (Edition == "0")
                    {
                        serviceID2 = DESEncrypt.Decrypt(Request["srvID"].ToString());
                    }
                    Response.Clear();
                    dataDictionary = new BLL.RENDATIX_B_DataDictionary();
                    Response.Write(dataDictionary.GetSalesStage(serviceID2));
                    Response.End();
                    break;
                case "jhzt":
                    Response.Clear();
                    salesOpportunities = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    // Statuses come from the file /Json/jhzt.json under the site root, not from
                    // the database, and are the same for every service.
                    Response.Write(salesOpportunities.getDictionary(Server.MapPath("/Json/jhzt.json")));
                    Response.End();
                    break;
                // Pages customer records with T.KeHuSuoShu='0'. When "name" is sent, "value" is
                // also required; here it is used without URL-decoding.
                case "khxx":
                    Page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    PageSize = Convert.ToInt32(Request["rows"].ToString());
                    serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    salesOpportunities = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    if (Request["name"] == null)
                    {
                        condition = "";
                        if (Edition == "0")
                        {
                            // Edition "0" adds the service scope, so the fragment becomes "
                            // T.KeHuSuoShu='0' and T.ServiceID='<srvid>'".
                            condition = " T.KeHuSuoShu='0' and T.ServiceID='" + serviceID + "'";
                        }
                        else
                        {
                            condition = " T.KeHuSuoShu='0' ";
                        }
                        Response.Write(salesOpportunities.getClientInfListByPage2json(condition, "", (Page - 1) * PageSize + 1, Page * PageSize));
                    }
                    else
                    {
                        where = "";
                        if (Edition == "0")
                        {
                            where = " T.KeHuSuoShu='0' and T.ServiceID='" + serviceID + "' and " + SqlName(Request["name"].ToString()) + "  like '%" + SqlText(Request["value"].ToString()) + "%'";
                        }
                        else
                        {
                            where = " T.KeHuSuoShu='0' and  " + SqlName(Request["name"].ToString()) + "  like '%" + SqlText(Request["value"].ToString()) + "%'";
                        }
                        Response.Write(salesOpportunities.getClientInfListByPage2json(where, "", (Page - 1) * PageSize + 1, Page * PageSize));
                    }
                    Response.End();
                    break;
                // Builds a new opportunity from the form. jhlx, jhly, jhdj and jhjd default to ""
                // when absent, and every other field read here is required. A missing field throws
                // a NullReferenceException, and cgl and yqje must parse as Int32 and decimal or
                // Convert throws.
                case "Add":
                    mOpp = new Model.RENDATIX_M_SalesOpportunities();
                    // The opportunity number is generated on the server, not taken from the
                    // request.
                    mOpp.JiHuiBianHao = Common.PublicMethod.NewNumber();
                    mOpp.JiHuiLeiXing = Server.UrlDecode(Request["jhlx"] == null ? "" : Request["jhlx"].ToString());
                    mOpp.KeHuMingCheng = Server.UrlDecode(Request["khmc"].ToString());
                    mOpp.JiHuiLaiYuan = Server.UrlDecode(Request["jhly"] == null ? "" : Request["jhly"].ToString());
                    mOpp.JiHuiDengJi = Server.UrlDecode(Request["jhdj"] == null ? "" : Request["jhdj"].ToString());
                    mOpp.JiHuiJieDuan = Server.UrlDecode(Request["jhjd"] == null ? "" : Request["jhjd"].ToString());
                    mOpp.LianXiRen = Server.UrlDecode(Request["lxr"].ToString());
                    mOpp.LianXiDianHua = Server.UrlDecode(Request["lxdh"].ToString());
                    mOpp.ChengGongLv = Convert.ToInt32(Server.UrlDecode(Request["cgl"].ToString()));
                    mOpp.JiHuiMiaoShu = Server.UrlDecode(Request["jhms"].ToString());
                    text = "";
                    if (Edition == "0")
                    {
                        // Here "srvid" is URL-decoded before decryption. For Edition other than
                        // "0" the stored ServiceID is "".
                        text = DESEncrypt.Decrypt(Server.UrlDecode(Request["srvid"].ToString()));
                    }
                    mOpp.ServiceID = text;
                    mOpp.ChuangJianRen = Server.UrlDecode(Request["userid"].ToString());
                    // Only CR LF pairs are removed, before decoding. A lone LF, or an encoded
                    // %0D%0A, survives into Remarks.
                    mOpp.Remarks = Server.UrlDecode(Request["bz"].ToString().Replace("\r\n", ""));
                    mOpp.Expectedamount = Convert.ToDecimal(Server.UrlDecode(Request["yqje"].ToString()));
                    mOpp.ZhiPaiRen = Server.UrlDecode(Request["zpr"].ToString());
                    result = false;
                    opp = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    result = opp.Add(mOpp);
                    Response.Clear();
                    if (result)
                    {
                        // The client receives this exact literal, and the edit case writes a
                        // different success string.
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("fail");
                    }
                    Response.End();
                    break;
                // The ID is handed to the BLL as received, and whatever string the BLL returns is
                // written unchanged. The close case below follows the same pattern with
                // closeChance.
                case "del":
                    opp = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    text = opp.DelData(Request["ID"].ToString());
                    Response.Clear();
                    Response.Write(text);
                    Response.End();
                    break;
                case "close":
                    opp = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    text = opp.closeChance(Request["ID"].ToString());
                    Response.Clear();
                    Response.Write(text);
                    Response.End();
                    break;
                // Pages users through RENDATIX_B_UserLog, with the optional name/value filter
                // applied to a T-prefixed column. For example, name "userName" with value "v" adds
                // " T.userName  like '%v%'".
                case "loadperson":
                    Page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    PageSize = Convert.ToInt32(Request["rows"].ToString());
                    serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    where = "";
                    // With Edition "0" the scope is the decrypted service ID. In other editions it
                    // is T.ServiceID='', which matches only users stored with an empty service ID.
                    if (Edition == "0")
                    {
                        if (Request["name"] == null)
                        {
                            if (Edition == "0")
                            {
                                where = " T.ServiceID='" + serviceID + "'";
                            }
                        }
                        else
                        {
                            if (Edition == "0")
                            {
                                where = " T.ServiceID='" + serviceID + "' and T." + SqlName(Request["name"].ToString()) + "  like '%" + SqlText(Request["value"].ToString()) + "%'";
                            }
                            else
                            {
                                where = " T." + SqlName(Request["name"].ToString()) + "  like '%" + SqlText(Request["value"].ToString()) + "%'";
                            }
                        }
                    }
                    else
                    {
                        if (Request["name"] == null)
                        {
                            where = " T.ServiceID=''";
                        }
                        else
                        {
                            where = " T.ServiceID='' and T." + SqlName(Request["name"].ToString()) + "  like '%" + SqlText(Request["value"].ToString()) + "%'";
                        }
                    }
                    RENDATIX_B_UserLog user = new BLL.common.RENDATIX_B_UserLog();
                    Response.Clear();
                    Response.Write(user.GetListByPage2Json(where, "", (Page - 1) * PageSize + 1, Page * PageSize));
                    Response.End();
                    break;
                // Assigns the opportunity given by "ID" to "userID" and writes the BLL's reply.
                // zpList does the same through distributeChanceList, and both pass their values
                // unchanged.
                case "zp":
                    userID = Request["userID"].ToString();
                    ID = Request["ID"].ToString();
                    salesOpportunities = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    Response.Write(salesOpportunities.distributeChance(userID, ID));
                    Response.End();
                    break;
                case "zpList":
                    userID = Request["userID"].ToString();
                    ID = Request["ID"].ToString();
                    salesOpportunities = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    Response.Write(salesOpportunities.distributeChanceList(userID, ID));
                    Response.End();
                    break;
                // Reads the same fields as Add, with the same defaults and parsing failures, plus
                // "id" for the row to update. It does not set the number, ServiceID or creator.
                case "edit":
                    mOpp = new Model.RENDATIX_M_SalesOpportunities();
                    mOpp.JiHuiLeiXing = Server.UrlDecode(Request["jhlx"] == null ? "" : Request["jhlx"].ToString());
                    mOpp.KeHuMingCheng = Server.UrlDecode(Request["khmc"].ToString());
                    mOpp.JiHuiLaiYuan = Server.UrlDecode(Request["jhly"] == null ? "" : Request["jhly"].ToString());
                    mOpp.JiHuiDengJi = Server.UrlDecode(Request["jhdj"] == null ? "" : Request["jhdj"].ToString());
                    mOpp.JiHuiJieDuan = Server.UrlDecode(Request["jhjd"] == null ? "" : Request["jhjd"].ToString());
                    mOpp.LianXiRen = Server.UrlDecode(Request["lxr"].ToString());
                    mOpp.LianXiDianHua = Server.UrlDecode(Request["lxdh"].ToString());
                    mOpp.ChengGongLv = Convert.ToInt32(Server.UrlDecode(Request["cgl"].ToString()));
                    mOpp.JiHuiMiaoShu = Server.UrlDecode(Request["jhms"].ToString());
                    mOpp.Remarks = Server.UrlDecode(Request["bz"].ToString().Replace("\r\n", ""));
                    mOpp.Expectedamount = Convert.ToDecimal(Server.UrlDecode(Request["yqje"].ToString()));
                    mOpp.ZhiPaiRen = Server.UrlDecode(Request["zpr"].ToString());
                    // The row to change is chosen by the URL-decoded "id". The value of "ID", the
                    // key the del, close and zp cases read, is not used here.
                    mOpp.ID = Server.UrlDecode(Request["id"].ToString());
                    result = false;
                    opp = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    result = opp.editSellChance(mOpp);
                    Response.Clear();
                    if (result)
                    {
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("fail");
                    }
                    Response.End();
                    break;
                // Records an application for the opportunity given by "ID". The reason is
                // URL-decoded, while "Huser" is stored as received. The return value of Add is
                // written as text.
                case "sqjh":
                    app = new BLL.RENDATIX_B_SalesApplication.RENDATIX_B_SalesApplication();
                    ml = new Model.RENDATIX_M_SalesApplication();
                    ml.SalesID = Request["ID"].ToString();
                    ml.ApplicationReason = Server.UrlDecode(Request["sqjh"].ToString());
                    ml.Applicant = Request["Huser"].ToString();
                    sqjh = app.Add(ml).ToString();
                    Response.Clear();
                    Response.Write(sqjh);
                    Response.End();
                    break;
                // Behaves like loaddata without "where", with the current-calendar-month term from
                // count added first. The service scope and "check" filter are appended after it.
                case "loaddata_week":
                    Page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    PageSize = Convert.ToInt32(Request["rows"].ToString());
                    serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    salesOpportunities = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Clear();
                    where = "";
                    where = where + " datediff(month,TimeStr,getdate())=0 ";
                    if (Edition == "0")
                    {
                        where = where + " and ServiceID='" + serviceID + "'";
                        if (Request["check"] != null)
                        {
                            where = where + " and ID='" + SqlText(Request["check"].ToString()) + "'";
                        }
                    }
                    else
                    {
                        if (Request["check"] != null)
                        {
                            where = where + " and ID='" + SqlText(Request["check"].ToString()) + "'";
                        }
                    }
                    Response.Write(salesOpportunities.getListByPage2Json(where, "", (Page - 1) * PageSize + 1, Page * PageSize, ""));
                    Response.End();
                    break;
                // A Method value not matched above is answered with the plain text "error".
                default:
                    Response.Clear();
                    Response.Write("error");
                    Response.End();
                    break;
            }
        }
    }
}
