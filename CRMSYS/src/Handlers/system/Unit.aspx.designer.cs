namespace CRMSYS.Handlers.system
{
    public partial class Unit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
