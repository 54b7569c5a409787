namespace EwcControlTest {

    public partial class Site1 {

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::AjaxControlToolkit.ToolkitScriptManager ScriptManager1;

        protected global::EnhancedWebControls.EnhancedCheckBox chkSkinned;

        protected global::EnhancedWebControls.NavBar NavigationBar;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
