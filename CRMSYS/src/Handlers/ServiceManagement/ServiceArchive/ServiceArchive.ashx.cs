/*
 * Declares a Web Forms page class with one form field and an empty Page_Load, so on the server the
 * page only runs the base Page lifecycle with no logic of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.Sql;

namespace CRMSYS.Handlers.ServiceManagement.ServiceArchive
{
    public class ServiceArchive:Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
                
        }
    }
}
