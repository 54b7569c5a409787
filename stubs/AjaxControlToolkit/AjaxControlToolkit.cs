/*
 * Stand-in for the AJAX Control Toolkit, which neither NuGet nor Debian serves here. It holds only
 * the members that EnhancedWebControls and the demo site call: ToolkitScriptManager and the
 * CalendarExtender with its CalendarPosition.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>The page's ScriptManager, under the name the site's master page declares.</summary>
    public class ToolkitScriptManager : ScriptManager
    {
    }

    /// <summary>Where the pop-up calendar opens, seen from its textbox.</summary>
    public enum CalendarPosition
    {
        BottomLeft,
        BottomRight,
        TopLeft,
        TopRight,
        Right,
        Left
    }

    /// <summary>Pops up a month calendar for a textbox.</summary>
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupButtonID { get; set; }
        public string Format { get; set; }
        public FirstDayOfWeek FirstDayOfWeek { get; set; }
        public CalendarPosition PopupPosition { get; set; }
        public string OnClientShown { get; set; }
        public string OnClientHidden { get; set; }
    }
}
