namespace EwcControlTest
{
    public partial class EnhancedDropDowns
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::EnhancedWebControls.EnhancedDropDown EnhancedDropDown1;
        protected global::EnhancedWebControls.EnhancedDropDown EnhancedDropDown2;
        protected global::EnhancedWebControls.EnhancedDropDown EnhancedDropDown5;
        protected global::EnhancedWebControls.EnhancedDropDown EnhancedDropDown4;
        protected global::EnhancedWebControls.EnhancedDropDown EnhancedDropDown3;
        protected global::System.Web.UI.WebControls.Label lblResults1;
    }
}
