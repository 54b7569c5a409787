using System.Web.UI;

[assembly: WebResource("EnhancedWebControls.Resources.LabeledInputDefaultStyleSheet.css", "text/css")]
[assembly: WebResource("EnhancedWebControls.Resources.NavBarDefaultStyleSheet.css", "text/css")]
[assembly: WebResource("EnhancedWebControls.Resources.CalendarIcon.png", "image/png")]
[assembly: WebResource("EnhancedWebControls.ClientScripts.TextBoxBehavior.js", "text/javascript")]
[assembly: WebResource("EnhancedWebControls.ClientScripts.MultiSelectBehavior.js", "text/javascript")]
