namespace EwcControlTest
{
    public partial class EnhancedCheckBoxes
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::EnhancedWebControls.EnhancedCheckBox EnhancedCheckBox1;
        protected global::EnhancedWebControls.EnhancedCheckBox EnhancedCheckBox2;
        protected global::EnhancedWebControls.EnhancedCheckBox EnhancedCheckBox3;
        protected global::EnhancedWebControls.EnhancedCheckBox EnhancedCheckBox4;
        protected global::EnhancedWebControls.EnhancedCheckBox EnhancedCheckBox5;
        protected global::EnhancedWebControls.EnhancedCheckBox EnhancedCheckBox6;
        protected global::System.Web.UI.WebControls.Label lblResults1;
    }
}
