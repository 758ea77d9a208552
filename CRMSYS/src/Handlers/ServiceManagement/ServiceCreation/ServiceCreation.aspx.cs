/*
 * Handles AJAX requests for service tickets, chosen by Method: paged listing and search, adding a
 * ticket, deleting one, paging the user log, and returning dictionary JSON read from files under
 * /Json for the fwlx, wtlx, wtly and jjcd lists. Update and Select return at once without writing,
 * so only an absent or unrecognised Method reaches the "error" reply. When Edition decrypts to
 * "0", listings are narrowed to the decrypted service ID.
 */
namespace CRMSYS.Handlers.ServiceManagement.ServiceCreation {
    
    
    public class ServiceCreation : System.Web.UI.Page {
        
        /// <summary>
        /// appSettings["Edition"]为0时，为客户端版；为1时，为企业版；为2时，为B2C版。
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string method = Request.Params["Method"];
            if ((method != null)) {
                switch (method) {
                    case "All":
                        int pageindex;
                        // Page "0" becomes 1, and the BLL receives an inclusive 1-based row range:
                        // page 2 with 15 rows asks for rows 16 to 30.
                        if ((Request["page"].ToString() == "0")) {
                            pageindex = 1;
                        }
                        else {
                            pageindex = System.Convert.ToInt32(Request["page"].ToString());
                        }
                        int pagesize = System.Convert.ToInt32(Request["rows"].ToString());
                        BLL.RENDATIX_B_Services allbll = new BLL.RENDATIX_B_Services();
                        Response.Clear();
                        if ((Request["where"] == null)) {
                            // srvid is decrypted and quote-doubled even when Edition is not "0"
                            // and the result goes unused, so the parameter must still be sent.
                            string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                            string strWhere = "";
                            if ((Edition == "0")) {
                                strWhere = (" T.ServiceID = \'" 
                                            + (srvid + "\' "));
                            }
                            Response.Write(allbll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        else {
                            // The column name keeps only word characters and dots. Unlike the
                            // communication-record handler, it gets no "T." prefix, so the caller
                            // supplies any qualifier, for example "T.GaiYao".
                            string name = System.Text.RegularExpressions.Regex.Replace(Request["name"].ToString(), @"[^\w\.]", "");
                            string value = Request["value"].ToString();
                            value = Server.UrlDecode(value).Replace("'", "''");
                            string strWhere = (" "
                                        + (name + (" like \'%"
                                        + (value + "%\' "))));
                            if ((Edition == "0")) {
                                // In the search branch, srvid is read only for Edition "0", so
                                // other editions can search without it.
                                string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                                strWhere = (strWhere + (" and T.ServiceID = \'" 
                                            + (srvid + "\' ")));
                            }
                            Response.Write(allbll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        Response.End();
                        return;
                    case "Add":
                        Model.RENDATIX_M_Services model = new Model.RENDATIX_M_Services();
                        // The ticket number comes from NewNumber, and the status always starts as
                        // "未处理". The remaining fields are copied from the form unchanged.
                        model.FuWuBianHao = Common.PublicMethod.NewNumber();
                        model.GaiYao = Request.Form["gy"].ToString();
                        model.FuWuQingQiu = Request.Form["fwqq"].ToString();
                        model.FuWuLeiXing = Request.Form["Hfwlx"].ToString();
                        model.WenTiLeiXing = Request.Form["Hwtlx"].ToString();
                        model.JinJiChengDu = Request.Form["Hjjcd"].ToString();
                        model.WenTiLaiYuan = Request.Form["Hwtly"].ToString();
                        model.KeHuMingCheng = Request.Form["Hkhid"].ToString();
                        model.LianXiRen = Request.Form["lxr"].ToString();
                        model.LianXiDianHua = Request.Form["lxdh"].ToString();
                        model.LianXiYouXiang = Request.Form["lxyx"].ToString();
                        model.LianXiDiZhi = Request.Form["lxdz"].ToString();
                        model.ChuLiZhuangTai = "未处理";
                        model.WenTiMiaoShu = Request.Form["wtms"].ToString();
                        model.ChanPinLieBiao = Request.Form["cplb"].ToString();
                        model.YuanGongLieBiao = Request.Form["Hyglb"].ToString();
                        // ServiceID is read through Request, so it can come from the query string
                        // or the form. It arrives encrypted.
                        model.ServiceID = Common.DESEncrypt.Decrypt(Request["ServiceID"].ToString());
                        bool flag = false;
                        BLL.RENDATIX_B_Services bll = new BLL.RENDATIX_B_Services();
                        // flag starts false and takes Add's result; the reply is then "sucess" or
                        // "failed".
                        flag = bll.Add(model);
                        Response.Clear();
                        if (flag) {
                            Response.Write("sucess");
                        }
                        else {
                            Response.Write("failed");
                        }
                        Response.End();
                        return;
                    case "Update":
                        // Update and Select end the handler without output and skip the "error"
                        // fallback.
                        return;
                    case "Del":
                        string id = Request["ID"].ToString();
                        bll = new BLL.RENDATIX_B_Services();
                        // Delete's boolean is compared through its string form, and success is
                        // reported as "sucess".
                        string result = bll.Delete(id).ToString();
                        if ((result == "True")) {
                            Response.Write("sucess");
                        }
                        else {
                            Response.Write("failed");
                        }
                        Response.End();
                        return;
                    case "Select":
                        return;
                    case "User":
                        // pageindex and pagesize are the variables declared in the All section,
                        // since all switch sections share one scope. They are assigned again here.
                        pageindex = Request["page"].ToString() == "0" ? 1 : System.Convert.ToInt32(Request["page"].ToString());
                        pagesize = System.Convert.ToInt32(Request["rows"].ToString());
                        BLL.common.RENDATIX_B_UserLog logbll = new BLL.common.RENDATIX_B_UserLog();
                        Response.Clear();
                        // The decrypted service ID feeds the log filter, as serviceID, only for
                        // Edition "0".
                        string hyid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                        string logWhere = "";
                        // select names the column to search and is filtered like name in All.
                        // Without it, the log is listed with no filter beyond the edition scope.
                        if ((Request["select"] == null)) {
                            if ((Edition == "0")) {
                                logWhere = (" T.serviceID = \'" 
                                            + (hyid + "\' "));
                            }
                            // User-log rows come from GetListByPage2Json, using the same inclusive
                            // row range as All.
                            Response.Write(logbll.GetListByPage2Json(logWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        else {
                            string selectname = System.Text.RegularExpressions.Regex.Replace(Request["select"].ToString(), @"[^\w\.]", "");
                            // Quotes in value are doubled, but unlike All the value is not
                            // URL-decoded here.
                            string valuename = Request["value"].ToString().Replace("'", "''");
                            if ((Edition == "0")) {
                                logWhere = (" T.serviceID = \'" 
                                            + (hyid + ("\' and " 
                                            + (selectname + (" like \'%" 
                                            + (valuename + "%\' "))))));
                            }
                            else {
                                // Other editions search across every service's log.
                                logWhere = (" " 
                                            + (selectname + (" like \'%" 
                                            + (valuename + "%\' "))));
                            }
                            Response.Write(logbll.GetListByPage2Json(logWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        Response.End();
                        return;
                    case "fwlx":
                        Response.Clear();
                        BLL.RENDATIX_B_Management resBll = new BLL.RENDATIX_B_Management();
                        // MapPath with a leading slash resolves against the site root, so the four
                        // dictionary files must sit in its Json folder. The BLL's result is
                        // written unchanged.
                        Response.Write(resBll.getDictionary(Server.MapPath("/Json/fwlx.json")));
                        Response.End();
                        return;
                    case "wtlx":
                        Response.Clear();
                        resBll = new BLL.RENDATIX_B_Management();
                        Response.Write(resBll.getDictionary(Server.MapPath("/Json/wtlx.json")));
                        Response.End();
                        return;
                    case "wtly":
                        Response.Clear();
                        resBll = new BLL.RENDATIX_B_Management();
                        Response.Write(resBll.getDictionary(Server.MapPath("/Json/wtly.json")));
                        Response.End();
                        return;
                    case "jjcd":
                        Response.Clear();
                        resBll = new BLL.RENDATIX_B_Management();
                        Response.Write(resBll.getDictionary(Server.MapPath("/Json/jjcd.json")));
                        Response.End();
                        return;
                }
            }
            Response.Clear();
            Response.Write("error");
            Response.End();
        }
    }
}
