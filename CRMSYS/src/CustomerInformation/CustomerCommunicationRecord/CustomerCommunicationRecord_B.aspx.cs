/*
 * Code-behind for a page that declares a head element and a form named UpdateKH as fields; its
 * Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace CRMSYS.CustomerInformation.CustomerCommunicationRecord
{
    public class CustomerCommunicationRecord_B : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm UpdateKH;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
