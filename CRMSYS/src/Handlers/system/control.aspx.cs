/*
 * Answers role-management AJAX calls: the Method request value picks one role operation, and the
 * string result of a new BLL role object becomes the whole response. The Edition setting is
 * decrypted from configuration on every request and passed to the loading and authority calls.
 * Most cases receive srvid DES-encrypted and decrypt it with Common.DESEncrypt.Decrypt before use.
 * updateRole and delRole take the ID exactly as posted.
 */
namespace CRMSYS.Handlers.system {
    
    
    public class control : System.Web.UI.Page {
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
            // A Method value that matches no case runs none of the role operations.
            switch (Request["Method"].ToString()) {
                case "loadRole":
                    BLL.system.RENDATIX_B_Role roleb1 = new BLL.system.RENDATIX_B_Role();
                    // In loadRole the decrypted srvid is held in did and passed where the other
                    // cases pass srvid.
                    string did = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    // Clear drops anything already buffered, so the body is only the BLL result.
                    // Response.End then stops the page, so the break after it is not reached in a
                    // normal run.
                    Response.Clear();
                    Response.Write(roleb1.loadRole(edition, did));
                    Response.End();
                    break;
                case "updateRole":
                    BLL.system.RENDATIX_B_Role roleb2 = new BLL.system.RENDATIX_B_Role();
                    string tname = Request["name"];
                    // did and tname reuse variables declared in earlier cases, because a C# switch
                    // shares one scope. Only the assignment is repeated here.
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
                    // setau reads the role key from lowercase id, and data carries the authority
                    // list as posted. The edition is passed last to saveAuByRole.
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
