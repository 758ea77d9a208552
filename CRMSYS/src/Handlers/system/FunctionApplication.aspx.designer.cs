namespace CRMSYS.Handlers.system
{
    public partial class FunctionApplication
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
