/*
 * Serves contract statistics as a response body. The "method" value selects the action, and only
 * "StaticAll" is handled. That action builds a SQL condition fragment from optional start and end
 * dates and, when the decrypted Edition setting is "0", from the decrypted service ID. It hands
 * the fragment and the "type" value to RENDATIX_B_ContractStatic.selectHTTime and writes the
 * result. Any other method value writes nothing.
 */
namespace CRMSYS.Handlers.Reports
{
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Services;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Model;
    using System.Web.UI;
    using BLL;
    using BLL.common;
    using BLL.KaiFaJiHua;
    using BLL.RENDATIX_B_SalesApplication;
    using Common;
    using System.Web.Script.Serialization;

    public class Contract : System.Web.UI.Page
    {
        /// <summary>
        /// Decrypted once, when the type is first used, and shared by all requests. The value "0"
        /// turns on filtering by service ID.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);

        protected void Page_Load(object sender, EventArgs e)
        {
            // A request without "method" throws a NullReferenceException here.
            string method = Request["method"].ToString();
            string start;
            string end;
            string serviceID;
            string types;
            string condition;
            switch (method)
            {
                case "StaticAll":
                    // Single quotes are doubled so the text stays inside the quoted T-SQL literals
                    // built below. A missing value becomes "" and adds no date term.
                    start = (Request["start"] ?? "").Replace("'", "''");
                    end = (Request["end"] ?? "").Replace("'", "''");
                    serviceID = "";
                    types = Request["type"].ToString();
                    condition = "";
                    if (Edition == "0")
                    {
                        serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                        condition = condition + " and ht.ServiceID = '" + serviceID + "' ";
                    }
                    // CONVERT style 120 yields "yyyy-mm-dd hh:mi:ss", and nvarchar(11) keeps the
                    // date plus one space, so the comparison is textual. With start S and end E
                    // the fragment is " and (CONVERT(...)>='S' and CONVERT(...)<='E') ". With only
                    // E it is a single unparenthesised term.
                    if (start.Length > 0)
                    {
                        condition = condition + " and (CONVERT(nvarchar(11),ht.timeStr,120)>='" + start + "'";
                        if (end.Length > 0)
                        {
                            condition = condition + " and CONVERT(nvarchar(11),ht.timeStr,120)<='" + end + "') ";
                        }
                        else
                        {
                            condition += ") ";
                        }
                    }
                    else
                    {
                        if (end.Length > 0)
                        {
                            condition = condition + " and CONVERT(nvarchar(11),ht.timeStr,120)<='" + end + "'";
                        }
                    }
                    Response.Clear();
                    BLL.RENDATIX_B_ContractStatic cs = new BLL.RENDATIX_B_ContractStatic();
                    Response.Write(cs.selectHTTime(condition, types));
                    // In ASP.NET, Response.End stops the page by aborting the thread, so the break
                    // is not reached normally.
                    Response.End();
                    break;
            }
        }
    }
}
