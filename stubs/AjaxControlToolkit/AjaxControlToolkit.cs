/*
 * Stand-in for the AJAX Control Toolkit, which neither NuGet nor Debian serves here. It holds only
 * the members that EnhancedWebControls and the demo site call: ToolkitScriptManager and the
 * CalendarExtender with its CalendarPosition. The extender's client half is CalendarExtender.js,
 * embedded in this assembly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("AjaxControlToolkit.CalendarExtender.js", "text/javascript")]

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

    /// <summary>
    /// Pops up a month calendar for a textbox when its button is clicked. The picked day is written
    /// into the textbox in Format and the textbox's change event is raised.
    /// </summary>
    public class CalendarExtender : Control
    {
        private const string ScriptResourceName = "AjaxControlToolkit.CalendarExtender.js";

        #region Properties

        /// <summary>
        /// UniqueID (or ID) of the textbox. Only its last '$' segment is used, looked up in the
        /// extender's naming container at render time.
        /// </summary>
        public string TargetControlID { get; set; }

        /// <summary>UniqueID (or ID) of the control that opens the pop-up, found like TargetControlID.</summary>
        public string PopupButtonID { get; set; }

        /// <summary>Date format of the picked day. Empty: the server culture's short date pattern.</summary>
        public string Format { get; set; }

        /// <summary>First day of the pop-up's weeks. Default: the server culture's.</summary>
        public FirstDayOfWeek FirstDayOfWeek { get; set; }

        public CalendarPosition PopupPosition { get; set; }

        /// <summary>Function expression called when the pop-up opens.</summary>
        public string OnClientShown { get; set; }

        /// <summary>Function expression called when the pop-up closes.</summary>
        public string OnClientHidden { get; set; }

        #endregion

        #region PreRendering and Rendering

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // The resource only defines CalendarExtender_Create; each rendered instance calls it.
            ScriptManager.RegisterClientScriptResource(this, typeof(CalendarExtender), ScriptResourceName);
        }

        /// <summary>
        /// Writes no markup: registers the startup script that binds the textbox and the button, so
        /// only an extender that is rendered (and every time its UpdatePanel is) is bound.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            DateTimeFormatInfo dates = CultureInfo.CurrentCulture.DateTimeFormat;
            var options = new Dictionary<string, object>
            {
                { "target", FindInNamingContainer(TargetControlID).ClientID },
                { "button", FindInNamingContainer(PopupButtonID).ClientID },
                { "format", string.IsNullOrEmpty(Format) ? dates.ShortDatePattern : Format },
                { "firstDay", FirstDayOfWeek == FirstDayOfWeek.Default ? (int)dates.FirstDayOfWeek : (int)FirstDayOfWeek },
                { "position", PopupPosition.ToString() },
                { "months", dates.MonthNames },
                { "shortMonths", dates.AbbreviatedMonthNames },
                { "days", dates.ShortestDayNames }
            };
            string script = "CalendarExtender_Create(" + new JavaScriptSerializer().Serialize(options) + ", "
                + (string.IsNullOrEmpty(OnClientShown) ? "null" : OnClientShown) + ", "
                + (string.IsNullOrEmpty(OnClientHidden) ? "null" : OnClientHidden) + ");";
            ScriptManager.RegisterStartupScript(this, typeof(CalendarExtender), ClientID, script, true);
        }

        private Control FindInNamingContainer(string uniqueId)
        {
            return NamingContainer.FindControl(uniqueId.Substring(uniqueId.LastIndexOf('$') + 1));
        }

        #endregion
    }
}
