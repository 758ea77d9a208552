/*
 * Serves one endpoint that reads a method request parameter and answers client calls about
 * customer records, areas, apply requests and dictionary lists. It writes plain reply words or
 * business-layer output straight to the response. Each branch builds a filter or a model from
 * request values, hands it to a business object, writes the result and ends the response, so no
 * page markup follows. Filters depend on the shared Edition value, decrypted once from
 * configuration; when it equals "0", list and count queries gain a ServiceID clause built from the
 * decrypted srvid parameter. Paging branches turn page and rows into an inclusive row range before
 * calling the list methods.
 */
namespace CRMSYS.Handlers.CustomerInformation.PublicManagement
{
    using BLL;
    using BLL.Area;
    using Common;
    using Model;
    using System;
    using System.Configuration;
    using System.Web.UI;

    /// <summary>
    /// Page subclass used only as a request dispatcher: all work happens in Page_Load, and no
    /// controls or view state are involved.
    /// </summary>
    public class PublicMg : Page
    {
        /// <summary>
        /// Decrypted once when the type is first used, then shared by every request in the
        /// application domain, so a changed Edition setting is only seen after the application
        /// restarts. List and count branches compare it with "0" to decide whether queries are
        /// scoped to one ServiceID. CheckName, CheckPhone, the add branches and addposi pass it on
        /// to the business layer instead.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal built by
        /// concatenation; for example O'Neil becomes O''Neil. A null input comes back as null, and
        /// concatenating null adds no text, giving ServiceID = '' in the filter.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value == null) ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Picks the case named by method, runs it and ends the response inside that case.
        /// Request[...] searches the query string, form, cookies and server variables, while
        /// Request.Form reads only posted fields, so the two lookups are not interchangeable. Any
        /// parameter read with a bare ToString() is required: if it is absent the indexer returns
        /// null and the call throws before anything is written.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Locals are declared once and shared by the cases; each case assigns the ones it uses
            // before reading them.
            int pageSize;
            int pageIndex;
            RENDATIX_B_Management management;
            string userId;
            string serviceId;
            string where;
            RENDATIX_B_Area area;
            string keyword;
            string parentId;
            RENDATIX_M_Management modle;
            string strId;
            string countryName;
            string provinceName;
            string cityName;
            string districtName;
            string creatorId;
            string name;
            bool flag;
            string strGh;
            RENDATIX_B_GhApply apply;
            string customerId;
            string applyUser;
            string applyText;
            string applyResult;
            string mobilePhone;
            string telephone;
            string ids;
            string id;
            RENDATIX_B_DataDictionary dictionary;
            // A request without method throws here. A method that matches no case writes nothing
            // from this handler and does not end the response.
            string method = Request["method"].ToString();
            switch (method)
            {
                case "All":
                    // Page "0" is treated as page 1. The range passed on is inclusive and
                    // one-based: page 3 with rows 20 gives start (3-1)*20+1 = 41 and end 3*20 =
                    // 60, and page 0 with rows 10 gives 1 to 10. A non-numeric page or rows value
                    // throws in Convert.ToInt32.
                    pageIndex = (Request["page"].ToString() == "0") ? 1 : Convert.ToInt32(Request["page"].ToString());
                    pageSize = Convert.ToInt32(Request["rows"].ToString());
                    management = new RENDATIX_B_Management();
                    // Clear discards anything already buffered, so only the list output reaches
                    // the client.
                    base.Response.Clear();
                    // Only the presence of the where parameter matters; its value is never read.
                    // Absent means the plain list for the scope, present means a keyword search.
                    if (Request["where"] == null)
                    {
                        userId = Request["userid"].ToString();
                        // srvid arrives encrypted and goes through the same decrypt helper as the
                        // Edition setting; in this branch it is required even when Edition is not
                        // "0".
                        serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        where = "";
                        // Both filters keep rows with KeHuSuoShu '1' and TrueorFalse '0'; the "0"
                        // edition also limits them to the caller's ServiceID, escaped before it is
                        // embedded.
                        if (Edition == "0")
                        {
                            where = " KeHuSuoShu='1' and TrueorFalse = '0' and ServiceID = '" + EscapeSql(serviceId) + "' ";
                        }
                        else
                        {
                            where = " KeHuSuoShu='1' and TrueorFalse = '0'";
                        }
                        base.Response.Write(management.GetGhList(where, "", ((pageIndex - 1) * pageSize) + 1, pageIndex * pageSize));
                    }
                    else
                    {
                        // The keyword comes only from the posted khname field and is not
                        // concatenated into the filter. The filter refers to it as @name, and the
                        // keyword travels as a separate argument, matched as a substring of
                        // KeHuMingCheng or Contact.
                        keyword = Request.Form["khname"].ToString();
                        serviceId = "";
                        where = "";
                        if (Edition == "0")
                        {
                            // In search mode srvid is only read in the "0" edition, so other
                            // editions can omit it here.
                            serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                            where = " KeHuSuoShu='1' and TrueorFalse = '0' and ServiceID = '" + EscapeSql(serviceId) + "' and (KeHuMingCheng like '%'+@name+'%' or Contact like '%'+@name+'%')";
                        }
                        else
                        {
                            where = " KeHuSuoShu='1' and TrueorFalse = '0' and (KeHuMingCheng like '%'+@name+'%' or Contact like '%'+@name+'%')";
                        }
                        base.Response.Write(management.GetGhList(where, "", ((pageIndex - 1) * pageSize) + 1, pageIndex * pageSize, keyword));
                    }
                    // Response.End stops page processing at once, so the break after it is not
                    // reached in practice and no later page output is appended to the list.
                    base.Response.End();
                    break;
                case "loadZone":
                    area = new RENDATIX_B_Area();
                    // Without contry, the top level is listed with "0" passed as the parent. With
                    // it, for example contry=12, the filter becomes ParentID='12' and 12 is also
                    // passed as the parent.
                    if (Request["contry"] == null)
                    {
                        base.Response.Write(area.GetList("", "0"));
                    }
                    else
                    {
                        parentId = Request["contry"].ToString();
                        base.Response.Write(area.GetList("ParentID='" + EscapeSql(parentId) + "'", parentId));
                    }
                    base.Response.End();
                    break;
                case "Add":
                    modle = new RENDATIX_M_Management();
                    base.Response.Clear();
                    // The decrypted strid becomes both the new record's ServiceID and the scope
                    // for the duplicate-name check below.
                    strId = Common.DESEncrypt.Decrypt(Request["strid"].ToString());
                    // Each add takes a fresh number from NewNumber for KeHuBianHao.
                    modle.KeHuBianHao = Common.PublicMethod.NewNumber();
                    // This branch stores KeHuSuoShu "1", the value the All and GhApply lists
                    // filter on, so the new record shows there. Addkh stores "0", the value the
                    // count branch filters on.
                    modle.KeHuSuoShu = "1";
                    // Fields read through a null check default to empty text when the form omits
                    // them. The others are required and throw if missing.
                    modle.KeHuMingCheng = (Request.Form["uKeHuMingCheng"] == null) ? "" : Request.Form["uKeHuMingCheng"].ToString();
                    modle.Contact = Request.Form["ulxr"].ToString();
                    modle.DianHuaHaoMa = Request.Form["uDianHuaHaoMa"].ToString();
                    modle.KeHuDiZhi = Request.Form["uKeHuDiZhi"].ToString();
                    area = new RENDATIX_B_Area();
                    // Each of the four posted area ids is turned into its name, and the names are
                    // joined with commas in country, province, city, district order; ids whose
                    // names are A, B, C and D give "A,B,C,D". Whatever GetAreaName returns goes in
                    // as-is, so the stored text always has three commas.
                    countryName = area.GetAreaName(Request.Form["ukhguo"].ToString());
                    provinceName = area.GetAreaName(Request.Form["ukhsheng"].ToString());
                    cityName = area.GetAreaName(Request.Form["ukhshi"].ToString());
                    districtName = area.GetAreaName(Request.Form["ukhqu"].ToString());
                    modle.KeHuQuYu = countryName + "," + provinceName + "," + cityName + "," + districtName;
                    modle.KeHuDengJi = (Request.Form["ukhdj"] == null) ? "" : Request.Form["ukhdj"].ToString();
                    modle.KeHuLaiYuan = (Request.Form["ukhly"] == null) ? "" : Request.Form["ukhly"].ToString();
                    modle.YouBian = Request.Form["uYouBian"].ToString();
                    modle.DianHuaLeiXing = (Request.Form["udhlx"] == null) ? "" : Request.Form["udhlx"].ToString();
                    modle.ChuanZhen = Request.Form["uChuanZhen"].ToString();
                    modle.QQ = Request.Form["uQQ"].ToString();
                    modle.MSN = Request.Form["uMSN"].ToString();
                    modle.YouXiang = Request.Form["uYouXiang"].ToString();
                    modle.ZhuangTai = (Request.Form["ukhzt"] == null) ? "" : Request.Form["ukhzt"].ToString();
                    modle.KeHuYouXianJi = (Request.Form["ukhyxj"] == null) ? "" : Request.Form["ukhyxj"].ToString();
                    modle.KeHuXinYuDu = (Request.Form["ukhxyd"] == null) ? "" : Request.Form["ukhxyd"].ToString();
                    modle.ServiceID = strId;
                    modle.Sex = Request.Form["ukhsex"].ToString();
                    modle.Beizhu = Request.Form["ukhbeizhu"].ToString();
                    management = new RENDATIX_B_Management();
                    // The name check runs before insertion with the same Edition and decrypted
                    // strid. The reply is exactly one of "exists", "success" or "failed", and Add
                    // is only called when the name is not found.
                    if (management.CheckName(modle.KeHuMingCheng, Edition, strId))
                    {
                        base.Response.Write("exists");
                    }
                    else if (management.Add(modle))
                    {
                        base.Response.Write("success");
                    }
                    else
                    {
                        base.Response.Write("failed");
                    }
                    base.Response.End();
                    break;
                case "Addkh":
                    // Same flow as Add, but this branch stores KeHuSuoShu "0" and records the
                    // userid value as ChuangJianRen. It also requires uKeHuMingCheng rather than
                    // defaulting it to empty.
                    base.Response.Clear();
                    modle = new RENDATIX_M_Management();
                    strId = Common.DESEncrypt.Decrypt(Request["strid"].ToString());
                    creatorId = Request["userid"].ToString();
                    modle.KeHuBianHao = Common.PublicMethod.NewNumber();
                    modle.KeHuSuoShu = "0";
                    modle.KeHuMingCheng = Request.Form["uKeHuMingCheng"].ToString();
                    modle.Contact = Request.Form["ulxr"].ToString();
                    modle.DianHuaHaoMa = Request.Form["uDianHuaHaoMa"].ToString();
                    area = new RENDATIX_B_Area();
                    countryName = area.GetAreaName(Request.Form["ukhguo"].ToString());
                    provinceName = area.GetAreaName(Request.Form["ukhsheng"].ToString());
                    cityName = area.GetAreaName(Request.Form["ukhshi"].ToString());
                    districtName = area.GetAreaName(Request.Form["ukhqu"].ToString());
                    modle.KeHuQuYu = countryName + "," + provinceName + "," + cityName + "," + districtName;
                    modle.KeHuDiZhi = Request.Form["uKeHuDiZhi"].ToString();
                    modle.KeHuDengJi = (Request.Form["ukhdj"] == null) ? "" : Request.Form["ukhdj"].ToString();
                    modle.KeHuLaiYuan = (Request.Form["ukhly"] == null) ? "" : Request.Form["ukhly"].ToString();
                    modle.YouBian = Request.Form["uYouBian"].ToString();
                    modle.DianHuaLeiXing = (Request.Form["udhlx"] == null) ? "" : Request.Form["udhlx"].ToString();
                    modle.ChuanZhen = Request.Form["uChuanZhen"].ToString();
                    modle.QQ = Request.Form["uQQ"].ToString();
                    modle.MSN = Request.Form["uMSN"].ToString();
                    modle.YouXiang = Request.Form["uYouXiang"].ToString();
                    modle.ZhuangTai = (Request.Form["ukhzt"] == null) ? "" : Request.Form["ukhzt"].ToString();
                    modle.KeHuYouXianJi = (Request.Form["ukhyxj"] == null) ? "" : Request.Form["ukhyxj"].ToString();
                    modle.KeHuXinYuDu = (Request.Form["ukhxyd"] == null) ? "" : Request.Form["ukhxyd"].ToString();
                    modle.ServiceID = strId;
                    modle.ChuangJianRen = creatorId;
                    modle.Sex = Request.Form["ukhsex"].ToString();
                    modle.Beizhu = Request.Form["ukhbeizhu"].ToString();
                    management = new RENDATIX_B_Management();
                    if (management.CheckName(modle.KeHuMingCheng, Edition, strId))
                    {
                        base.Response.Write("exists");
                    }
                    else if (management.Add(modle))
                    {
                        base.Response.Write("success");
                    }
                    else
                    {
                        base.Response.Write("failed");
                    }
                    base.Response.End();
                    break;
                case "GetByID":
                    management = new RENDATIX_B_Management();
                    base.Response.Clear();
                    // The id is passed on without decryption, and the business layer's output is
                    // written unchanged.
                    id = Request["id"].ToString();
                    base.Response.Write(management.GetByID(id));
                    base.Response.End();
                    break;
                case "count":
                    base.Response.Clear();
                    management = new RENDATIX_B_Management();
                    userId = Request["userid"].ToString();
                    serviceId = "";
                    where = "KeHuSuoShu='0' and TrueorFalse = '0' and datediff(month,TimeStr,getdate())=0";
                    if (Edition == "0")
                    {
                        // srvid is only required in the "0" edition; the ServiceID clause is
                        // appended to the month filter rather than replacing it.
                        serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        where = where + "  and ServiceID = '" + EscapeSql(serviceId) + "' ";
                    }
                    base.Response.Write(management.GetRecordCount(where));
                    base.Response.End();
                    break;
                case "GetByName":
                    management = new RENDATIX_B_Management();
                    base.Response.Clear();
                    // The name is passed raw; the lookup and its output format belong to
                    // GetByName.
                    name = Request["name"].ToString();
                    base.Response.Write(management.GetByName(name));
                    base.Response.End();
                    break;
                case "Update":
                    modle = new RENDATIX_M_Management();
                    management = new RENDATIX_B_Management();
                    // The stored record is loaded by the posted Hukhid first and the posted fields
                    // then overwrite it. Fields not assigned here, such as ServiceID, KeHuBianHao
                    // and ChuangJianRen, keep their stored values, and KeHuSuoShu is set to "1"
                    // whatever it was.
                    modle = management.GetModel(Request.Form["Hukhid"].ToString());
                    modle.KeHuSuoShu = "1";
                    modle.KeHuMingCheng = Request.Form["uKeHuMingCheng"].ToString();
                    modle.Contact = Request.Form["ulxr"].ToString();
                    modle.DianHuaHaoMa = Request.Form["uDianHuaHaoMa"].ToString();
                    modle.KeHuDiZhi = Request.Form["uKeHuDiZhi"].ToString();
                    area = new RENDATIX_B_Area();
                    countryName = area.GetAreaName(Request.Form["ukhguo"].ToString());
                    provinceName = area.GetAreaName(Request.Form["ukhsheng"].ToString());
                    cityName = area.GetAreaName(Request.Form["ukhshi"].ToString());
                    districtName = area.GetAreaName(Request.Form["ukhqu"].ToString());
                    modle.KeHuQuYu = countryName + "," + provinceName + "," + cityName + "," + districtName;
                    modle.KeHuDengJi = (Request.Form["ukhdj"] == null) ? "" : Request.Form["ukhdj"].ToString();
                    modle.KeHuLaiYuan = (Request.Form["ukhly"] == null) ? "" : Request.Form["ukhly"].ToString();
                    modle.YouBian = Request.Form["uYouBian"].ToString();
                    modle.DianHuaLeiXing = (Request.Form["udhlx"] == null) ? "" : Request.Form["udhlx"].ToString();
                    modle.ChuanZhen = Request.Form["uChuanZhen"].ToString();
                    modle.QQ = Request.Form["uQQ"].ToString();
                    modle.MSN = Request.Form["uMSN"].ToString();
                    modle.YouXiang = Request.Form["uYouXiang"].ToString();
                    modle.ZhuangTai = (Request.Form["ukhzt"] == null) ? "" : Request.Form["ukhzt"].ToString();
                    modle.KeHuYouXianJi = (Request.Form["ukhyxj"] == null) ? "" : Request.Form["ukhyxj"].ToString();
                    modle.KeHuXinYuDu = (Request.Form["ukhxyd"] == null) ? "" : Request.Form["ukhxyd"].ToString();
                    modle.Sex = Request.Form["ukhsex"].ToString();
                    modle.Beizhu = Request.Form["ukhbeizhu"].ToString();
                    // Clear runs after the update call, so only the reply word reaches the client.
                    flag = management.UpdateGh(modle);
                    base.Response.Clear();
                    if (flag)
                    {
                        base.Response.Write("success");
                    }
                    else
                    {
                        base.Response.Write("failed");
                    }
                    base.Response.End();
                    break;
                case "ToKh":
                    // ID and User go straight to ToKehu. Client code must match the reply words
                    // exactly as written in this branch.
                    strGh = Request["ID"].ToString();
                    userId = Request["User"].ToString();
                    management = new RENDATIX_B_Management();
                    if (management.ToKehu(strGh, userId))
                    {
                        base.Response.Write("sucess");
                    }
                    else
                    {
                        base.Response.Write("failed");
                    }
                    base.Response.End();
                    break;
                case "MoreToKh":
                    // IDS is passed as one string; splitting it into records is left to
                    // MoreToKehu.
                    strGh = Request["IDS"].ToString();
                    userId = Request["User"].ToString();
                    management = new RENDATIX_B_Management();
                    if (management.MoreToKehu(strGh, userId))
                    {
                        base.Response.Write("success");
                    }
                    else
                    {
                        base.Response.Write("failed");
                    }
                    base.Response.End();
                    break;
                case "MoreToGh":
                    // Same shape as MoreToKh, but the ids go to MoreToGh with the same User value.
                    strGh = Request["IDS"].ToString();
                    userId = Request["User"].ToString();
                    management = new RENDATIX_B_Management();
                    if (management.MoreToGh(strGh, userId))
                    {
                        base.Response.Write("success");
                    }
                    else
                    {
                        base.Response.Write("failed");
                    }
                    base.Response.End();
                    break;
                case "GhApply":
                    // Paging works as in All: page "0" maps to 1, and the range is computed the
                    // same way.
                    pageIndex = (Request["page"].ToString() == "0") ? 1 : Convert.ToInt32(Request["page"].ToString());
                    pageSize = Convert.ToInt32(Request["rows"].ToString());
                    apply = new RENDATIX_B_GhApply();
                    base.Response.Clear();
                    if (Request["where"] == null)
                    {
                        // The filters match the All branch, but the listing comes from the apply
                        // object's GetGhListByPageJson.
                        userId = Request["userid"].ToString();
                        where = "";
                        if (Edition == "0")
                        {
                            serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                            where = " KeHuSuoShu='1'  and TrueorFalse = '0' and ServiceID = '" + EscapeSql(serviceId) + "' ";
                        }
                        else
                        {
                            where = " KeHuSuoShu='1' and TrueorFalse = '0'";
                        }
                        base.Response.Write(apply.GetGhListByPageJson(where, "", ((pageIndex - 1) * pageSize) + 1, pageIndex * pageSize));
                    }
                    else
                    {
                        keyword = Request.Form["khname"].ToString();
                        where = " (KeHuMingCheng like'%'+@name+'%' or Contact like '%'+@name+'%') and KeHuSuoShu='1'  and TrueorFalse = '0'";
                        if (Edition == "0")
                        {
                            serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                            where = " KeHuSuoShu='1'  and TrueorFalse = '0' and ServiceID = '" + EscapeSql(serviceId) + "'  and (KeHuMingCheng like '%'+@name+'%' or Contact like '%'+@name+'%')";
                        }
                        base.Response.Write(apply.GetGhListByPageJson(where, "", ((pageIndex - 1) * pageSize) + 1, pageIndex * pageSize, keyword));
                    }
                    base.Response.End();
                    break;
                case "CheckApply":
                    pageIndex = (Request["page"].ToString() == "0") ? 1 : Convert.ToInt32(Request["page"].ToString());
                    pageSize = Convert.ToInt32(Request["rows"].ToString());
                    apply = new RENDATIX_B_GhApply();
                    base.Response.Clear();
                    // Without cusid nothing is written between Clear and End, so the client
                    // receives an empty body rather than an empty list.
                    if (Request["cusid"] != null)
                    {
                        customerId = Request["cusid"].ToString();
                        base.Response.Write(apply.GetListApplyUser(customerId, "", ((pageIndex - 1) * pageSize) + 1, pageIndex * pageSize));
                    }
                    base.Response.End();
                    break;
                case "zhipai":
                    apply = new RENDATIX_B_GhApply();
                    applyUser = Request["user"].ToString();
                    strGh = Request["id"].ToString();
                    // Whatever distributeGh returns is written as-is, with no mapping to a reply
                    // word.
                    base.Response.Write(apply.distributeGh(applyUser, strGh));
                    base.Response.End();
                    break;
                case "ToSq":
                    strGh = Request["ID"].ToString();
                    applyText = Request["SQ"].ToString();
                    applyUser = Request["user"].ToString();
                    // These values were already URL-decoded once when the request was parsed, so
                    // they are decoded a second time; text the client encoded twice, such as
                    // %2520, arrives as a space.
                    strGh = base.Server.UrlDecode(strGh);
                    applyText = base.Server.UrlDecode(applyText);
                    applyUser = base.Server.UrlDecode(applyUser);
                    apply = new RENDATIX_B_GhApply();
                    // An existing apply for the same ID and user stops here with "exists", so
                    // Add_SQ is only reached for a new pair.
                    if (apply.Apply_check(strGh, applyUser))
                    {
                        base.Response.Write("exists");
                    }
                    else
                    {
                        applyResult = apply.Add_SQ(strGh, applyText, applyUser).ToString();
                        // The add result is compared as text. Only a value whose ToString is
                        // exactly "True" counts as success; anything else, including "true", gives
                        // "failed".
                        if (applyResult == "True")
                        {
                            base.Response.Write("sucess");
                        }
                        else
                        {
                            base.Response.Write("failed");
                        }
                    }
                    base.Response.End();
                    break;
                case "UpdateKh":
                    modle = new RENDATIX_M_Management();
                    management = new RENDATIX_B_Management();
                    // Works like Update, except that Sex and Beizhu are not assigned, so they keep
                    // their stored values. KeHuSuoShu is still set to "1".
                    modle = management.GetModel(Request.Form["Hukhid"].ToString());
                    modle.KeHuSuoShu = "1";
                    modle.KeHuMingCheng = Request.Form["uKeHuMingCheng"].ToString();
                    modle.Contact = Request.Form["ulxr"].ToString();
                    modle.DianHuaHaoMa = Request.Form["uDianHuaHaoMa"].ToString();
                    modle.KeHuDiZhi = Request.Form["uKeHuDiZhi"].ToString();
                    area = new RENDATIX_B_Area();
                    countryName = area.GetAreaName(Request.Form["ukhguo"].ToString());
                    provinceName = area.GetAreaName(Request.Form["ukhsheng"].ToString());
                    cityName = area.GetAreaName(Request.Form["ukhshi"].ToString());
                    districtName = area.GetAreaName(Request.Form["ukhqu"].ToString());
                    modle.KeHuQuYu = countryName + "," + provinceName + "," + cityName + "," + districtName;
                    modle.KeHuDengJi = (Request.Form["ukhdj"] == null) ? "" : Request.Form["ukhdj"].ToString();
                    modle.KeHuLaiYuan = (Request.Form["ukhly"] == null) ? "" : Request.Form["ukhly"].ToString();
                    modle.YouBian = Request.Form["uYouBian"].ToString();
                    modle.DianHuaLeiXing = (Request.Form["udhlx"] == null) ? "" : Request.Form["udhlx"].ToString();
                    modle.ChuanZhen = Request.Form["uChuanZhen"].ToString();
                    modle.QQ = Request.Form["uQQ"].ToString();
                    modle.MSN = Request.Form["uMSN"].ToString();
                    modle.YouXiang = Request.Form["uYouXiang"].ToString();
                    modle.ZhuangTai = (Request.Form["ukhzt"] == null) ? "" : Request.Form["ukhzt"].ToString();
                    modle.KeHuYouXianJi = (Request.Form["ukhyxj"] == null) ? "" : Request.Form["ukhyxj"].ToString();
                    modle.KeHuXinYuDu = (Request.Form["ukhxyd"] == null) ? "" : Request.Form["ukhxyd"].ToString();
                    flag = management.UpdateGh(modle);
                    base.Response.Clear();
                    if (flag)
                    {
                        base.Response.Write("success");
                    }
                    else
                    {
                        base.Response.Write("failed");
                    }
                    base.Response.End();
                    break;
                case "CheckName":
                    management = new RENDATIX_B_Management();
                    name = Request["name"].ToString();
                    // srvid is decrypted unconditionally here, so it is required in every edition.
                    // Edition is passed alongside, and the business layer decides whether the
                    // service scope applies.
                    serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    if (management.CheckName(name, Edition, serviceId))
                    {
                        base.Response.Write("exists");
                    }
                    else
                    {
                        base.Response.Write("noexists");
                    }
                    base.Response.End();
                    break;
                case "CheckPhone":
                    management = new RENDATIX_B_Management();
                    // mbphone must be present but may be empty; an empty value passes through as
                    // empty text.
                    mobilePhone = (Request["mbphone"].ToString() == "") ? "" : Request["mbphone"].ToString();
                    telephone = Request["telephone"].ToString();
                    serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    // Phone numbers are checked the same way as names: "exists" when CheckPhone
                    // reports a match for this edition and service, otherwise "noexists".
                    if (management.CheckPhone(mobilePhone, telephone, Edition, serviceId))
                    {
                        base.Response.Write("exists");
                    }
                    else
                    {
                        base.Response.Write("noexists");
                    }
                    base.Response.End();
                    break;
                case "Getareaid":
                    area = new RENDATIX_B_Area();
                    // Without areaname the body is empty; otherwise the id lookup's result is
                    // written unchanged.
                    if (Request["areaname"] != null)
                    {
                        base.Response.Write(area.GetAreaID(Request["areaname"].ToString()));
                    }
                    else
                    {
                        base.Response.Write("");
                    }
                    base.Response.End();
                    break;
                case "Deletelist":
                    management = new RENDATIX_B_Management();
                    ids = Request["IDS"].ToString();
                    // Failure replies "error" here rather than "failed", so callers of this method
                    // must test for that word.
                    if (management.DeGhList(ids))
                    {
                        base.Response.Write("success");
                    }
                    else
                    {
                        base.Response.Write("error");
                    }
                    base.Response.End();
                    break;
                case "ukhdj":
                    dictionary = new RENDATIX_B_DataDictionary();
                    // Each dictionary branch decrypts its id, passes it to one getter and writes
                    // the getter's result unchanged; only the getter differs between these cases.
                    id = Common.DESEncrypt.Decrypt(Request["id"].ToString());
                    base.Response.Write(dictionary.GetCustomerLevel(id));
                    base.Response.End();
                    break;
                case "ukhly":
                    dictionary = new RENDATIX_B_DataDictionary();
                    id = Common.DESEncrypt.Decrypt(Request["id"].ToString());
                    base.Response.Write(dictionary.GetClientBase(id));
                    base.Response.End();
                    break;
                case "udhlx":
                    dictionary = new RENDATIX_B_DataDictionary();
                    id = Common.DESEncrypt.Decrypt(Request["id"].ToString());
                    base.Response.Write(dictionary.GetCallType(id));
                    base.Response.End();
                    break;
                case "ukhzt":
                    dictionary = new RENDATIX_B_DataDictionary();
                    id = Common.DESEncrypt.Decrypt(Request["id"].ToString());
                    base.Response.Write(dictionary.GetCustomerStatus(id));
                    base.Response.End();
                    break;
                case "ukhyxj":
                    dictionary = new RENDATIX_B_DataDictionary();
                    id = Common.DESEncrypt.Decrypt(Request["id"].ToString());
                    base.Response.Write(dictionary.GetCustomerPriority(id));
                    base.Response.End();
                    break;
                case "ukhxyd":
                    dictionary = new RENDATIX_B_DataDictionary();
                    id = Common.DESEncrypt.Decrypt(Request["id"].ToString());
                    base.Response.Write(dictionary.GetCustomerCreditDegree(id));
                    base.Response.End();
                    break;
                case "ukhposition":
                    dictionary = new RENDATIX_B_DataDictionary();
                    id = Common.DESEncrypt.Decrypt(Request["id"].ToString());
                    base.Response.Write(dictionary.GetPsotion(id));
                    base.Response.End();
                    break;
                case "addposi":
                    base.Response.Clear();
                    // The posted name, the decrypted srvid and the shared Edition all go to
                    // addPosition, and its result is written unchanged after the buffer is
                    // cleared.
                    name = Request["name"].ToString();
                    serviceId = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    dictionary = new RENDATIX_B_DataDictionary();
                    base.Response.Write(dictionary.addPosition(name, serviceId, Edition));
                    base.Response.End();
                    break;
            }
        }
    }
}
