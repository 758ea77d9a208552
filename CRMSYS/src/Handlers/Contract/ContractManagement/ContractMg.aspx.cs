/*
 * Serves AJAX calls for contracts and their collection plans, dispatching on the Method parameter
 * and answering with BLL output or a short status word. Each case writes its reply and ends the
 * response itself. A Method that matches no case falls out of the switch with nothing written.
 * When the Edition setting decrypts to "0", list queries are narrowed to the ServiceID decrypted
 * from srvid. All switch sections share one scope, so later cases reuse names such as bll, model,
 * id and fp after assigning them.
 */
namespace CRMSYS.Handlers.Contract.ContractManagement {
    
    
    public class ContractMg : System.Web.UI.Page {
        
        /// <summary>
        /// appSettings["Edition"]为0时，为客户端版；为1时，为企业版；为2时，为B2C版。
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        
        protected void Page_Load(object sender, System.EventArgs e) {
            // Request.Params searches the query string, form, cookies and server variables, so
            // Method may come from any of them.
            switch (Request.Params["Method"].ToString()) {
                case "All":
                    int pageindex;
                    int pagesize;
                    BLL.RENDATIX_B_Contract contractBll;
                    // Page "0" is treated as page 1. The range passed to SelectAll is 1-based and
                    // inclusive, so page 3 with rows 10 asks for rows 21 to 30.
                    if ((Request["page"].ToString() == "0")) {
                        pageindex = 1;
                    }
                    else {
                        pageindex = System.Convert.ToInt32(Request["page"].ToString());
                    }
                    pagesize = System.Convert.ToInt32(Request["rows"].ToString());
                    contractBll = new BLL.RENDATIX_B_Contract();
                    Response.Clear();
                    // Only the presence of where matters; its value is never read. Its presence
                    // switches from the plain list to the htkhname/htlinkman search.
                    if ((Request["where"] == null)) {
                        string strWhere = "";
                        if ((Edition == "0")) {
                            // Quotes are doubled because the decrypted value is spliced into a SQL
                            // string literal. An empty strWhere leaves the list unscoped.
                            string srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                            strWhere = (" T.ServiceID = \'" 
                                        + (srvid + "\' "));
                        }
                        // The result of SelectAll is written as is, so the client receives
                        // whatever text format that method produces.
                        Response.Write(contractBll.SelectAll(strWhere, "", (pageindex - 1) * pagesize + 1, pageindex * pagesize));
                    }
                    else {
                        // htkhname is matched against contractNO and htlinkman against
                        // customerName, both as LIKE '%value%' patterns, so empty inputs put no
                        // restriction on non-null values.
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
                    // Every form field read here must be present, since ToString is called on
                    // each. ContrSer carries an encrypted service ID that is decrypted before
                    // storage.
                    Model.RENDATIX_M_Contract model = new Model.RENDATIX_M_Contract();
                    model.contractNO = Request.Form["ContractID"].ToString();
                    model.contractName = Request.Form["ContractName"].ToString();
                    model.customerName = Request.Form["ConCustom"].ToString();
                    // ContrDate and ContrSum go through Convert, which parses with the server's
                    // current culture and throws on text it cannot read.
                    model.signingDate = System.Convert.ToDateTime(Request.Form["ContrDate"].ToString());
                    model.State = Request.Form["ContrType"].ToString();
                    model.CheckState = Request.Form["ContrCheck"].ToString();
                    model.AmountMoney = System.Convert.ToDecimal(Request.Form["ContrSum"].ToString());
                    model.Contacts = Request.Form["ContrLink"].ToString();
                    model.ContactTelephone = Request.Form["ContrTel"].ToString();
                    model.ContactEmail = Request.Form["ContrEmail"].ToString();
                    model.ContactAddress = Request.Form["ContrAddr"].ToString();
                    model.Remarks = Request.Form["ContrBz"].ToString();
                    model.ServiceID = Common.DESEncrypt.Decrypt(Request.Form["ContrSer"].ToString());
                    model.PayType = Request.Form["ContrPay"].ToString();
                    model.Attachments = Request.Form["ContrAttr"].ToString();
                    // ContrFp arrives as an integer. Convert.ToBoolean maps 0 to false and any
                    // other value to true, so "1" and "2" both set FaPiao.
                    int fp = System.Convert.ToInt32(Request.Form["ContrFp"].ToString());
                    model.FaPiao = System.Convert.ToBoolean(fp);
                    model.DdId = Request.Form["ContrDD"].ToString();
                    // The raw ContrPlan string is passed unparsed to AddHT alongside the contract.
                    string planData = Request.Form["ContrPlan"].ToString();
                    BLL.RENDATIX_B_Contract bll = new BLL.RENDATIX_B_Contract();
                    Response.Clear();
                    if (bll.AddHT(model, planData)) {
                        Response.Write("success");
                    }
                    else {
                        Response.Write("failed");
                    }
                    Response.End();
                    return;
                case "AddPlan":
                    Model.RENDATIX_M_CollectionPlan pmodel = new Model.RENDATIX_M_CollectionPlan();
                    // PAddHtID fills the plan's parentID. PAddSerID is decrypted in the same way
                    // as ContrSer.
                    pmodel.parentID = Request.Form["PAddHtID"].ToString();
                    pmodel.dueDates = System.Convert.ToDateTime(Request.Form["PDate"].ToString());
                    pmodel.receivedAmount = System.Convert.ToDecimal(Request.Form["PMoney"].ToString());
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
                    // bll was declared in the Add section and is assigned again here, because
                    // switch sections share declarations but not assignments.
                    bll = new BLL.RENDATIX_B_Contract();
                    Response.Clear();
                    string id = Request["id"].ToString();
                    Response.Write(bll.GetByID(id));
                    Response.End();
                    return;
                case "GetPlanByHt":
                    bllplan = new BLL.RENDATIX_B_CollectionPlan();
                    Response.Clear();
                    // The id parameter is handed to the collection-plan BLL's GetByID, and its
                    // result is written unchanged.
                    id = Request["id"].ToString();
                    Response.Write(bllplan.GetByID(id));
                    Response.End();
                    return;
                case "Update":
                    model = new Model.RENDATIX_M_Contract();
                    bll = new BLL.RENDATIX_B_Contract();
                    // The stored record is loaded first, so fields this form does not send, such
                    // as CheckState, keep their saved values.
                    model = bll.GetModel(Request.Form["Contrid"].ToString());
                    model.contractNO = Request.Form["ContractID"].ToString();
                    model.contractName = Request.Form["ContractName"].ToString();
                    model.customerName = Request.Form["ConCustom"].ToString();
                    model.salesMan = Request.Form["ConSaler"].ToString();
                    model.signingDate = System.Convert.ToDateTime(Request.Form["ContrDate"].ToString());
                    model.signingStaff = Request.Form["ContrQd"].ToString();
                    // State is reset to "新建" on every update, whatever the previous state was.
                    model.State = "新建";
                    model.AmountMoney = System.Convert.ToDecimal(Request.Form["ContrSum"].ToString());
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
                    // Delete's boolean is compared through its string form "True". The success
                    // reply here is spelled "sucess", unlike the Add and DelPlan replies, so
                    // callers must match that exact text.
                    string result = contractBll.Delete(id).ToString();
                    if ((result == "True")) {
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
                    // The plan BLL's Delete result is tested as a boolean directly, with no string
                    // comparison.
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
                    // IDS is forwarded to DeleteList as received. On failure this case replies
                    // "error" rather than "failed".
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
