/*
 * Handles customers whose KeHuSuoShu is '1' from a Page_Load that switches on the Method request
 * parameter. The Edition setting is decrypted once and shared by all requests. It decides whether
 * queries are also limited to the caller's ServiceID, which arrives DES-encrypted in srvid.
 * Listing, searching and user-log paging build SQL filter strings with SqlValue for literals and
 * SqlName for column names, and pass them with a one-based inclusive row range to the business
 * objects. Add, Update, Del and zhipai answer sucess or failed, daochu streams an Excel file, and
 * an unknown or missing method gets error.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CRMSYS.Handlers.CustomerInformation.PublicManagement
{
    public class PublicManagement : System.Web.UI.Page
    {
        protected HtmlForm form1;

        /// <summary>
        /// This static initializer runs once per application domain, and every request shares the
        /// result. Edition "0" adds a ServiceID filter in the All, Select, User and daochu
        /// branches; any other value searches across all services.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);

        protected void Page_Load(object sender, EventArgs e)
        {
            string method = Request.Params["Method"];

            if (method!=null)
            {
                switch (method)
                {
                    case "All"://查询所有
                        #region "查询"

                        // Paging follows one-based page numbers, and page 0 is read as 1. Page 2
                        // with rows 20 asks for rows 21 through 40.
                        int pageindex = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int pagesize = Convert.ToInt32(Request["rows"].ToString());
                        // srvid is required in every edition, because it is decrypted before
                        // Edition is checked, even when the filter below ignores it.
                        string srvid =Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        BLL.RENDATIX_B_Management Bll = new BLL.RENDATIX_B_Management();
                        Response.Clear();
                        // The where parameter only chooses the branch; its value is never read.
                        // name supplies the column and value the search text.
                        if (Request["where"] == null)
                        {
                            string where = "";
                            if (Edition == "0")
                            {
                                where = " KeHuSuoShu = '1' and ServiceID = '" + SqlValue(srvid) + "' ";
                            }
                            else
                            {
                                where = " KeHuSuoShu = '1' ";
                            }
                            // The filter fixes KeHuSuoShu to '1', which is the value Add stores,
                            // so newly added customers appear in this list.
                            Response.Write(Bll.SelectAll(where, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        else
                        {
                            string name = Request["name"].ToString();
                            string value = Request["value"].ToString();
                            value = Server.UrlDecode(value);
                            string where = "";
                            // SqlName keeps only word characters and dots. A column such as
                            // KeHuMingCheng passes unchanged, while spaces, quotes and brackets
                            // are removed.
                            if (Edition == "0")
                            {
                                where = " KeHuSuoShu = '1' and ServiceID = '" + SqlValue(srvid) + "' and " + SqlName(name) + " like '%" + SqlValue(value) + "%' ";
                            }
                            else
                            {
                                where = " KeHuSuoShu = '1' and " + SqlName(name) + " like '%" + SqlValue(value) + "%' ";
                            }
                            
                            // This call uses an overload that also receives the decoded search
                            // value as a fifth argument.
                            Response.Write(Bll.SelectAll(where, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize,value));
                        }                       
                        Response.End();

                        #endregion

                        break;
                    case "Add"://Add
                        #region
                        Model.RENDATIX_M_Management model = new Model.RENDATIX_M_Management();
                        // The customer number is generated on the server, so the form never
                        // chooses it.
                        model.KeHuBianHao = Common.PublicMethod.NewNumber();
                        // These fields come from Request.Form without URL-decoding, and each one
                        // is required: a missing field throws before Add is reached.
                        model.KeHuDengJi = Request.Form["Hkhdj"].ToString();
                        model.KeHuLaiYuan = Request.Form["Hkhly"].ToString();
                        model.KeHuQuYu = Request.Form["Hkhqy"].ToString();
                        model.KeHuYouXianJi = Request.Form["Hkhyxj"].ToString();
                        model.DianHuaLeiXing = Request.Form["Hdhlx"].ToString();
                        model.ZhuangTai = Request.Form["Hkhzt"].ToString();
                        model.KeHuXinYuDu = Request.Form["Hkhxyd"].ToString();
                        model.KeHuJingLi = Request.Form["Hkhjl"].ToString();
                        model.KeHuMingCheng = Request.Form["ADDKeHuMingCheng"].ToString();
                        model.KeHuDiZhi = Request.Form["ADDKeHuDiZhi"].ToString();
                        model.YouBian = Request.Form["ADDYouBian"].ToString();
                        model.DianHuaHaoMa = Request.Form["ADDDianHuaHaoMa"].ToString();
                        model.ChuanZhen = Request.Form["ADDChuanZhen"].ToString();
                        model.QQ = Request.Form["ADDQQ"].ToString();
                        model.MSN = Request.Form["ADDMSN"].ToString();
                        model.YouXiang = Request.Form["ADDYouXiang"].ToString();
                        
                        // KeHuSuoShu is fixed to "1" so the new row matches the filters of the
                        // All, Select and daochu branches.
                        model.KeHuSuoShu = "1";                        
                        // ServiceID is stored decrypted, in the same form the Edition "0" filters
                        // compare against.
                        model.ServiceID = Common.DESEncrypt.Decrypt(Request.Form["Hsrvid"].ToString());
                        // The creator is taken from Huserid as sent, without decryption.
                        model.ChuangJianRen = Request.Form["Huserid"].ToString();


                        bool isTrue = false;
                        BLL.RENDATIX_B_Management Bll1 = new BLL.RENDATIX_B_Management();

                        // Add returns a bool, which is checked directly instead of being compared
                        // as text like the other branches.
                        isTrue = Bll1.Add(model);
                        Response.Clear();
                        if (isTrue)
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();

                        #endregion
                        break;
                    case "Update"://修改
                        #region "修改"

                        // Update reads its form fields under Hu- and u- prefixes, distinct from
                        // the ADD and H names that Add uses.
                        string Hkhdj1 = Request.Form["Hukhdj"].ToString();
                        string Hkhly1 = Request.Form["Hukhly"].ToString();
                        string Hkhqy1 = Request.Form["Hukhqy"].ToString();
                        string Hkhyxj1 = Request.Form["Hukhyxj"].ToString();
                        string dhlx1 = Request.Form["Hudhlx"].ToString();
                        string zt1 = Request.Form["Hukhzt"].ToString();
                        string jl1 = Request.Form["ukhjl"].ToString();
                        string mc1 = Request.Form["uKeHuDiZhi"].ToString();
                        string yb1 = Request.Form["uYouBian"].ToString();
                        string dhhm1 = Request.Form["uDianHuaHaoMa"].ToString();
                        string sz1 = Request.Form["uChuanZhen"].ToString();
                        string qq1 = Request.Form["uQQ"].ToString();
                        string msn1 = Request.Form["uMSN"].ToString();
                        string yx1 = Request.Form["uYouXiang"].ToString();                     
                        // Only the ID may come from any request source, and only the ID is
                        // URL-decoded.
                        string id1 =Request["ID"].ToString();
                        id1=Server.UrlDecode(id1);
                        string xyd1=Request.Form["Hukhxyd"].ToString();

                        
                        BLL.RENDATIX_B_Management Bll2 = new BLL.RENDATIX_B_Management();
                        // Arguments are positional: xyd1 is read last but goes seventh, after zt1,
                        // and the two trailing empty strings fill the final parameters.
                        string isTrue1 = Bll2.SelectUpdate(Hkhdj1, Hkhly1, Hkhqy1, Hkhyxj1, dhlx1, zt1, xyd1, jl1, mc1, yb1, dhhm1, sz1, qq1, msn1, yx1, id1,"","");
                        if (isTrue1 == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                        

                        #endregion
                        break;
                    case "Del"://删除
                        #region "删除"
                        // The ID is passed to Delete as sent, together with the Edition value.
                        string id2 = Request["ID"].ToString();
                        BLL.RENDATIX_B_Management Bllde = new BLL.RENDATIX_B_Management();
                        string isTruede = Bllde.Delete(id2,Edition).ToString();
                        if (isTruede == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                        


                        #endregion
                        break;
                    case "Select":
                        #region "条件查询"

                            // Every Select criterion is required and is URL-decoded below.
                            string Selectkhmc= Request["Selectkhmc"].ToString();
                            string Selectkhzt= Request["Selectkhzt"].ToString();
                            string Selectkhjl = Request["Selectkhjl"].ToString();
                            string Selectkhdh= Request["Selectkhdh"].ToString();
                            string Selectkhly= Request["Selectkhly"].ToString();
                            string Selectyxj= Request["Selectyxj"].ToString();
                            string srvid1 = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());

                            Selectkhmc = Server.UrlDecode(Selectkhmc);
                            Selectkhzt = Server.UrlDecode(Selectkhzt);
                            Selectkhjl = Server.UrlDecode(Selectkhjl);
                            Selectkhdh = Server.UrlDecode(Selectkhdh);
                            Selectkhly = Server.UrlDecode(Selectkhly);
                            Selectyxj = Server.UrlDecode(Selectyxj);
                            // srvid1 is decoded after decryption, so the decrypted text is
                            // decoded, not the encrypted request value.
                            srvid1 = Server.UrlDecode(srvid1);


                        string where1 = "";

                        // Each criterion is a contains match. An empty criterion gives like '%%',
                        // which matches any non-null value, so rows with NULL in that column are
                        // still excluded.
                        if (Edition == "0")
                        {
                            where1 = " KeHuMingCheng like '%" + SqlValue(Selectkhmc) + "%' and ZhuangTai like '%" + SqlValue(Selectkhzt) + "%' and KeHuJingLi like '%" + SqlValue(Selectkhjl) + "%' and DianHuaHaoMa like '%" + SqlValue(Selectkhdh) + "%'" + " and KeHuLaiYuan like '%" + SqlValue(Selectkhly) + "%' and KeHuYouXianJi like '%" + SqlValue(Selectyxj) + "%'" + " and KeHuSuoShu = '1' and ServiceID = '" + SqlValue(srvid1) + "' ";
                        }
                        else
                        {
                            where1 = " KeHuMingCheng like '%" + SqlValue(Selectkhmc) + "%' and ZhuangTai like '%" + SqlValue(Selectkhzt) + "%' and KeHuJingLi like '%" + SqlValue(Selectkhjl) + "%' and DianHuaHaoMa like '%" + SqlValue(Selectkhdh) + "%'" + " and KeHuLaiYuan like '%" + SqlValue(Selectkhly) + "%' and KeHuYouXianJi like '%" + SqlValue(Selectyxj) + "%'" + " and KeHuSuoShu = '1' ";
                        }
                        

                            BLL.RENDATIX_B_Management Bll3 = new BLL.RENDATIX_B_Management();
                            // The condition search always returns rows 1 through 10 and ignores
                            // any page or rows parameters.
                            Response.Write(Bll3.SelectAll(where1, "", 1, 10));
                            Response.End();
                        


                        #endregion
                        break;
                    case "User":
                        #region
                            // Paging works as in the All branch, but over the user log business
                            // object.
                            int indexpage = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                            int size = Convert.ToInt32(Request["rows"].ToString());
                            BLL.common.RENDATIX_B_UserLog bll = new BLL.common.RENDATIX_B_UserLog();
                            Response.Clear();
                            string srvid2 = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                            string where2 = "";
                            // Without select, Edition "0" restricts rows to T.serviceID, and other
                            // editions pass an empty filter string.
                            if (Request["select"] == null)
                            {
                                if (Edition == "0")
                                {
                                    where2 = " T.serviceID = '" + SqlValue(srvid2) + "' ";
                                }                               
                                
                                Response.Write(bll.GetListByPage2Json(where2, "", (indexpage - 1) * size + 1, indexpage * size));
                            }
                            else
                            {
                                string select= Request["select"].ToString();
                                // Unlike the All branch, value is not URL-decoded here.
                                string value = Request["value"].ToString();
                                if (Edition == "0")
                                {
                                    // SqlName keeps the dot, so a qualified column name sent in
                                    // select, such as one prefixed with T., stays intact.
                                    where2 = " T.serviceID = '" + SqlValue(srvid2) + "' and " + SqlName(select) + " like '%" + SqlValue(value) + "%' ";
                                }
                                else
                                {
                                    where2 = " " + SqlName(select) + " like '%" + SqlValue(value) + "%' ";
                                }
                                Response.Write(bll.GetListByPage2Json(where2, "", (indexpage - 1) * size + 1, indexpage * size));
                            }
                            Response.End();
                        #endregion
                        break;

                    case "zhipai"://指派
                        #region "指派"

                        // ID identifies the customer, and the decoded name is the user passed to
                        // ZhiPai.
                        string kehuid = Request["ID"].ToString();

                        string yonghu = Request["name"].ToString();
                        yonghu = Server.UrlDecode(yonghu);

                        

                        BLL.RENDATIX_B_Management Bllzp = new BLL.RENDATIX_B_Management();
                        // As in the other branches, only the text True counts as success.
                        string strztzp = Bllzp.ZhiPai(kehuid, yonghu).ToString();
                        if (strztzp == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();


                        #endregion
                        break;
                    case "daochu":
                        #region "导出"

                        BLL.RENDATIX_B_Management BDC = new BLL.RENDATIX_B_Management();
                        Response.Clear();
                        string srvid3 = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        string WHWR="";
                        if (Edition == "0")
                        {
                            // The export adds TrueorFalse = '0' to the same KeHuSuoShu and
                            // ServiceID conditions used by the All listing.
                            WHWR = " KeHuSuoShu = '1' and ServiceID = '" + SqlValue(srvid3) + "' and TrueorFalse = '0'";
                        }
                        else
                        {
                            WHWR = " KeHuSuoShu = '1' and TrueorFalse = '0'";
                        }
                        DataTable dtb = BDC.DaoChuList(WHWR, "");

                        // dtb1 holds only column headings: a blank first column and eight
                        // captions, passed to DaoChuLieBiao alongside the data.
                        DataTable dtb1 = new DataTable();
                        dtb1.Columns.Add(new DataColumn(" "));
                        dtb1.Columns.Add(new DataColumn("客户名称"));
                        dtb1.Columns.Add(new DataColumn("联系人"));
                        dtb1.Columns.Add(new DataColumn("电话号码"));
                        dtb1.Columns.Add(new DataColumn("客户地址"));
                        dtb1.Columns.Add(new DataColumn("邮箱"));
                        dtb1.Columns.Add(new DataColumn("传真"));
                        dtb1.Columns.Add(new DataColumn("QQ"));
                        dtb1.Columns.Add(new DataColumn("MSN"));
                        // The file name is a timestamp down to hundredths of a second: sixteen
                        // digits followed by .xls.
                        string filename = System.DateTime.Now.ToString("yyyyMMddHHmmssff") + ".xls";
                        HttpContext curContext = HttpContext.Current;
                        // Charset is cleared so no charset is appended to the Content-Type header,
                        // while the body is still encoded as UTF-8.
                        curContext.Response.ContentType = "application/vnd.ms-excel";
                        curContext.Response.ContentEncoding = System.Text.Encoding.UTF8;
                        curContext.Response.Charset = "";
                        curContext.Response.AppendHeader("Content-Disposition",
                        "attachment;filename=" + HttpUtility.UrlEncode(filename, System.Text.Encoding.UTF8));
                        // DaoChuLieBiao builds the workbook from the data and the heading table,
                        // and its buffer is written as raw bytes.
                        curContext.Response.BinaryWrite(Common.NPOIHelper.DaoChuLieBiao(dtb, "云点滴公海池管理表", dtb1).GetBuffer());
                        Response.End();
                        


                        #endregion
                        break;
                    // Unrecognized methods are answered with error, the same as a missing one.
                    default:
                        Response.Clear();
                        Response.Write("error");
                        Response.End();
                        break;
                }
            }
            else
            {
                Response.Clear();
                Response.Write("error");
                Response.End();
            }

        }

        /// <summary>
        /// Doubles single quotes so values stay inside their quoted literals, and returns null for
        /// null.
        /// </summary>
        private static string SqlValue(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Removes every character that is not a letter, digit, underscore or dot, and treats null
        /// as empty. For example "Ke Hu-Name" becomes "KeHuName"; .NET's \w also keeps non-ASCII
        /// letters.
        /// </summary>
        private static string SqlName(string text)
        {
            return System.Text.RegularExpressions.Regex.Replace(text ?? "", @"[^\w\.]", "");
        }
        
    }
}
