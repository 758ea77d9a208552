/*
 * Page with an empty Page_Load, so a request runs only the standard page lifecycle and renders
 * whatever markup the page defines.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.Web.Security;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CRMSYS.Handlers.ServiceManagement.ServiceFeedback
{
    public class ServiceFeedback : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {  
        }
    }
}
