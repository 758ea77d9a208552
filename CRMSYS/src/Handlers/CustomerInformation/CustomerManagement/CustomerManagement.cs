/*
 * Serves as a text endpoint for the customer pages: Page_Load reads the required "Method"
 * parameter, and a switch runs one handler that writes a single reply and then ends the response.
 * List handlers build a SQL WHERE fragment from request values and pass it, with a row range, to
 * RENDATIX_B_Management or a user or area lookup class. Write handlers fill a model or pass IDs to
 * the same business class and reply "sucess" or "failed". Every case reads the shared static
 * Edition; when it is "0", queries are limited to the service ID decrypted from the request.
 * SqlText doubles single quotes in values that are put inside quoted SQL literals.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using BLL;
using Model;
using System.Runtime.Serialization.Json;
using Common;

namespace CRMSYS.Handlers.CustomerInformation.CustomerManagement
{
    public class CustomerManagement : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Nothing is rendered from markup: every branch, including the default, clears or writes
        /// the response and ends it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // "Method" must be present: on a null value ToString throws before any case runs, and
            // an unknown value falls through to the "error" reply.
            String method = Request.Params["Method"].ToString();
            switch (method)
            {
                case "All":
                    #region All
                    // A page of "0" is treated as page 1, and any other value must parse as an
                    // integer. "rows" is required too, with no default.
                    int page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows = Convert.ToInt32(Request["rows"].ToString());
                    BLL.RENDATIX_B_Management SelectALL = new BLL.RENDATIX_B_Management();
                    // Clearing first keeps any buffered output out of the reply, so the client
                    // gets only what SelectAll returns.
                    Response.Clear();
                    //将全部客户信息返回给客户端
                    //如果Request["where"]为空则为获得全部数据
                    if (Request["where"] == null)
                    {
                        // The user ID is quoted in the filter, so its single quotes are doubled
                        // before use.
                        string userid = SqlText(Request["userid"].ToString());
                        string serviceID = "";
                        string strwhere = "";
                        // Edition "0" adds service scoping, so srvid must then be sent as a value
                        // that DESEncrypt.Decrypt accepts. In the other edition srvid is not read
                        // in this branch.
                        if (Edition == "0")
                        {
                            serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                            // Rows must have KeHuSuoShu '0', TrueorFalse '0' and this service, and
                            // must either have been created by the user or list the user in
                            // GongXiangRenYuan. That last test is a substring match, so user "12"
                            // also matches a list that contains "123".
                            strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                        }
                        else
                        {
                            // Unlike the edition "0" filter, this one sets no TrueorFalse
                            // condition.
                            strwhere = " KeHuSuoShu='0' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                        }

                        // An optional "check" value narrows the list to one customer ID.
                        if (Request["check"] != null)
                        { strwhere += " and T.ID='" + SqlText(Request["check"].ToString()) + "'"; }
                        // Rows are asked for by 1-based inclusive position. For example, page 3
                        // with 20 rows asks for rows 41 to 60.
                        Response.Write(SelectALL.SelectAll(strwhere, "", (page - 1) * rows + 1, page * rows));
                    }
                    else
                    {
                        //包含查询条件
                        string name = Request.Form["khname"].ToString();
                        // The search form is posted, so khname and Huserid come from Request.Form
                        // and must be present. The name is not placed in the SQL text; it is sent
                        // separately and matched through the @name parameter.
                        string userid = SqlText(Request.Form["Huserid"].ToString());
                        string serviceID = "";
                        string strwhere = "";
                        if (Edition == "0")
                        {
                            serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                            // string.Format fills both {0} and {1} with the same user ID. The
                            // service ID is joined in before formatting, so a brace in it would be
                            // read by Format.
                            strwhere = string.Format(" KeHuSuoShu='0' and TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' and (KeHuMingCheng like  '%'+@name+'%' or Contact like '%'+@name+'%') and (ChuangJianRen = '{0}' or GongXiangRenYuan like'%{1}%')", userid, userid);
                        }
                        else
                        {
                            // Unlike the unfiltered branch for this edition, this one also
                            // requires TrueorFalse '0'.
                            strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and (KeHuMingCheng like '%'+@name+'%' or Contact like '%'+@name+'%') and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                        }
                        // This SelectAll overload takes the raw name as an extra argument, which
                        // supplies @name for the placeholders above.
                        Response.Write(SelectALL.SelectAll(strwhere, "", (page - 1) * rows + 1, page * rows, name));
                    }
                    // Response.End stops the request here, so nothing else is added to the reply.
                    Response.End();
                    break;
                #endregion

                // Lists all KeHuSuoShu '0' customers, with no owner or sharing filter.
                case "Costomer":
                    #region Costomer
                    Response.Clear();
                    int page1 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows1 = Convert.ToInt32(Request["rows"].ToString());
                    BLL.RENDATIX_B_Management SelectCostomer = new BLL.RENDATIX_B_Management();
                    // srvid is decrypted before Edition is checked, so this case needs a valid
                    // srvid in either edition.
                    string serviceID1 = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                    string strWhere = " KeHuSuoShu='0'  and TrueorFalse = '0'";
                    if (Edition == "0")
                    {
                        strWhere += " and T.ServiceID = '" + serviceID1 + "' ";
                    }
                    Response.Write(SelectCostomer.SelectAll(strWhere, "", (page1 - 1) * rows1 + 1, page1 * rows1));
                    Response.End();
                    break;
                #endregion

                // Unlike "All", neither branch of this case filters on KeHuSuoShu or on the user:
                // only TrueorFalse '0' and, in edition "0", the service ID are used.
                case "GK":
                    int page4 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows4 = Convert.ToInt32(Request["rows"].ToString());
                    BLL.RENDATIX_B_Management SelectGK = new BLL.RENDATIX_B_Management();
                    Response.Clear();
                    if (Request["where"] == null)
                    {
                        // userid must be present, or ToString throws, but it does not appear in
                        // the filter.
                        string userid = Request["userid"].ToString();
                        string serviceID = "";
                        string strwhere = "";
                        if (Edition == "0")
                        {
                            serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                            strwhere = @"  TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' ";
                        }
                        else
                        {
                            strwhere = @" TrueorFalse = '0' ";
                        }
                        Response.Write(SelectGK.SelectAll(strwhere, "", (page4 - 1) * rows4 + 1, page4 * rows4));
                    }
                    else
                    {
                        string name = Request.Form["khname"].ToString();
                        string userid = Request.Form["Huserid"].ToString();
                        string serviceID = "";
                        string strwhere = "";
                        if (Edition == "0")
                        {
                            serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                            // As in "All", the name goes through @name, and the raw khname is
                            // passed to SelectAll below.
                            strwhere = @" TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' and (KeHuMingCheng like '%'+@name+'%'  or Contact like '%'+@name+'%') ";
                        }
                        else
                        {
                            strwhere = @" TrueorFalse = '0' and (KeHuMingCheng like '%'+@name+'%' or Contact like '%'+@name+'%') ";
                        }
                        Response.Write(SelectGK.SelectAll(strwhere, "", (page4 - 1) * rows4 + 1, page4 * rows4, name));
                    }
                    Response.End();
                    break;

                // Builds a new customer from posted fields and replies "sucess" or "failed", with
                // the exact spelling the client compares against.
                case "Add":
                    RENDATIX_M_Management model = new RENDATIX_M_Management();
                    // The customer number comes from PublicMethod.NewNumber, not from the form.
                    model.KeHuBianHao = Common.PublicMethod.NewNumber();
                    model.KeHuDengJi = Request.Form["Hkhdj"].ToString();
                    model.KeHuLaiYuan = Request.Form["Hkhly"].ToString();
                    model.KeHuQuYu = Request.Form["Hkhqy"].ToString();
                    model.KeHuYouXianJi = Request.Form["Hkhyxj"].ToString();
                    model.DianHuaLeiXing = Request.Form["Hdhlx"].ToString();
                    model.ZhuangTai = Request.Form["Hkhzt"].ToString();
                    model.KeHuXinYuDu = Request.Form["Hkhxyd"].ToString();
                    model.KeHuJingLi = Request.Form["Hkhjl"].ToString();
                    // Form keys differ by group: dictionary choices use an H prefix, typed fields
                    // use ADD, and sex and remarks use the u prefix of the update form.
                    model.KeHuMingCheng = Request.Form["ADDKeHuMingCheng"].ToString();
                    model.KeHuDiZhi = Request.Form["ADDKeHuDiZhi"].ToString();
                    model.YouBian = Request.Form["ADDYouBian"].ToString();
                    model.DianHuaHaoMa = Request.Form["ADDDianHuaHaoMa"].ToString();
                    model.ChuanZhen = Request.Form["ADDChuanZhen"].ToString();
                    model.QQ = Request.Form["ADDQQ"].ToString();
                    model.MSN = Request.Form["ADDMSN"].ToString();
                    model.YouXiang = Request.Form["ADDYouXiang"].ToString();
                    model.ChuangJianRen = Request.Form["Huserid"].ToString();
                    // Hsrvid is decrypted as it is in both editions, so Add needs a valid value
                    // even when Edition is not "0".
                    model.ServiceID = DESEncrypt.Decrypt(Request.Form["Hsrvid"].ToString());
                    // New customers are always stored with KeHuSuoShu "0", which is the value the
                    // "All" filters look for.
                    model.KeHuSuoShu = "0";
                    model.Sex = Request.Form["ukhsex"].ToString();
                    model.Beizhu = Request.Form["ukhbeizhu"].ToString();
                    bool INSERTWL = false;
                    BLL.RENDATIX_B_Management INSERTCustomer = new BLL.RENDATIX_B_Management();
                    // Add reports success as a bool, and that alone picks the reply.
                    INSERTWL = INSERTCustomer.Add(model);
                    Response.Clear();
                    if (INSERTWL)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;

                // Every field listed here must be posted. A missing one throws on ToString before
                // the update runs.
                case "Update":
                    string ukhdj = Request.Form["ukhdj"].ToString();
                    string ukhly = Request.Form["ukhly"].ToString();
                    string ukhguo = Request.Form["ukhguo"].ToString();
                    string ukhsheng = Request.Form["ukhsheng"].ToString(); ;
                    string ukhshi = Request.Form["ukhshi"].ToString();
                    string ukhqu = Request.Form["ukhqu"].ToString();
                    string ukhyxj = Request.Form["ukhyxj"].ToString();
                    string udhlx = Request.Form["udhlx"].ToString();
                    string ukhzt = Request.Form["ukhzt"].ToString();
                    string ukhjl = Request.Form["ukhjl"].ToString();
                    string uKeHuDiZhi = Request.Form["uKeHuDiZhi"].ToString();
                    string uYouBian = Request.Form["uYouBian"].ToString(); ;
                    string uDianHuaHaoMa = Request.Form["uDianHuaHaoMa"].ToString();
                    string uChuanZhen = Request.Form["uChuanZhen"].ToString();
                    string uQQ = Request.Form["uQQ"].ToString();
                    string uMSN = Request.Form["uMSN"].ToString();
                    string uYouXiang = Request.Form["uYouXiang"].ToString();
                    string id = Request["ID"].ToString();
                    string ukhsex = Request.Form["ukhsex"].ToString();
                    string ukhbeizhu = Request.Form["ukhbeizhu"].ToString();
                    // The ID is URL-decoded once more after ASP.NET has already decoded the
                    // request value.
                    id = (Server.UrlDecode(id));
                    string ukhxyd = Request.Form["ukhxyd"].ToString();
                    //调用修改方法
                    BLL.RENDATIX_B_Management UpdateCustomer = new BLL.RENDATIX_B_Management();
                    // The four area parts are joined with commas into one argument. For example,
                    // parts "a", "b", "c", "d" become "a,b,c,d". An empty part still keeps its
                    // comma, as in "a,,c,d".
                    string result = UpdateCustomer.SelectUpdate(ukhdj, ukhly, ukhguo + "," + ukhsheng + "," + ukhshi + "," + ukhqu, ukhyxj, udhlx, ukhzt, ukhxyd, ukhjl, uKeHuDiZhi, uYouBian, uDianHuaHaoMa,
                        uChuanZhen, uQQ, uMSN, uYouXiang, id, ukhsex, ukhbeizhu);
                    // SelectUpdate returns text, and only the exact string "True" counts as
                    // success.
                    if (result == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;

                // Deletes by ID. Edition is passed through so the business layer can act on it.
                case "Del":
                    //将ID码保存
                    string id2 = Request["ID"].ToString();
                    BLL.RENDATIX_B_Management delCustomer = new BLL.RENDATIX_B_Management();
                    // The result is turned into text and compared with "True", so a bool true
                    // passes and anything else replies "failed".
                    string delResult = delCustomer.Delete(id2, Edition).ToString();
                    if (delResult == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;

                // Hands one customer ID to ToGongHai and reports the outcome as "sucess" or
                // "failed".
                case "ZhuanGH":
                    //将ID码保存
                    string id3 = Request["ID"].ToString();
                    BLL.RENDATIX_B_Management toGongHai = new BLL.RENDATIX_B_Management();
                    string gongHaiResult = toGongHai.ToGongHai(id3).ToString();
                    if (gongHaiResult == "True")
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;

                // Every filter value below is required, even when empty. An empty value gives like
                // '%%', which leaves that column unrestricted.
                case "Select":
                    //客户名称
                    string Selectkhmc = Request["Selectkhmc"].ToString();
                    //客户状态
                    string Selectkhzt = Request["Selectkhzt"].ToString();
                    //客户经理
                    string Selectkhjl = Request["Selectkhjl"].ToString();
                    //电话类型
                    string Selectkhdh = Request["Selectkhdh"].ToString();
                    //客户来源
                    string Selectkhly = Request["Selectkhly"].ToString();
                    //优先级
                    string Selectyxj = Request["Selectyxj"].ToString();
                    //用户名
                    string Selectuserid = Request["userid"].ToString();
                    // Values are URL-decoded first and then have their quotes doubled, so a quote
                    // that arrives encoded is still doubled.
                    Selectkhmc = SqlText(Server.UrlDecode(Selectkhmc));
                    Selectkhzt = SqlText(Server.UrlDecode(Selectkhzt));
                    Selectkhjl = SqlText(Server.UrlDecode(Selectkhjl));
                    Selectkhdh = SqlText(Server.UrlDecode(Selectkhdh));
                    Selectkhly = SqlText(Server.UrlDecode(Selectkhly));
                    Selectyxj = SqlText(Server.UrlDecode(Selectyxj));
                    Selectuserid = SqlText(Server.UrlDecode(Selectuserid));
                    // Apart from the name, each condition is a substring match on its column. The
                    // creator must equal the user exactly, and shared customers are not included.
                    string strwhere2 = " KeHuMingCheng like '%" + Selectkhmc + "%' and ZhuangTai like '%" + Selectkhzt + "%' and KeHuJingLi like '%" + Selectkhjl + "%' and DianHuaHaoMa like '%" + Selectkhdh + "%' and KeHuLaiYuan like '%" + Selectkhly + "%' and KeHuYouXianJi like '%" + Selectyxj +
                        "%' and ChuangJianRen = '" + Selectuserid + "' ";
                    BLL.RENDATIX_B_Management SelectCustomer = new BLL.RENDATIX_B_Management();
                    // The result is always rows 1 to 10. This search takes no page or rows values.
                    Response.Write(SelectCustomer.SelectAll(strwhere2, "", 1, 10));
                    Response.End();
                    break;

                //获取电话类型并返回客户端
                case "dhlx":
                    {
                        // In each dictionary case, the service ID stays empty unless Edition is
                        // "0", and GetCallType receives that empty string in the other edition.
                        string servID = "";
                        if (Edition == "0")
                        {
                            servID = DESEncrypt.Decrypt(Request["srvID"].ToString());
                        }
                        Response.Clear();
                        BLL.RENDATIX_B_DataDictionary dictionary = new BLL.RENDATIX_B_DataDictionary();
                        Response.Write(dictionary.GetCallType(servID));
                        Response.End();
                    }
                    break;

                // Same pattern as "dhlx", but returns credit degree entries.
                case "khxyd":
                    {
                        string servID = "";
                        if (Edition == "0")
                        {
                            servID = DESEncrypt.Decrypt(Request["srvID"].ToString());
                        }
                        Response.Clear();
                        BLL.RENDATIX_B_DataDictionary dictionary = new BLL.RENDATIX_B_DataDictionary();
                        Response.Write(dictionary.GetCustomerCreditDegree(servID));
                        Response.End();
                    }
                    break;

                // Same pattern, returning customer status entries.
                case "khzt":
                    {
                        string servID = "";
                        if (Edition == "0")
                        {
                            servID = DESEncrypt.Decrypt(Request["srvID"].ToString());
                        }
                        Response.Clear();
                        BLL.RENDATIX_B_DataDictionary dictionary = new BLL.RENDATIX_B_DataDictionary();
                        Response.Write(dictionary.GetCustomerStatus(servID));
                        Response.End();
                    }
                    break;

                // Same pattern, returning customer level entries.
                case "khdj":
                    {
                        string servID = "";
                        if (Edition == "0")
                        {
                            servID = DESEncrypt.Decrypt(Request["srvID"].ToString());
                        }
                        Response.Clear();
                        BLL.RENDATIX_B_DataDictionary dictionary = new BLL.RENDATIX_B_DataDictionary();
                        Response.Write(dictionary.GetCustomerLevel(servID));
                        Response.End();
                    }
                    break;

                // Same pattern, returning customer source entries.
                case "khly":
                    {
                        string servID = "";
                        if (Edition == "0")
                        {
                            servID = DESEncrypt.Decrypt(Request["srvID"].ToString());
                        }
                        Response.Clear();
                        BLL.RENDATIX_B_DataDictionary dictionary = new BLL.RENDATIX_B_DataDictionary();
                        Response.Write(dictionary.GetClientBase(servID));
                        Response.End();
                    }
                    break;

                // Same pattern, returning priority entries.
                case "khyxj":
                    {
                        string servID = "";
                        if (Edition == "0")
                        {
                            servID = DESEncrypt.Decrypt(Request["srvID"].ToString());
                        }
                        Response.Clear();
                        BLL.RENDATIX_B_DataDictionary dictionary = new BLL.RENDATIX_B_DataDictionary();
                        Response.Write(dictionary.GetCustomerPriority(servID));
                        Response.End();
                    }
                    break;

                case "quyu":
                    {
                        // "id" is the parent area. Its children are listed, and the raw ID is also
                        // passed to GetList.
                        string quyuID = Request["id"].ToString();
                        Response.Clear();
                        BLL.Area.RENDATIX_B_Area Selectquyu = new BLL.Area.RENDATIX_B_Area();
                        // Only the quoted copy of the ID goes into the SQL. GetList gets the
                        // unquoted value as its second argument.
                        string wherequyu = " ParentID = '" + SqlText(quyuID) + "' ";
                        Response.Write(Selectquyu.GetList(wherequyu, quyuID));
                        Response.End();
                    }
                    break;

                // Pages through users with state 1. It can be filtered by one column named in
                // "select", matched against "value".
                case "User":
                    {
                        int page5 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int rows5 = Convert.ToInt32(Request["rows"].ToString());
                        BLL.common.RENDATIX_B_UserLog SelectUser = new BLL.common.RENDATIX_B_UserLog();
                        Response.Clear();
                        // srvid is required in both editions here, because it is decrypted before
                        // Edition is tested.
                        string serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                        string strwhere = " T.state=1 ";
                        //如果Request["select"]为空则为获得全部数据
                        if (Request["select"] == null)
                        {
                            if (Edition == "0")
                            {
                                strwhere += " and T.serviceID = '" + serviceID + "' ";
                            }
                            // The row range uses the same 1-based formula as the customer lists.
                            Response.Write(SelectUser.GetListByPage2Json(strwhere, "", (page5 - 1) * rows5 + 1, page5 * rows5));
                        }
                        else
                        {
                            //包含查询条件
                            string select = System.Text.RegularExpressions.Regex.Replace(Request["select"].ToString(), @"[^\w\.]", "");
                            string name = Server.UrlDecode(Request["value"].ToString());

                            if (Edition == "0")
                            {
                                // select has had every character other than letters, digits,
                                // underscore and dot removed, because it is put into the SQL as a
                                // column name. For example, "T.Name x" becomes "T.Namex". The
                                // search text itself goes through @name.
                                strwhere += " and T.serviceID = '" + serviceID + "' and " + select + " like '%'+@name+'%' ";
                            }
                            else
                            {
                                strwhere += " and " + select + " like '%'+@name+'%' ";
                            }
                            // The URL-decoded value is passed as the @name parameter.
                            Response.Write(SelectUser.GetListByPage2Json(strwhere, "", (page5 - 1) * rows5 + 1, page5 * rows5, name));
                        }
                        Response.End();
                    }
                    break;

                // Returns every active user in one reply, with no paging.
                case "Users":
                    {
                        BLL.common.RENDATIX_B_UserLog SelectALLSalesID = new BLL.common.RENDATIX_B_UserLog();
                        Response.Clear();
                        string serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                        // This filter uses bare column names, with no T. alias, unlike the "User"
                        // case.
                        string strwhere = " state=1 ";
                        if (Edition == "0")
                        {
                            strwhere += " and serviceID = '" + serviceID + "' ";
                        }
                        Response.Write(SelectALLSalesID.GetUserList(strwhere));
                        Response.End();
                    }
                    break;

                //转移
                case "zhuanyi":
                    {
                        // The name is URL-decoded before it reaches ZhuanYi. The ID is passed as
                        // received.
                        string customerID = Request["ID"].ToString();
                        string namez = Request["name"].ToString();
                        namez = Server.UrlDecode(namez);
                        BLL.RENDATIX_B_Management ZhuanYi = new BLL.RENDATIX_B_Management();
                        string outcome = ZhuanYi.ZhuanYi(customerID, namez).ToString();
                        if (outcome == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                    }
                    break;

                case "zhuanyi_P":
                    {
                        string customerID = Request["ID"].ToString();//id
                        string namez = Request["name"].ToString();//被选中的
                        namez = Server.UrlDecode(namez);
                        BLL.RENDATIX_B_Management ZhuanYi = new BLL.RENDATIX_B_Management();
                        // Same reply rules as "zhuanyi", but the call goes to ZhuanYi_P.
                        string outcome = ZhuanYi.ZhuanYi_P(customerID, namez).ToString();
                        if (outcome == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                    }
                    break;

                //共享
                case "gongxiang":
                    {
                        // Passes the customer ID and decoded name to GongXiang, and compares the
                        // result's text with "True".
                        string customerID = Request["ID"].ToString();
                        string namez = Request["name"].ToString();
                        namez = Server.UrlDecode(namez);
                        BLL.RENDATIX_B_Management GongXiang = new BLL.RENDATIX_B_Management();
                        string outcome = GongXiang.GongXiang(customerID, namez).ToString();
                        if (outcome == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                    }
                    break;

                case "gongxiang_P":
                    {
                        string customerID = Request["ID"].ToString();
                        string namez = Request["name"].ToString();
                        // Unlike "gongxiang", this case URL-decodes the customer ID as well as the
                        // name.
                        customerID = Server.UrlDecode(customerID);
                        namez = Server.UrlDecode(namez);
                        BLL.RENDATIX_B_Management GongXiang = new BLL.RENDATIX_B_Management();
                        string outcome = GongXiang.GongXiang_P(customerID, namez).ToString();
                        if (outcome == "True")
                        {
                            Response.Write("sucess");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                    }
                    break;

                //导出客户
                case "GenerateKH":
                    {
                        // The decoded Name value is given to GenerateKH. Whatever string it
                        // returns is written back as the reply.
                        string nameStr = Request["Name"].ToString();
                        nameStr = Server.UrlDecode(nameStr);
                        BLL.RENDATIX_B_Management GKH = new BLL.RENDATIX_B_Management();
                        // The client gets this text unchanged, with no success or failure word
                        // added.
                        string strpath = GKH.GenerateKH(nameStr);
                        Response.Write(strpath);
                        Response.End();
                    }
                    break;

                //查询单一客户
                case "SelectKH":
                    {
                        // Looks up one customer by ID through the list query, so the reply has the
                        // same shape as a list page.
                        string customerID = Request["ID"].ToString();
                        customerID = Server.UrlDecode(customerID);
                        BLL.RENDATIX_B_Management SelectKH = new BLL.RENDATIX_B_Management();
                        // The range 1 to 10 is fixed, but at most the rows matching this single ID
                        // come back.
                        Response.Write(SelectKH.SelectAll(" T.ID = '" + SqlText(customerID) + "'", "", 1, 10));
                        Response.End();
                    }
                    break;

                //搜索
                case "Serch":
                    {
                        // Unlike the other list cases, this one writes nothing unless "where" is
                        // sent, and then replies with an empty body.
                        int page6 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int rows6 = Convert.ToInt32(Request["rows"].ToString());
                        BLL.RENDATIX_B_Management SelectALLserch = new BLL.RENDATIX_B_Management();
                        Response.Clear();
                        if (Request["where"] != null)
                        {
                            // Name and user ID are quoted and placed straight into like clauses.
                            // No @name parameter is used in this case.
                            string name = SqlText(Request.Form["khname"].ToString());
                            string userid = SqlText(Request.Form["Huserid"].ToString());
                            string serviceID = "";
                            string strwhere = "";
                            if (Edition == "0")
                            {
                                serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                                // This filter uses bare ServiceID, without the T. alias the other
                                // cases use.
                                strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and ServiceID = '" + serviceID + "' and (KeHuMingCheng like '%" + name + "%' or Contact like '%" + name + "%') and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%')";
                            }
                            else
                            {
                                strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and (KeHuMingCheng like '%" + name + "%' or Contact like '%" + name + "%') and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                            }
                            // Results come from GetGhList rather than SelectAll, with the same
                            // 1-based row range.
                            Response.Write(SelectALLserch.GetGhList(strwhere, "", (page6 - 1) * rows6 + 1, page6 * rows6));

                        }

                        Response.End();
                    }
                    break;

                //撤回
                case "ShareUndo":
                    {
                        // Clears the whole sharing list of one customer: it loads the record,
                        // empties GongXiangRenYuan and saves it back.
                        Response.Clear();
                        Model.RENDATIX_M_Management shareModel = new RENDATIX_M_Management();
                        BLL.RENDATIX_B_Management undo = new BLL.RENDATIX_B_Management();
                        string customerID = Request["ID"].ToString();
                        // The existing model is loaded so that Update writes back all its current
                        // fields, with only the sharing list changed.
                        shareModel = undo.GetModel(customerID);
                        shareModel.GongXiangRenYuan = "";

                        // This case and "ShareCancel" reply "success", while the other write cases
                        // reply "sucess". A client check must match the exact word for each case.
                        if (undo.Update(shareModel))
                        {
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                    }
                    break;

                //撤销
                case "ShareCancel":
                    {
                        Response.Clear();
                        BLL.RENDATIX_B_Management CancleS = new BLL.RENDATIX_B_Management();
                        // The ids value is passed to ShareCancel unchanged, with no decoding or
                        // quote doubling.
                        string ids = Request["ids"].ToString();
                        if (CancleS.ShareCancel(ids))
                        {
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                    }
                    break;

                // Works like "All". When "where" is sent, it adds an optional range on the record
                // date and reads through GetGhList.
                case "AllKH":
                    {
                        int page7 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int rows7 = Convert.ToInt32(Request["rows"].ToString());
                        BLL.RENDATIX_B_Management SelectKHAll = new BLL.RENDATIX_B_Management();
                        Response.Clear();
                        //将全部客户信息返回给客户端
                        //如果Request["where"]为空则为获得全部数据
                        if (Request["where"] == null)
                        {
                            // When "where" is absent, this is the same filter and check handling
                            // as in the "All" case.
                            string userid = SqlText(Request["userid"].ToString());
                            string serviceID = "";
                            string strwhere = "";
                            if (Edition == "0")
                            {
                                serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                                strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                            }
                            else
                            {
                                strwhere = " KeHuSuoShu='0' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                            }

                            if (Request["check"] != null)
                            {
                                strwhere += " and T.ID='" + SqlText(Request["check"].ToString()) + "'"; ;
                            }
                            Response.Write(SelectKHAll.SelectAll(strwhere, "", (page7 - 1) * rows7 + 1, page7 * rows7));
                        }
                        else
                        {
                            // In this branch userid is read from Request, not from the posted
                            // Huserid that "All" uses.
                            string userid = SqlText(Request["userid"].ToString());
                            string serviceID = "";
                            string strwhere = "";
                            if (Edition == "0")
                            {
                                serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                                strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%')";
                            }
                            else
                            {
                                strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                            }
                            // start and end are both required, but either may be empty, which
                            // means no bound on that side.
                            string start = SqlText(Request["start"].ToString());
                            string end = SqlText(Request["end"].ToString());
                            // Style 120 cut to 11 characters gives the date part with its trailing
                            // space, which is compared as text with the given value.
                            if (start.Length > 0)
                            {
                                // With a start date an open parenthesis is added. Both inner
                                // branches close it, so start plus end gives "( >= start and <=
                                // end )" and start alone gives "( >= start )".
                                strwhere += " and (CONVERT(nvarchar(11),T.TimeStr,120)>='" + start + "'";
                                if (end.Length > 0)
                                {
                                    strwhere += " and CONVERT(nvarchar(11),T.TimeStr,120)<='" + end + "') ";
                                }
                                else
                                {
                                    strwhere += ") ";
                                }
                            }
                            else
                            {
                                // With only an end date, a single condition is added with no
                                // parentheses.
                                if (end.Length > 0)
                                {
                                    strwhere += " and CONVERT(nvarchar(11),T.TimeStr,120)<='" + end + "'";
                                }
                            }
                            Response.Write(SelectKHAll.GetGhList(strwhere, "", (page7 - 1) * rows7 + 1, page7 * rows7));

                        }
                        Response.End();
                    }
                    break;

                //本月更新
                case "All_week":
                    {
                        // Same filter as unfiltered "All", plus a condition that keeps only
                        // records whose TimeStr falls in the same calendar month as the database
                        // server's current date.
                        int page8 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int rows8 = Convert.ToInt32(Request["rows"].ToString());
                        BLL.RENDATIX_B_Management SelectAllMonth = new BLL.RENDATIX_B_Management();
                        Response.Clear();
                        string userid = SqlText(Request["userid"].ToString());
                        string serviceID = "";
                        string strwhere = "";
                        if (Edition == "0")
                        {
                            serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                            strwhere = " KeHuSuoShu='0' and TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                        }
                        else
                        {
                            strwhere = " KeHuSuoShu='0' and (ChuangJianRen = '" + userid + "' or GongXiangRenYuan like'%" + userid + "%') ";
                        }
                        if (Request["check"] != null)
                        { strwhere += " and T.ID='" + SqlText(Request["check"].ToString()) + "'"; }
                        // datediff(month, ...) counts month boundaries, so a record from the last
                        // day of the previous month already gives 1 and is left out.
                        strwhere += " and datediff(month,T.TimeStr,getdate())=0 ";
                        Response.Write(SelectAllMonth.SelectAll(strwhere, "", (page8 - 1) * rows8 + 1, page8 * rows8));
                        Response.End();
                    }
                    break;

                //客客本月更新
                case "GK_week":
                    {
                        // Like "GK", with no owner filter, but also limited to KeHuSuoShu '0' and
                        // the current calendar month.
                        int page9 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int rows9 = Convert.ToInt32(Request["rows"].ToString());
                        BLL.RENDATIX_B_Management SelectGKMonth = new BLL.RENDATIX_B_Management();
                        Response.Clear();
                        string userid = Request["userid"].ToString();
                        string serviceID = "";
                        string strwhere = "";
                        if (Edition == "0")
                        {
                            serviceID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                            strwhere = @"  TrueorFalse = '0' and T.ServiceID = '" + serviceID + "' ";
                        }
                        else
                        {
                            strwhere = @" TrueorFalse = '0' ";
                        }
                        // This is appended after either edition branch, so it always applies.
                        strwhere += @" and KeHuSuoShu='0' and datediff(month,T.TimeStr,getdate())=0 ";
                        Response.Write(SelectGKMonth.SelectAll(strwhere, "", (page9 - 1) * rows9 + 1, page9 * rows9));
                        Response.End();
                    }
                    break;

                // An unknown Method gets the plain reply "error".
                default:
                    Response.Clear();
                    Response.Write("error");
                    Response.End();
                    break;
            }
        }

        /// <summary>
        /// Read from AppSettings and decrypted once, when the class is first used. It is shared by
        /// all requests and decides whether service ID conditions are added.
        /// </summary>
        private static string Edition = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal. For example,
        /// O'Neil becomes O''Neil. A null input returns null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
