/*
 * HTTP handler that answers a Method of "loaddata" with one page of sales opportunities as JSON
 * from RENDATIX_B_SalesOpportunities, passing empty filter strings. Any other Method writes
 * nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Script.Serialization;
using BLL;
using BLL.KaiFaJiHua;
using Common;
using Model;


namespace CRMSYS.Handlers
{
    public class RENDATIX_XSJH : System.Web.IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            switch (context.Request["Method"].ToString())
            {
                case "loaddata":
                    // Page 0 counts as page 1, and the range is 1-based and inclusive: page 2 with
                    // rows 20 gives rows 21 to 40.
                    int pageIndex = context.Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(context.Request["page"].ToString());
                    int pageSize = Convert.ToInt32(context.Request["rows"].ToString());
                    RENDATIX_B_SalesOpportunities bll = new RENDATIX_B_SalesOpportunities();
                    context.Response.Write(bll.getListByPage2Json("", "", (pageIndex - 1) * pageSize + 1, pageIndex * pageSize, ""));
                   break;
            }
        }
      
        /// <summary>
        /// False makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
