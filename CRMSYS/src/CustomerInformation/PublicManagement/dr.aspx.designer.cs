namespace CRMSYS.CustomerInformation.PublicManagement
{
    public partial class dr
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.Button btnUpload;
    }
}
