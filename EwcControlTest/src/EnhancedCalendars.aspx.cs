/*
 * Code-behind for a page with five calendar controls. On every load it hides the result label and
 * gives all five calendars the same CSS class, "MySkin" or empty, chosen by the master page's skin
 * checkbox. When its handler runs, it shows the fifth calendar's text in that label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EnhancedWebControls;

namespace EwcControlTest {
    public partial class EnhancedCalendars : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
            // The label is reset on every request, including postbacks. ASP.NET fires control
            // events after Page_Load, so TextChangedHandler can still show it again later in the
            // same request.
            lblResults1.Text = null;
            lblResults1.Visible = false;
            var cssClassName = "";

            // apply custom skin
            if (((Site1)this.Master).ApplySkin) cssClassName = "MySkin";

            EnhancedCalendar1.CssClass = cssClassName;
            EnhancedCalendar2.CssClass = cssClassName;
            EnhancedCalendar3.CssClass = cssClassName;
            EnhancedCalendar4.CssClass = cssClassName;
            EnhancedCalendar5.CssClass = cssClassName;

        }

        protected void TextChangedHandler(object sender, EventArgs e) {
            // The calendar text is user-entered, so it is HTML-encoded before it goes into the
            // label.
            lblResults1.Text = "You picked this date: " + HttpUtility.HtmlEncode(EnhancedCalendar5.Text);
            lblResults1.Visible = true;
        }

    }
}
