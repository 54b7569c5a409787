using System;
using System.Linq;
using System.Text;
using System.Web.UI;

namespace EnhancedWebControls
{
    public static class WebControlUtilities
    {
        /// <summary>
        /// Extension Method - Finds a Control recursively. Note that FindControl() is not recursive.
        /// </summary>
        public static System.Web.UI.Control RecursiveFindControl (this System.Web.UI.Control ctrl, string controlId)
        {
            foreach (System.Web.UI.Control control in ctrl.Controls)
            {
                if (string.Compare (control.ID, controlId, true) == 0)
                    return control;

                if (control.Controls.Count > 0)
                {
                    System.Web.UI.Control foundControl = RecursiveFindControl (control, controlId);
                    if (foundControl != null)
                        return foundControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Extension Method - Returns the browser version as a double, 0 if parsing fails
        /// </summary>
        /// <returns>Version Number as a Double, 0 if Parsing Fails</returns>
        public static double VersionAsDouble(this System.Web.HttpBrowserCapabilities browser)
        {
            double version = 0;
            double.TryParse(browser.Version, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version);

            return version;
        }

        /// <summary>
        /// Extension Method - Convenience method - determines if the browser is Internet Explorer
        /// </summary>
        public static bool IsBrowserIE(this System.Web.HttpBrowserCapabilities browser)
        {
            if (browser.Browser.ToUpper() == "IE")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Extension Method - Convenience method - If IE, determines if it's version is less than 7
        /// If not IE, it returns False.
        /// </summary>
        /// <returns>
        /// Returns True if IE 6.0 or lower, otherwise returns False
        /// </returns>
        public static bool IsBrowserIE6orLower(this System.Web.HttpBrowserCapabilities browser)
        {
            if (browser.IsBrowserIE())
                if (browser.VersionAsDouble() < 7)
                    return true;

            return false;
        }

        /// <summary>
        /// Extension Method - Convenience method - If IE, determines if it's version is 7
        /// If not IE, it returns False.
        /// </summary>
        /// <returns>
        /// Returns True if 7, false otherwise
        /// </returns>
        public static bool IsBrowserIE7(this System.Web.HttpBrowserCapabilities browser)
        {
            if (browser.IsBrowserIE())
                if (Convert.ToInt32(Math.Floor(browser.VersionAsDouble())) == 7)
                    return true;

            return false;
        }

        /// <summary>
        /// Extension Method - Convenience method - determines if the browser is Mozilla FireFox
        /// </summary>
        public static bool IsBrowserFirefox(this System.Web.HttpBrowserCapabilities browser)
        {
            if (browser.Browser.Contains("Firefox"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the text as a double-quoted JavaScript string literal that stays intact inside
        /// an HTML attribute and inside a script block.
        /// </summary>
        public static string EncodeJsString(string s)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in s ?? string.Empty)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\'': sb.Append("\\'"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '<': sb.Append("\\x3c"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.Append('"').ToString();
        }
    }
}
