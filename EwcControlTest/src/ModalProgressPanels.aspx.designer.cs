namespace EwcControlTest {

    public partial class ModalProgressPanels {

        protected global::System.Web.UI.UpdatePanel updatePanel1;

        protected global::System.Web.UI.WebControls.LinkButton btnToggle;

        protected global::System.Web.UI.WebControls.Panel pnlItems;

        protected global::EnhancedWebControls.ModalProgressPanel ModalProgressPanel1;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton2;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::EnhancedWebControls.EnhancedDropDown ddlTestDropDown;

        protected global::EnhancedWebControls.ModalProgressPanel ModalProgressPanel2;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton3;

        protected global::System.Web.UI.WebControls.LinkButton LinkButton4;

        protected global::System.Web.UI.WebControls.Label Label2;
    }
}
