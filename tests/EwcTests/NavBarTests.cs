/*
 * Checks the navigation-bar and pop-up panel demo pages against the shared running site. Each test
 * opens its own cookie-keeping session, GETs a page and inspects the rendered markup through the
 * session's Tag, Inner and Attr regex helpers. Where a test posts back, the session rebuilds the
 * form from the last page, so state carried from one request to the next is exercised as a browser
 * would.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace EwcTests
{
    [Collection("site")]
    public class NavBarTests
    {
        /// <summary>
        /// Client id form with underscore separators, used to look up elements with Tag and Inner.
        /// </summary>
        private const string Bar1 = "ctl00_ContentPlaceHolder1_NavigationBar1";
        /// <summary>
        /// Form-name form with dollar separators and a trailing dollar, so appending "menuItem_2_3"
        /// gives a complete postback event target.
        /// </summary>
        private const string Bar2 = "ctl00$ContentPlaceHolder1$NavigationBar2$";
        private readonly SiteFixture _site;
        public NavBarTests(SiteFixture site) { _site = site; }

        [Fact]
        public void FirstGetRendersNavigationBar1WithDescriptionsAsDropDownTitles()
        {
            var s = _site.NewSession();
            s.Get("/NavBars.aspx");
            // The dropdown under item 0_2 of the first bar must hold the EnhancedTextBox link, and
            // the bar as a whole the Default.aspx link.
            Assert.Contains("href=\"#EnhancedTextBox\"", s.Inner(Bar1 + "_menuItem_0_2_dropdown"));
            Assert.Contains("href=\"#Default.aspx\"", s.Inner(Bar1));
            Assert.Equal("Test the Labeled Input Controls", WebSession.Attr(s.Tag(Bar1 + "_menuItem_0_2_button"), "title"));
            Assert.Equal("Test Panels and Popups", WebSession.Attr(s.Tag("ctl00_ContentPlaceHolder1_NavigationBar2_menuItem_0_15_button"), "title"));
        }

        [Fact]
        public void ClickingNavigationBar2ReportsTheChildOrParentItem()
        {
            var s = _site.NewSession();
            s.Get("/NavBars.aspx");
            // Tag returns null when no element has the id, so the result label must not be
            // rendered before any postback.
            Assert.Null(s.Tag("ctl00_ContentPlaceHolder1_lblResults1"));
            s.PostBack(Bar2 + "menuItem_2_3");
            string report = s.Inner("ctl00_ContentPlaceHolder1_lblResults1");
            Assert.Contains("Clicked Item Menu Id: 3<br/>Clicked Item Parent Id: 2<br/>Navigate Url: #EnhancedTextBox", report);
            // The first bar is checked again after the postback so that a click on the second bar
            // leaves the first bar's rendering unchanged.
            Assert.Contains("href=\"#EnhancedTextBox\"", s.Inner(Bar1 + "_menuItem_0_2_dropdown"));
            s.PostBack(Bar2 + "menuItem_0_1");
            report = s.Inner("ctl00_ContentPlaceHolder1_lblResults1");
            Assert.Contains("Clicked Item Menu Id: 1<br/>Clicked Item Parent Id: 1<br/>Navigate Url: #Default.aspx", report);
        }

        [Fact]
        public void PopUpPanelHidesTogglesAndKeepsItsStateAcrossPostBacks()
        {
            var s = _site.NewSession();
            s.Get("/PopUpPanels.aspx");
            const string panel = "ctl00_ContentPlaceHolder1_PopUpPanel1";
            // The panel starts visible; LinkButton1 hides it, a skin-checkbox postback must keep
            // it hidden, LinkButton2 shows it, and unchecking must keep it shown.
            Assert.DoesNotContain("display:none", s.Tag(panel));
            Assert.Contains("class=\"PopUpPanelContent\"", s.Html);
            s.PostBack("ctl00$ContentPlaceHolder1$LinkButton1");
            Assert.Contains("display:none", s.Tag(panel));
            string box = WebSession.Attr(s.Tag("ctl00_chkSkinned_RightCheckBox"), "name");
            s.PostBack(box, new Dictionary<string, string> { [box] = "on" });
            Assert.Contains("display:none", s.Tag(panel));
            s.PostBack("ctl00$ContentPlaceHolder1$LinkButton2");
            Assert.DoesNotContain("display:none", s.Tag(panel));
            // A null value removes the box from the posted fields, which is how a browser submits
            // an unchecked checkbox.
            s.PostBack(box, new Dictionary<string, string> { [box] = null });
            Assert.DoesNotContain("display:none", s.Tag(panel));
        }

        [Fact]
        public void ScratchpadShowsItsMenuWithAdminsThreeItems()
        {
            var s = _site.NewSession();
            s.Get("/Scratchpad.aspx");
            // This page's form id carries no prefix.
            Assert.Contains("form1", s.Tag("form1"));
            Assert.Equal("IMQ Administration", WebSession.Attr(s.Tag("ImqNavBar_menuItem_0_4_button"), "title"));
            // Captures the text of each link in the dropdown, in document order, so the assertion
            // below checks both the items and their order.
            var links = Regex.Matches(s.Inner("ImqNavBar_menuItem_0_4_dropdown"), "<a [^>]*>([^<]*)</a>");
            Assert.Equal(new[] { "Users", "Heirarchy", "Lookup Tables" }, System.Linq.Enumerable.Select(links, m => m.Groups[1].Value));
        }
    }
}
