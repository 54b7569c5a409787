/*
 * Posts the EnhancedCheckBoxes page's checkboxes back to the site and checks the effect. Changing
 * an auto-post-back box writes True or False into lblResults1, and posting the unchanged state
 * writes nothing. A label-mode box shows its value as text while its input and description stay
 * rendered but hidden. Each test uses a new session on the shared fixture.
 */
using System.Collections.Generic;
using Xunit;

namespace EwcTests
{
    [Collection("site")]
    public class CheckBoxTests
    {
        private const string P = "ctl00_ContentPlaceHolder1_";
        private readonly SiteFixture _site;
        public CheckBoxTests(SiteFixture site) { _site = site; }

        /// <summary>
        /// The input's name attribute is both the post-back event target and the form key for its
        /// checked state.
        /// </summary>
        private static string Box(WebSession s, int n) => WebSession.Attr(s.Tag(P + "EnhancedCheckBox" + n + "_RightCheckBox"), "name");

        [Fact]
        public void CheckingAnAutoPostBackBoxReportsTrueThenUncheckingReportsFalse()
        {
            var s = _site.NewSession();
            // The home page must link to this page before the page itself is loaded.
            Assert.Contains("href=\"EnhancedCheckBoxes.aspx\"", s.Get("/Default.aspx"));
            s.Get("/EnhancedCheckBoxes.aspx");
            Assert.Null(s.Tag(P + "lblResults1"));
            string box = Box(s, 1);
            // The handler casts its sender to EnhancedCheckBox, so the inner CheckBox as sender would fail the page.
            s.PostBack(box, new Dictionary<string, string> { [box] = "on" });
            Assert.Equal("Your checkbox is set to:True", s.Inner(P + "lblResults1"));
            Assert.Matches("\\bchecked\\b", s.Tag(P + "EnhancedCheckBox1_RightCheckBox"));
            // Posting the field as null leaves the box unchecked in the request, so the change
            // back to False is raised.
            s.PostBack(box, new Dictionary<string, string> { [box] = null });
            Assert.Equal("Your checkbox is set to:False", s.Inner(P + "lblResults1"));
        }

        [Fact]
        public void PostingTheCurrentStateRaisesNothing()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedCheckBoxes.aspx");
            // Box 1 stays unchecked, box 2 (Checked in markup) stays checked.
            s.PostBack(Box(s, 1));
            Assert.Null(s.Tag(P + "lblResults1"));
            // Box 2 starts checked from markup, so posting without overriding its field keeps it
            // checked and raises no change.
            s.PostBack(Box(s, 2));
            Assert.Null(s.Tag(P + "lblResults1"));
            Assert.Matches("\\bchecked\\b", s.Tag(P + "EnhancedCheckBox2_RightCheckBox"));
        }

        [Fact]
        public void LabelModeShowsTheValueAsTextWithTheInputsHidden()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedCheckBoxes.aspx");
            Assert.Equal("True", s.Inner(P + "EnhancedCheckBox3_RightLabel"));
            string input = s.Tag(P + "EnhancedCheckBox3_RightCheckBox");
            // The real input is still emitted, wrapped in a hidden span, so its state keeps
            // round-tripping while only the label is seen.
            Assert.Contains("<span style=\"display:none;\">" + input + "</span>", s.Html);
            Assert.Contains("<span id=\"" + P + "EnhancedCheckBox3_DescLabel\" style=\"display:none;\">LabelMode shows the value as text</span>", s.Html);
            // The label-mode input carries no onfocus handler.
            Assert.DoesNotContain("onfocus", input);
        }
    }
}
