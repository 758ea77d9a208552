namespace CRMSYS.Handlers.CustomerInformation.CustomerCommunicationRecord {
    
    
    public class CommunicationRecord : System.Web.UI.Page {
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// appSettings["Edition"]为0时，为客户端版；为1时，为企业版；为2时，为B2C版。
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string method = Request.Params["Method"];
            if ((method != null)) {
                switch (method) {
                    case "All":
                        int pageindex;
                        int pagesize;
                        string srvid;
                        if ((Request["page"].ToString() == "0")) {
                            pageindex = 1;
                        }
                        else {
                            pageindex = System.Convert.ToInt32(Request["page"].ToString());
                        }
                        pagesize = System.Convert.ToInt32(Request["rows"].ToString());
                        srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                        BLL.CustomerInformation.RENDATIX_B_CommunicationRecord allbll = new BLL.CustomerInformation.RENDATIX_B_CommunicationRecord();
                        Response.Clear();
                        if ((Request["where"] == null)) {
                            string kehuid = Request["ID"].ToString().Replace("'", "''");
                            string strWhere = "";
                            if ((Edition == "0")) {
                                strWhere = (" T.ServiceID = \'" 
                                            + (srvid + ("\' and T.KeHuBianHao = \'" 
                                            + (kehuid + "\' "))));
                            }
                            else {
                                strWhere = ("  T.KeHuBianHao = \'" 
                                            + (kehuid + "\' "));
                            }
                            Response.Write(allbll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        else {
                            string name = System.Text.RegularExpressions.Regex.Replace(Request["name"].ToString(), @"[^\w\.]", "");
                            string value = Request["value"].ToString();
                            value = Server.UrlDecode(value).Replace("'", "''");
                            string strWhere = (" T."
                                        + (name + (" like \'%"
                                        + (value + "%\' "))));
                            if ((Edition == "0")) {
                                strWhere = (strWhere + (" and T.ServiceID = \'" 
                                            + (srvid + "\' ")));
                            }
                            Response.Write(allbll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        Response.End();
                        return;
                    case "Add":
                        string id = Request["khbh"].ToString();
                        string kehuxxid = Common.DESEncrypt.Decrypt(Request["serviceid"].ToString());
                        string time = Request["sj"].ToString();
                        string addr = Request["dd"].ToString();
                        string com = Request["gy"].ToString();
                        string content = Request["xxxx"].ToString();
                        string reserved = "";
                        time = Server.UrlDecode(time);
                        addr = Server.UrlDecode(addr);
                        com = Server.UrlDecode(com);
                        content = Server.UrlDecode(content).Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                        BLL.CustomerInformation.RENDATIX_B_CommunicationRecord bll = new BLL.CustomerInformation.RENDATIX_B_CommunicationRecord();
                        string str1 = bll.SelectAdd(kehuxxid, id, time, addr, com, content, reserved);
                        if ((str1 
                                    == "True")) {
                            Response.Write("sucess");
                        }
                        else {
                            Response.Write("failed");
                        }
                        Response.End();
                        return;
                    case "Update":
                        string jlid = Request["JwjlID"].ToString();
                        time = Request["sj"].ToString();
                        addr = Request["dd"].ToString();
                        com = Request["gy"].ToString();
                        content = Request["xxxx"].ToString().Replace("\r\n", "");
                        reserved = "";
                        time = Server.UrlDecode(time);
                        addr = Server.UrlDecode(addr);
                        com = Server.UrlDecode(com);
                        content = Server.UrlDecode(content);
                        bll = new BLL.CustomerInformation.RENDATIX_B_CommunicationRecord();
                        str1 = bll.SelectUpdate(jlid, time, addr, com, content, reserved);
                        if ((str1 == "True")) {
                            Response.Write("sucess");
                        }
                        else {
                            Response.Write("failed");
                        }
                        Response.End();
                        return;
                    case "Del":
                        id = Request["ID"].ToString();
                        bll = new BLL.CustomerInformation.RENDATIX_B_CommunicationRecord();
                        str1 = bll.Delete(id).ToString();
                        if ((str1 == "True")) {
                            Response.Write("sucess");
                        }
                        else {
                            Response.Write("failed");
                        }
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
namespace CRMSYS.Handlers.Contract.ContractManagement {
    
    
    public class ContractMg : System.Web.UI.Page {
        
        /// <summary>
        /// appSettings["Edition"]为0时，为客户端版；为1时，为企业版；为2时，为B2C版。
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        
        protected void Page_Load(object sender, System.EventArgs e) {
            switch (Request.Params["Method"].ToString()) {
                case "All":
                    int pageindex;
                    int pagesize;
                    BLL.RENDATIX_B_Contract contractBll;
                    if ((Request["page"].ToString() == "0")) {
                        pageindex = 1;
                    }
                    else {
                        pageindex = System.Convert.ToInt32(Request["page"].ToString());
                    }
                    pagesize = System.Convert.ToInt32(Request["rows"].ToString());
                    contractBll = new BLL.RENDATIX_B_Contract();
                    Response.Clear();
                    if ((Request["where"] == null)) {
                        string strWhere = "";
                        if ((Edition == "0")) {
                            string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                            strWhere = (" T.ServiceID = \'" 
                                        + (srvid + "\' "));
                        }
                        Response.Write(contractBll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                    }
                    else {
                        string htkhname = Request.Form["htkhname"].ToString().Replace("'", "''");
                        string htlinkman = Request.Form["htlinkman"].ToString().Replace("'", "''");
                        string srvid = "";
                        string strWhere = "";
                        if ((Edition == "0")) {
                            srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                            strWhere = (" T.ServiceID = \'" 
                                        + (srvid + ("\' and  T.contractNO like \'%" 
                                        + (htkhname + ("%\' and  T.customerName like \'%" 
                                        + (htlinkman + "%\'"))))));
                        }
                        else {
                            strWhere = ("  T.contractNO like \'%" 
                                        + (htkhname + ("%\' and  T.customerName like \'%" 
                                        + (htlinkman + "%\'"))));
                        }
                        Response.Write(contractBll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                    }
                    Response.End();
                    return;
                case "Add":
                    Model.RENDATIX_M_Contract model = new Model.RENDATIX_M_Contract();
                    model.contractNO = Request.Form["ContractID"].ToString();
                    model.contractName = Request.Form["ContractName"].ToString();
                    model.customerName = Request.Form["ConCustom"].ToString();
                    model.signingDate = new System.Nullable<System.DateTime>(System.Convert.ToDateTime(Request.Form["ContrDate"].ToString()));
                    model.State = Request.Form["ContrType"].ToString();
                    model.CheckState = Request.Form["ContrCheck"].ToString();
                    model.AmountMoney = new System.Nullable<decimal>(System.Convert.ToDecimal(Request.Form["ContrSum"].ToString()));
                    model.Contacts = Request.Form["ContrLink"].ToString();
                    model.ContactTelephone = Request.Form["ContrTel"].ToString();
                    model.ContactEmail = Request.Form["ContrEmail"].ToString();
                    model.ContactAddress = Request.Form["ContrAddr"].ToString();
                    model.Remarks = Request.Form["ContrBz"].ToString();
                    model.ServiceID = Common.DESEncrypt.Decrypt(Request.Form["ContrSer"].ToString());
                    model.PayType = Request.Form["ContrPay"].ToString();
                    model.Attachments = Request.Form["ContrAttr"].ToString();
                    int fp = System.Convert.ToInt32(Request.Form["ContrFp"].ToString());
                    model.FaPiao = System.Convert.ToBoolean(fp);
                    model.DdId = Request.Form["ContrDD"].ToString();
                    string fapiao = Request.Form["ContrPlan"].ToString();
                    BLL.RENDATIX_B_Contract bll = new BLL.RENDATIX_B_Contract();
                    Response.Clear();
                    if (bll.AddHT(model, fapiao)) {
                        Response.Write("success");
                    }
                    else {
                        Response.Write("failed");
                    }
                    Response.End();
                    return;
                case "AddPlan":
                    Model.RENDATIX_M_CollectionPlan pmodel = new Model.RENDATIX_M_CollectionPlan();
                    pmodel.parentID = Request.Form["PAddHtID"].ToString();
                    pmodel.dueDates = new System.Nullable<System.DateTime>(System.Convert.ToDateTime(Request.Form["PDate"].ToString()));
                    pmodel.receivedAmount = new System.Nullable<decimal>(System.Convert.ToDecimal(Request.Form["PMoney"].ToString()));
                    pmodel.Percentage = Request.Form["PPercent"].ToString();
                    pmodel.ServiceID = Common.DESEncrypt.Decrypt(Request.Form["PAddSerID"].ToString());
                    pmodel.State = Request.Form["PState"].ToString();
                    pmodel.neirong = Request.Form["PContent"].ToString();
                    pmodel.beizhu = Request.Form["PBz"].ToString();
                    BLL.RENDATIX_B_CollectionPlan bllplan = new BLL.RENDATIX_B_CollectionPlan();
                    if (bllplan.Add(pmodel)) {
                        Response.Write("success");
                    }
                    else {
                        Response.Write("failed");
                    }
                    Response.End();
                    return;
                case "GetByID":
                    bll = new BLL.RENDATIX_B_Contract();
                    Response.Clear();
                    string id = Request["id"].ToString();
                    Response.Write(bll.GetByID(id));
                    Response.End();
                    return;
                case "GetPlanByHt":
                    bllplan = new BLL.RENDATIX_B_CollectionPlan();
                    Response.Clear();
                    id = Request["id"].ToString();
                    Response.Write(bllplan.GetByID(id));
                    Response.End();
                    return;
                case "Update":
                    model = new Model.RENDATIX_M_Contract();
                    bll = new BLL.RENDATIX_B_Contract();
                    model = bll.GetModel(Request.Form["Contrid"].ToString());
                    model.contractNO = Request.Form["ContractID"].ToString();
                    model.contractName = Request.Form["ContractName"].ToString();
                    model.customerName = Request.Form["ConCustom"].ToString();
                    model.salesMan = Request.Form["ConSaler"].ToString();
                    model.signingDate = new System.Nullable<System.DateTime>(System.Convert.ToDateTime(Request.Form["ContrDate"].ToString()));
                    model.signingStaff = Request.Form["ContrQd"].ToString();
                    model.State = "新建";
                    model.AmountMoney = new System.Nullable<decimal>(System.Convert.ToDecimal(Request.Form["ContrSum"].ToString()));
                    model.Contacts = Request.Form["ContrLink"].ToString();
                    model.ContactTelephone = Request.Form["ContrTel"].ToString();
                    model.ContactEmail = Request.Form["ContrEmail"].ToString();
                    model.ContactAddress = Request.Form["ContrAddr"].ToString();
                    model.Remarks = Request.Form["ContrBz"].ToString();
                    model.ServiceID = Common.DESEncrypt.Decrypt(Request.Form["ContrSer"].ToString());
                    model.PayType = Request.Form["ContrPay"].ToString();
                    model.Attachments = Request.Form["ContrAttr"].ToString();
                    fp = System.Convert.ToInt32(Request.Form["ContrFp"].ToString());
                    model.FaPiao = System.Convert.ToBoolean(fp);
                    model.DdId = Request.Form["ContrDD"].ToString();
                    Response.Clear();
                    if (bll.UpdateHT(model)) {
                        Response.Write("success");
                    }
                    else {
                        Response.Write("failed");
                    }
                    Response.End();
                    return;
                case "Del":
                    id = Request["ID"].ToString();
                    contractBll = new BLL.RENDATIX_B_Contract();
                    string str1 = contractBll.Delete(id).ToString();
                    if ((str1 == "True")) {
                        Response.Write("sucess");
                    }
                    else {
                        Response.Write("failed");
                    }
                    Response.End();
                    return;
                case "DelPlan":
                    id = Request["ID"].ToString();
                    BLL.RENDATIX_B_CollectionPlan delPlanBll = new BLL.RENDATIX_B_CollectionPlan();
                    if (delPlanBll.Delete(id)) {
                        Response.Write("success");
                    }
                    else {
                        Response.Write("failed");
                    }
                    Response.End();
                    return;
                case "Deletelist":
                    contractBll = new BLL.RENDATIX_B_Contract();
                    string ids = Request["IDS"].ToString();
                    if (contractBll.DeleteList(ids)) {
                        Response.Write("success");
                    }
                    else {
                        Response.Write("error");
                    }
                    Response.End();
                    return;
            }
        }
    }
}
namespace CRMSYS.Handlers.system {
    
    
    public class control : System.Web.UI.Page {
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
            switch (Request["Method"].ToString()) {
                case "loadRole":
                    BLL.system.RENDATIX_B_Role roleb1 = new BLL.system.RENDATIX_B_Role();
                    string did = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    Response.Clear();
                    Response.Write(roleb1.loadRole(edition, did));
                    Response.End();
                    break;
                case "updateRole":
                    BLL.system.RENDATIX_B_Role roleb2 = new BLL.system.RENDATIX_B_Role();
                    string tname = Request["name"];
                    did = Request["ID"];
                    Response.Clear();
                    Response.Write(roleb2.updateRole(tname, did));
                    Response.End();
                    break;
                case "delRole":
                    BLL.system.RENDATIX_B_Role roleb3 = new BLL.system.RENDATIX_B_Role();
                    did = Request["ID"];
                    Response.Clear();
                    Response.Write(roleb3.delRole(did));
                    Response.End();
                    break;
                case "addRole":
                    BLL.system.RENDATIX_B_Role roleb4 = new BLL.system.RENDATIX_B_Role();
                    tname = Request["name"];
                    string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    Response.Clear();
                    Response.Write(roleb4.addRole(tname, srvid));
                    Response.End();
                    break;
                case "loadau":
                    BLL.system.RENDATIX_B_Role roleb5 = new BLL.system.RENDATIX_B_Role();
                    srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    Response.Clear();
                    Response.Write(roleb5.loadAllRole(edition, srvid));
                    Response.End();
                    break;
                case "roleAu":
                    BLL.system.RENDATIX_B_Role roleb6 = new BLL.system.RENDATIX_B_Role();
                    srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string id = Request["ID"];
                    Response.Clear();
                    Response.Write(roleb6.getAuByRole(edition, id, srvid));
                    Response.End();
                    break;
                case "setau":
                    BLL.system.RENDATIX_B_Role roleb7 = new BLL.system.RENDATIX_B_Role();
                    did = Request["id"];
                    string aus = Request["data"];
                    srvid = Common.DESEncrypt.Decrypt(Request["srvid"]);
                    Response.Clear();
                    Response.Write(roleb7.saveAuByRole(did, aus, srvid, edition));
                    Response.End();
                    break;
            }
        }
    }
}
namespace CRMSYS.Handlers.Registration {
    
    
    public class CompanyInformation : System.Web.UI.Page {
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// appSettings["Edition"]为0时，为客户端版；为1时，为企业版；为2时，为B2C版。
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        
        /// <summary>
        /// 邮箱验证时间
        /// </summary>
        private static string YZTime = System.Configuration.ConfigurationManager.AppSettings["VerificationTime"];
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string method = Request["Method"];
            if ((method != null)) {
                switch (method) {
                    case "gshy":
                        string link = System.Configuration.ConfigurationManager.AppSettings["Link"];
                        string url = (link + "/Handlers/Registration/CompanyInformation.aspx?Method=gshy");
                        System.Net.HttpWebRequest request = ((System.Net.HttpWebRequest)(System.Net.WebRequest.Create(new System.Uri(url))));
                        System.Net.WebResponse response = request.GetResponse();
                        System.IO.Stream isvalue = response.GetResponseStream();
                        System.IO.StreamReader srvalue = new System.IO.StreamReader(isvalue);
                        string con = srvalue.ReadLine();
                        response.Close();
                        Response.Clear();
                        Response.Write(con);
                        Response.End();
                        return;
                    case "tj":
                        string serviceid = Request["ID"].ToString();
                        string sort = Request["gshy"].ToString();
                        string addrss = Request["gsdz"].ToString();
                        string website = Request["gsym"].ToString();
                        sort = Server.UrlDecode(sort);
                        addrss = Server.UrlDecode(addrss);
                        website = Server.UrlDecode(website);
                        BLL.RENDATIX_B_Registration bll = new BLL.RENDATIX_B_Registration();
                        Model.RENDATIX_M_Registration model = new Model.RENDATIX_M_Registration();
                        model.ServiceID = serviceid;
                        model.DomainName = website;
                        model.Address = addrss;
                        model.Sort = sort;
                        string str1 = bll.BCUpdate(model);
                        if ((str1 == "True")) {
                            Response.Write("sucess");
                        }
                        else {
                            Response.Write("failed");
                        }
                        Response.End();
                        return;
                    case "lj":
                        string lj = Request["lj"].ToString();
                        char[] separator = new char[] {
                                '|'};
                        string[] ary = lj.Split(separator);
                        string time = Common.DESEncrypt.Decrypt(ary[0].ToString());
                        string name = Common.DESEncrypt.Decrypt(ary[1].ToString());
                        string contacts = Common.DESEncrypt.Decrypt(ary[2].ToString());
                        string email = Common.DESEncrypt.Decrypt(ary[3].ToString());
                        string tel = Common.DESEncrypt.Decrypt(ary[4].ToString());
                        string tj = Common.DESEncrypt.Decrypt(ary[5].ToString());
                        serviceid = Common.DESEncrypt.Decrypt(ary[6].ToString());
                        string liulanqi = Common.DESEncrypt.Decrypt(ary[7].ToString());
                        string banben = Common.DESEncrypt.Decrypt(ary[8].ToString());
                        System.DateTime ftime = System.Convert.ToDateTime(time);
                        System.DateTime ntime = System.DateTime.Now;
                        System.DateTime dftime = System.DateTime.Parse(ftime.ToString());
                        System.TimeSpan dblFen = (ntime - dftime);
                        int zhi = System.Convert.ToInt32(Common.DESEncrypt.Decrypt(YZTime));
                        Response.Clear();
                        if ((dblFen.TotalHours < zhi)) {
                            System.Data.DataTable loginName = Common.DBHelper.GetDataTable("select ID,userName,userMM from RENDATIX_User where serviceID = \'" 
                                            + (serviceid.Replace("'", "''") + "\'"));
                            if ((loginName.Rows.Count > 0)) {
                                Response.Write(("False," + (serviceid + "")));
                                Response.End();
                            }
                            else {
                                bll = new BLL.RENDATIX_B_Registration();
                                model = new Model.RENDATIX_M_Registration();
                                model.Name = name;
                                model.Contacts = contacts;
                                model.Email = email;
                                model.Phone = tel;
                                model.ServiceID = serviceid;
                                model.Recommended = tj;
                                model.Webbrow = liulanqi;
                                model.WebVersion = banben;
                                str1 = bll.AddZhuCe(model);
                                if ((str1 
                                            == "True")) {
                                    Response.Write(("True," 
                                                    + (serviceid + ("," 
                                                    + (name + ("," + contacts))))));
                                    Response.End();
                                }
                                else {
                                    Response.Write(("False," + (serviceid + "")));
                                    Response.End();
                                }
                            }
                        }
                        else {
                            Response.Write(("False," + (serviceid + "")));
                            Response.End();
                        }
                        return;
                }
            }
            Response.Clear();
            Response.Write("error");
            Response.End();
        }
    }
}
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
                            string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                            string strWhere = "";
                            if ((Edition == "0")) {
                                strWhere = (" T.ServiceID = \'" 
                                            + (srvid + "\' "));
                            }
                            Response.Write(allbll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        else {
                            string name = System.Text.RegularExpressions.Regex.Replace(Request["name"].ToString(), @"[^\w\.]", "");
                            string value = Request["value"].ToString();
                            value = Server.UrlDecode(value).Replace("'", "''");
                            string strWhere = (" "
                                        + (name + (" like \'%"
                                        + (value + "%\' "))));
                            if ((Edition == "0")) {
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
                        model.ServiceID = Common.DESEncrypt.Decrypt(Request["ServiceID"].ToString());
                        bool flag = false;
                        BLL.RENDATIX_B_Services bll = new BLL.RENDATIX_B_Services();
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
                        return;
                    case "Del":
                        string id = Request["ID"].ToString();
                        bll = new BLL.RENDATIX_B_Services();
                        string str1 = bll.Delete(id).ToString();
                        if ((str1 == "True")) {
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
                        pageindex = Request["page"].ToString() == "0" ? 1 : System.Convert.ToInt32(Request["page"].ToString());
                        pagesize = System.Convert.ToInt32(Request["rows"].ToString());
                        BLL.common.RENDATIX_B_UserLog logbll = new BLL.common.RENDATIX_B_UserLog();
                        Response.Clear();
                        string hyid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                        string logWhere = "";
                        if ((Request["select"] == null)) {
                            if ((Edition == "0")) {
                                logWhere = (" T.serviceID = \'" 
                                            + (hyid + "\' "));
                            }
                            Response.Write(logbll.GetListByPage2Json(logWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                        }
                        else {
                            string selectname = System.Text.RegularExpressions.Regex.Replace(Request["select"].ToString(), @"[^\w\.]", "");
                            string valuename = Request["value"].ToString().Replace("'", "''");
                            if ((Edition == "0")) {
                                logWhere = (" T.serviceID = \'" 
                                            + (hyid + ("\' and " 
                                            + (selectname + (" like \'%" 
                                            + (valuename + "%\' "))))));
                            }
                            else {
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
