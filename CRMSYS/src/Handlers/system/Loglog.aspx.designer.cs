namespace CRMSYS.Handlers.system
{
    public partial class Loglog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
