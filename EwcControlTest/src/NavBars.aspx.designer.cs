namespace EwcControlTest
{
    public partial class NavBars
    {
        protected global::System.Web.UI.UpdatePanel updatePanel1;
        protected global::EnhancedWebControls.NavBar NavigationBar1;
        protected global::EnhancedWebControls.NavBar NavigationBar2;
        protected global::System.Web.UI.WebControls.Label lblResults1;
    }
}
