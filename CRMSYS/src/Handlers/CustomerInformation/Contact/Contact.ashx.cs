/*
 * Serves one customer's contact records from a single Page_Load that switches on the Method
 * request parameter. The paging branch builds a SQL filter as text from request values passed
 * through SqlValue. It hands that filter and a one-based row range to the contact business object
 * and writes the result straight to the response. Add, Update and Del read URL-encoded fields,
 * forward them to the same business object and answer with the fixed words sucess or failed. Two
 * more methods return dictionary JSON files through the management business object, and an unknown
 * or missing Method gets the text error.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CRMSYS.Handlers.CustomerInformation.Contact
{
    /// <summary>
    /// The class is a Page, so all work happens in Page_Load and each branch stops the page by
    /// ending the response.
    /// </summary>
    public class Contact : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Request.Params searches the query string, form, cookies and server variables, so
            // Method may arrive by GET or POST.
            string method = Request.Params["Method"];

            if (method != null)
            {
                switch (method)
                {
                    case "All":
                        // Page numbers are one-based, and a page of 0 is treated as 1. A request
                        // without page or rows fails here with a NullReferenceException, because
                        // ToString is called on the missing value.
                        int pageindex = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int pagesize = Convert.ToInt32(Request["rows"].ToString());

                        BLL.RENDATIX_B_Contact Bll = new BLL.RENDATIX_B_Contact();
                        // The response is cleared first so the grid receives only the JSON written
                        // below.
                        Response.Clear();
                        // Without a value parameter only the customer number filters the rows.
                        // With one, the contact name must also contain the decoded value.
                        if (Request["value"] == null)
                        {
                            string id = Request["ID"].ToString();
                            // Here ID carries the customer number, which SqlValue keeps inside its
                            // quoted literal.
                            string where = " KeHuBianHao = '" + SqlValue(id) + "' ";
                            // The row range is inclusive: page 3 with rows 10 asks for rows 21
                            // through 30.
                            Response.Write(Bll.SelectAll(where, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        else
                        {
                            string value = Request["value"].ToString();
                            // ASP.NET has already decoded request values, so this second decode
                            // turns any remaining escapes such as %25 or + into characters. A
                            // literal plus typed by the user therefore becomes a space.
                            value = Server.UrlDecode(value);
                            string id = Request["ID"].ToString();
                            // The pattern has % on both sides, so a value of Li matches any
                            // contact name that contains Li anywhere.
                            string where = " LianXiRenMingCheng like '%" + SqlValue(value) + "%' and  KeHuBianHao = '" + SqlValue(id) + "'";

                            Response.Write(Bll.SelectAll(where, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        // Response.End aborts the rest of the request, so the break after it is
                        // never reached.
                        Response.End();

                        break;
                    case "Add":
                        // The customer number comes from khbh here, not from ID as in the paging
                        // branch.
                        string khbh =Request["khbh"].ToString();
                        // The second argument to SelectAdd is generated on the server by NewNumber
                        // and never taken from the request.
                        string xuhao = Common.PublicMethod.NewNumber();
                        string LxrMingCheng = Request["lxrmc"].ToString();
                        string YwMingCheng = Request["ywmc"].ToString();
                        // SuoShuQuYu is always sent empty, and so is Fuzeren below; the request
                        // never supplies them.
                        string SuoShuQuYu = "";
                        string XingBie = Request["xb"].ToString();
                        // Only zw, jcdj, hf and dhlx are optional and default to empty. Every
                        // other field must be present, or ToString on the missing value throws
                        // before anything is saved.
                        string ZhiWei = Request["zw"]==null?"":Request["zw"].ToString();
                        string JingChengDengJi = Request["jcdj"] == null ? "" : Request["jcdj"].ToString();
                        string HunFou = Request["hf"] == null ? "" : Request["hf"].ToString();
                        string DianHuaLeiXing = Request["dhlx"] == null ? "" : Request["dhlx"].ToString();
                        string DianHuaHaoMa = Request["dhhm"].ToString();
                        string ChuShengRiQi = Request["csrq"].ToString();
                        string ChuanZhen = Request["cz"].ToString();
                        string QQ = Request["QQ"].ToString();
                        string MSN = Request["MSN"].ToString();
                        string YouXiang =Request["yx"].ToString();
                        string AiHao = Request["ah"].ToString();
                        string BeiZhu = Request["bz"].ToString();
                        string Fuzeren ="";

                        // Each field is URL-decoded once more, with the same plus-to-space effect
                        // as in the paging branch.
                        LxrMingCheng=Server.UrlDecode(LxrMingCheng);
                        YwMingCheng=Server.UrlDecode(YwMingCheng);
                        XingBie=Server.UrlDecode(XingBie);
                        ZhiWei=Server.UrlDecode(ZhiWei);
                        JingChengDengJi=Server.UrlDecode(JingChengDengJi);
                        HunFou=Server.UrlDecode(HunFou);
                        DianHuaLeiXing=Server.UrlDecode(DianHuaLeiXing);
                        DianHuaHaoMa=Server.UrlDecode(DianHuaHaoMa);
                        ChuShengRiQi=Server.UrlDecode(ChuShengRiQi);
                        ChuanZhen=Server.UrlDecode(ChuanZhen);
                        QQ=Server.UrlDecode(QQ);
                        MSN=Server.UrlDecode(MSN);
                        YouXiang=Server.UrlDecode(YouXiang);
                        AiHao=Server.UrlDecode(AiHao);
                        // Line breaks are removed so the remark is stored as one line. "\r\n" is
                        // replaced first and lone "\r" and "\n" after, so "a\r\nb\nc" becomes
                        // "abc".
                        BeiZhu = Server.UrlDecode(BeiZhu).ToString().Replace("\r\n", "").Replace("\r", "").Replace("\n", "");

                        BLL.RENDATIX_B_Contact Bll1 = new BLL.RENDATIX_B_Contact();
                        // The result is compared as text, so success requires its ToString to be
                        // exactly True; False or any other text reports failed.
                        string strzj =Bll1.SelectAdd(khbh, xuhao, LxrMingCheng, YwMingCheng, SuoShuQuYu, XingBie, ZhiWei, JingChengDengJi, HunFou, DianHuaLeiXing, DianHuaHaoMa, ChuShengRiQi, ChuanZhen, QQ, MSN, YouXiang, AiHao, BeiZhu, Fuzeren).ToString();
                        if (strzj == "True")
                        {
                            // Clients get a plain word rather than JSON, and must match the exact
                            // text sucess.
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                        
                        break;
                    // Update reads the same fields as Add, keyed by LxrId, but without a customer
                    // number, a generated number or Fuzeren.
                    case "Update":
                        string LxrID = Request["LxrId"].ToString();
                        string LxrMingC = Request["lxrmc"].ToString();
                        string YwMingC = Request["ywmc"].ToString();
                        string SuoShuQuY = "";
                        string XingB = Request["xb"].ToString();
                        string ZhiW = Request["zw"]==null?"":Request["zw"].ToString();
                        string JingChengDengJ = Request["jcdj"] == null ? "" : Request["jcdj"].ToString();
                        string HunFo = Request["hf"] == null ? "" : Request["hf"].ToString();
                        string DianHuaLeiXin = Request["dhlx"] == null ? "" : Request["dhlx"].ToString();
                        string DianHuaHaoMa1 = Request["dhhm"].ToString();
                        string ChuShengRiQ = Request["csrq"].ToString();
                        string ChuanZhe = Request["cz"].ToString();
                        string QQ1 = Request["QQ"].ToString();
                        string MSN1 = Request["MSN"].ToString();
                        string YouXian = Request["yx"].ToString();
                        string AiHa = Request["ah"].ToString();
                        string BeiZh = Request["bz"].ToString();

                        LxrMingC=Server.UrlDecode(LxrMingC);
                        YwMingC=Server.UrlDecode(YwMingC);
                        XingB=Server.UrlDecode(XingB);
                        ZhiW=Server.UrlDecode(ZhiW);
                        JingChengDengJ=Server.UrlDecode(JingChengDengJ);
                        HunFo=Server.UrlDecode(HunFo);
                        DianHuaLeiXin=Server.UrlDecode(DianHuaLeiXin);
                        DianHuaHaoMa1=Server.UrlDecode(DianHuaHaoMa1);
                        ChuShengRiQ=Server.UrlDecode(ChuShengRiQ);
                        ChuanZhe=Server.UrlDecode(ChuanZhe);
                        QQ1=Server.UrlDecode(QQ1);
                        MSN1=Server.UrlDecode(MSN1);
                        YouXian=Server.UrlDecode(YouXian);
                        AiHa=Server.UrlDecode(AiHa);
                        BeiZh=Server.UrlDecode(BeiZh).Replace("\r\n", "").Replace("\r", "").Replace("\n", "");

                        BLL.RENDATIX_B_Contact Bll2 = new BLL.RENDATIX_B_Contact();
                        // The value SelectUpdate returns is compared directly with the text True.
                        string strup = Bll2.SelectUpdate(LxrID, LxrMingC, YwMingC, SuoShuQuY, XingB, ZhiW, JingChengDengJ, HunFo, DianHuaLeiXin, DianHuaHaoMa1, ChuShengRiQ, ChuanZhe, QQ1, MSN1, YouXian, AiHa, BeiZh);
                        if (strup == "True")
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
                        // In this branch ID names the contact to delete, whereas in the paging
                        // branch the same parameter carries the customer number.
                        string LxrID1 = Request["ID"].ToString();

                        BLL.RENDATIX_B_Contact Bll3 = new BLL.RENDATIX_B_Contact();
                        string strde = Bll3.Delete(LxrID1).ToString();
                        if (strde == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                        break;
                    // jcdj and lxrzt differ only in the JSON file they read. The leading slash
                    // makes MapPath resolve from the site root, not from this handler's folder.
                    case "jcdj":
                        Response.Clear();
                        BLL.RENDATIX_B_Management Bllzt = new BLL.RENDATIX_B_Management();
                        Response.Write(Bllzt.getDictionary(Server.MapPath("/Json/jcdj.json")));
                        Response.End();
                        break;
                    case "lxrzt":
                        Response.Clear();
                        BLL.RENDATIX_B_Management Bllzt1 = new BLL.RENDATIX_B_Management();
                        Response.Write(Bllzt1.getDictionary(Server.MapPath("/Json/lxrzt.json")));
                        Response.End();
                        break;
                    // Any Method value not listed above is answered with error rather than an
                    // exception.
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
        /// Doubles every single quote, so O'Neil becomes O''Neil inside a quoted SQL literal. Null
        /// stays null, which string concatenation turns into an empty string.
        /// </summary>
        private static string SqlValue(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

    }
}
