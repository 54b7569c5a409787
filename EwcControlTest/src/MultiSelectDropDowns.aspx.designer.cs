namespace EwcControlTest
{
    public partial class MultiSelectDropDowns
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel;
        protected global::EnhancedWebControls.MultiSelectDropDown MultiSelectDropDown2;
        protected global::EnhancedWebControls.MultiSelectDropDown MultiSelectDropDown3;
        protected global::EnhancedWebControls.MultiSelectDropDown MultiSelectDropDown5;
        protected global::System.Web.UI.WebControls.Label lblResults1;
        protected global::EnhancedWebControls.MultiSelectDropDown MultiSelectDropDown4;
        protected global::EnhancedWebControls.MultiSelectDropDown MultiSelectDropDown1;
        protected global::EnhancedWebControls.MultiSelectDropDown MultiSelectDropDown6;
    }
}
