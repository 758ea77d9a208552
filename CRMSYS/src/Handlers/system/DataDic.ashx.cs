/*
 * Handles data-dictionary requests chosen by Method: Load lists entries, add and edit write an
 * entry name, and del removes an entry by ID. Each branch decrypts the caller's service ID, passes
 * it with the Edition setting and the tbname value to the data-dictionary BLL object, and writes
 * that call's return value as the whole response.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Configuration;

namespace CRMSYS.Handlers.system
{
    /// <summary>
    /// DataDic 的摘要说明
    /// </summary>
    public class DataDic : System.Web.UI.Page
    {
        /// <summary>
        /// Read and decrypted once for all requests; the same value is passed to every BLL call,
        /// which decides how to use it.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.RENDATIX_B_DataDictionary bll = null;
            // A request without Method throws here, and a value matching no case writes nothing.
            switch (Request["Method"].ToString())
            {
                case "Load":
                    Response.Clear();
                    bll = new BLL.RENDATIX_B_DataDictionary();
                    string userid = Request["userid"].ToString();
                    string serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string tbname = Request["tbname"].ToString();
                    Response.Write(bll.GetDataDictionary(serviceID,Edition,tbname));
                    Response.End();
                    break;
                case "add":
                    Response.Clear();
                    bll = new BLL.RENDATIX_B_DataDictionary();
                    // serviceID and tbname were declared in the Load section; switch sections
                    // share one scope, so each case assigns them again before use.
                    serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    tbname = Request["tbname"].ToString();
                    // txtName is read only from the posted form, so add and edit need a POST body;
                    // the other values may come from the query string or the form.
                    string txtName = Request.Form["txtName"].ToString();
                    Response.Write(bll.addDataDictionary(txtName, serviceID, Edition, tbname));
                    Response.End();
                    break;
                case "del":
                    Response.Clear();
                    bll = new BLL.RENDATIX_B_DataDictionary();
                    serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    tbname = Request["tbname"].ToString();
                    string ID = Request["ID"].ToString();
                    Response.Write(bll.delDataDictionary(serviceID,ID,Edition,tbname));
                    Response.End();
                    break;
                case "edit":
                    Response.Clear();
                    bll = new BLL.RENDATIX_B_DataDictionary();
                    serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    tbname = Request["tbname"].ToString();
                    txtName = Request.Form["txtName"].ToString();
                    ID = Request["ID"].ToString();
                    Response.Write(bll.editDataDictionary(txtName,serviceID,ID,Edition,tbname));
                    Response.End();
                    break;
            }
        }
    }
}
