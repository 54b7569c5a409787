namespace EwcControlTest
{
    public partial class Scratchpad
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::EnhancedWebControls.NavBar ImqNavBar;
    }
}
