/*
 * Exercises the ModalProgressPanels page. A trigger post-back writes a time into Label1 and leaves
 * Label2 empty. Each panel renders a hidden message and a RegisterModalProgressPanel call that
 * lists its trigger client IDs. Hiding and showing the items panel removes and then restores those
 * calls. A trigger naming no control fails the page with that control's ID in the error.
 */
using System.Net;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Xunit;

namespace EwcTests
{
    [Collection("site")]
    public class ModalProgressPanelTests
    {
        private const string P = "ctl00_ContentPlaceHolder1_";
        private readonly SiteFixture _site;
        public ModalProgressPanelTests(SiteFixture site) { _site = site; }

        [Fact]
        public void TriggerPostBackSetsTheLabelToATime()
        {
            var s = _site.NewSession();
            s.Get("/ModalProgressPanels.aspx");
            Assert.Equal("", s.Inner(P + "Label1"));
            s.PostBack("ctl00$ContentPlaceHolder1$LinkButton1");
            // Only a leading h:mm:ss or hh:mm:ss shape is required, so the exact time and any
            // suffix do not matter.
            Assert.Matches("^\\d{1,2}:\\d{2}:\\d{2}", s.Inner(P + "Label1"));
            Assert.Equal("", s.Inner(P + "Label2"));
        }

        /// <summary>
        /// Captures the JSON-like array of trigger client IDs from the panel's registration call.
        /// If there is no match, the group value is "", which the equality checks then fail on.
        /// </summary>
        private static string Registration(WebSession s, int panel) =>
            Regex.Match(s.Html, "RegisterModalProgressPanel\\(\"" + P + "ModalProgressPanel" + panel + "_Message\",\\[([^\\]]*)\\]\\)").Groups[1].Value;

        [Fact]
        public void PanelsRenderTheirHiddenMessageAndTriggersAndSurviveTheToggle()
        {
            var s = _site.NewSession();
            s.Get("/ModalProgressPanels.aspx");
            // The second round checks that the messages and registrations come back intact after a
            // hide-and-show cycle.
            for (int round = 0; round < 2; round++)
            {
                Assert.Contains("display:none", s.Tag(P + "ModalProgressPanel1_Message"));
                Assert.Contains("Panel 1", s.Inner(P + "ModalProgressPanel1_Message"));
                Assert.Contains("Panel 2", s.Inner(P + "ModalProgressPanel2_Message"));
                Assert.Equal("\"" + P + "LinkButton1\",\"" + P + "ddlTestDropDown\"", Registration(s, 1));
                Assert.Equal("\"" + P + "LinkButton3\"", Registration(s, 2));

                s.PostBack("ctl00$ContentPlaceHolder1$btnToggle");
                Assert.Null(s.Tag(P + "pnlItems"));
                // With pnlItems hidden, no panel registration is written at all.
                Assert.DoesNotContain("RegisterModalProgressPanel(\"", s.Html);
                s.PostBack("ctl00$ContentPlaceHolder1$btnToggle");
                Assert.NotNull(s.Tag(P + "pnlItems"));
            }
        }

        [Fact]
        public async Task TriggerNamingNoControlFailsWithItsId()
        {
            var s = _site.NewSession();
            var response = s.Fetch("/ModalTriggerMissing.aspx");
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            // The error page encodes the apostrophes around the panel and trigger IDs as &#39;.
            Assert.Contains("InvalidOperationException]: ModalProgressPanel &#39;Panel&#39;: the trigger control &#39;NoSuchButton&#39;", await response.Content.ReadAsStringAsync());
        }
    }
}
