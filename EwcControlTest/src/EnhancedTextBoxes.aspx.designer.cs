namespace EwcControlTest
{
    public partial class EnhancedTextBoxes
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox1;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox2;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox3;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox4;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox5;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox6;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox8;
        protected global::EnhancedWebControls.EnhancedTextBox EnhancedTextBox7;
        protected global::EnhancedWebControls.EnhancedTextBox txtTestBox1;
        protected global::System.Web.UI.WebControls.Label lblResults1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::EnhancedWebControls.EnhancedTextBox txtTestBox2;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.WebControls.Label lblResults2;
    }
}
