namespace CRMSYS.Handlers.IndividualCenter
{
    public partial class PhoneBook
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
