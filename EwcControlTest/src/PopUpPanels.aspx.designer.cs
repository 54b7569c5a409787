namespace EwcControlTest
{
    public partial class PopUpPanels
    {
        protected global::System.Web.UI.UpdatePanel updatePanel1;
        protected global::EnhancedWebControls.PopUpPanel PopUpPanel1;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    }
}
