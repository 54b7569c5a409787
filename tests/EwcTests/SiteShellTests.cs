/*
 * Checks the shared site shell: the menu from the master page, the skin checkbox that posts back,
 * and the resource handler URLs the pages link to. Each test uses its own session against the
 * fixture's running site.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EwcTests
{
    [Collection("site")]
    public class SiteShellTests
    {
        private readonly SiteFixture _site;
        public SiteShellTests(SiteFixture site) { _site = site; }

        [Fact]
        public void HomePageShowsTheMenuThroughTheMasterPage()
        {
            var s = _site.NewSession();
            string html = s.Get("/");
            Assert.Contains("Demo pages", html);
            // On the home page, item 0_1 carries the selected style. Below, on
            // EnhancedCheckBoxes.aspx, the selection moves to parent button 0_2 and item 0_1
            // returns to the plain style.
            Assert.Contains("EWC__NavButtonSelected", s.Tag("ctl00_NavigationBar_menuItem_0_1"));
            string dropDown = s.Inner("ctl00_NavigationBar_menuItem_0_2_dropdown");
            Assert.Contains("href=\"EnhancedTextBoxes.aspx\"", dropDown);
            Assert.Contains("href=\"MultiSelectDropDowns.aspx\"", dropDown);
            // These two pages must not appear anywhere on the home page.
            Assert.DoesNotContain("EnhancedButtons.aspx", html);
            Assert.DoesNotContain("MessageBoxes.aspx", html);
            Assert.Contains("class=\"EWC__ParentButton\"", s.Tag("ctl00_NavigationBar_menuItem_0_2_button"));

            s.Get("/EnhancedCheckBoxes.aspx");
            Assert.Contains("class=\"EWC__ParentButtonSelected\"", s.Tag("ctl00_NavigationBar_menuItem_0_2_button"));
            Assert.Contains("class=\"EWC__NavButton\"", s.Tag("ctl00_NavigationBar_menuItem_0_1"));
        }

        [Fact]
        public void ApplySkinPostsBackAndStaysChecked()
        {
            var s = _site.NewSession();
            s.Get("/Default.aspx");
            string box = WebSession.Attr(s.Tag("ctl00_chkSkinned_RightCheckBox"), "name");
            s.PostBack(box, new Dictionary<string, string> { [box] = "on" });
            Assert.Matches("\\bchecked\\b", s.Tag("ctl00_chkSkinned_RightCheckBox"));
            // A postback with no changes re-sends the box only because the last page rendered it
            // with "checked", so this verifies the checked state survives a round trip.
            s.PostBack("", null);
            Assert.Matches("\\bchecked\\b", s.Tag("ctl00_chkSkinned_RightCheckBox"));
        }

        [Fact]
        public void ResourceUrlsAnswerWithTheirContent()
        {
            var s = _site.NewSession();
            string html = s.Get("/ResourcesTest.aspx");
            // Gathers each distinct WebResource or ScriptResource URL from href and src
            // attributes, decoding &amp; in their query strings.
            var urls = Regex.Matches(html, "(?:href|src)=\"(/(?:Web|Script)Resource\\.axd[^\"]*)\"").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).Distinct().ToList();
            // Each URL is fetched, and its status, media type and body are recorded so the checks
            // below can look for the stylesheet and the script among them.
            var bodies = urls.Select(u => s.Fetch(u)).Select(r => (r.StatusCode, Type: r.Content.Headers.ContentType?.MediaType, Body: r.Content.ReadAsStringAsync().Result)).ToList();
            Assert.All(bodies, b => Assert.Equal(HttpStatusCode.OK, b.StatusCode));
            Assert.Contains(bodies, b => b.Type == "text/css" && b.Body.Contains(".EWC__TextBox"));
            Assert.Contains(bodies, b => b.Type == "text/javascript" && b.Body.Contains("function ChangeField"));
            // The icon URL comes from an inline background-image style rather than from href or
            // src.
            string icon = Regex.Match(html, "background-image:url\\((/WebResource\\.axd[^)]*)\\)").Groups[1].Value;
            var png = s.Fetch(WebUtility.HtmlDecode(icon));
            Assert.Equal("image/png", png.Content.Headers.ContentType?.MediaType);

            html = s.Get("/Default.aspx");
            // The sequence is lazy, so the stylesheets are fetched only while Assert.Contains
            // enumerates them.
            var navCss = Regex.Matches(html, "href=\"(/WebResource\\.axd[^\"]*)\"").Select(m => s.Fetch(WebUtility.HtmlDecode(m.Groups[1].Value)).Content.ReadAsStringAsync().Result);
            Assert.Contains(navCss, body => body.Contains(".EWC__NavBar"));
        }
    }
}
