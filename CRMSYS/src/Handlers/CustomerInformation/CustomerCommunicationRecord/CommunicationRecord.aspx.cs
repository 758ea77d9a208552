/*
 * Handles AJAX requests for a customer's communication records: paged listing and search, adding,
 * editing and deleting, chosen by the Method parameter. Every recognised case ends the response
 * and returns, so only a missing or unknown Method reaches the closing "error" reply. Text fields
 * are URL-decoded before use, and values placed into WHERE clauses have their single quotes
 * doubled.
 */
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
                        // srvid is required and decrypted on every listing call, even when Edition
                        // is not "0" and the value goes unused.
                        srvid = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                        BLL.CustomerInformation.RENDATIX_B_CommunicationRecord allbll = new BLL.CustomerInformation.RENDATIX_B_CommunicationRecord();
                        Response.Clear();
                        // Without a where parameter, the list is limited to one customer, whose
                        // number arrives as ID and is compared with KeHuBianHao. Edition "0" also
                        // restricts it to the service.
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
                            // The column name cannot be quoted, so the regex strips every
                            // character that is not a word character or a dot. For example,
                            // "Name;--" becomes "Name", which is then prefixed with "T.".
                            string name = System.Text.RegularExpressions.Regex.Replace(Request["name"].ToString(), @"[^\w\.]", "");
                            string value = Request["value"].ToString();
                            // value is decoded before its quotes are doubled, so a quote sent
                            // percent-encoded is still escaped.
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
                        // serviceid arrives encrypted and is decrypted here. The other fields are
                        // URL-decoded, and reserved is always an empty string for new records.
                        string serviceID = Common.DESEncrypt.Decrypt(Request["serviceid"].ToString());
                        string time = Request["sj"].ToString();
                        string addr = Request["dd"].ToString();
                        string com = Request["gy"].ToString();
                        string content = Request["xxxx"].ToString();
                        string reserved = "";
                        time = Server.UrlDecode(time);
                        addr = Server.UrlDecode(addr);
                        com = Server.UrlDecode(com);
                        // CR LF pairs, lone CR and lone LF are all removed after decoding, so the
                        // stored description is a single line.
                        content = Server.UrlDecode(content).Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                        BLL.CustomerInformation.RENDATIX_B_CommunicationRecord bll = new BLL.CustomerInformation.RENDATIX_B_CommunicationRecord();
                        string result = bll.SelectAdd(serviceID, id, time, addr, com, content, reserved);
                        if ((result 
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
                        // Only raw CR LF pairs are removed, and before decoding, so line breaks
                        // that arrive percent-encoded, or as a lone CR or LF, remain in the
                        // updated text.
                        content = Request["xxxx"].ToString().Replace("\r\n", "");
                        reserved = "";
                        time = Server.UrlDecode(time);
                        addr = Server.UrlDecode(addr);
                        com = Server.UrlDecode(com);
                        content = Server.UrlDecode(content);
                        bll = new BLL.CustomerInformation.RENDATIX_B_CommunicationRecord();
                        // SelectUpdate receives no customer or service value, only the record id
                        // from JwjlID and the edited fields.
                        result = bll.SelectUpdate(jlid, time, addr, com, content, reserved);
                        if ((result == "True")) {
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
                        // Delete's boolean is compared through its string "True". Success replies
                        // in this file are spelled "sucess", which clients must match.
                        result = bll.Delete(id).ToString();
                        if ((result == "True")) {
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
