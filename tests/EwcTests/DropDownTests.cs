/*
 * Checks the dropdowns on the EnhancedDropDowns page through their rendered option lists. Options
 * turns a list into "value|text" strings, which the tests compare across a first view and a
 * post-back. Choosing a state reports it, bound and static lists keep their items after the
 * post-back, and label-mode or error-styled dropdowns render as expected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace EwcTests
{
    [Collection("site")]
    public class DropDownTests
    {
        private const string P = "ctl00_ContentPlaceHolder1_";
        private readonly SiteFixture _site;
        public DropDownTests(SiteFixture site) { _site = site; }

        /// <summary>
        /// The regex allows attributes before value=, so a selected option still matches. A missing
        /// list gives "" and so an empty result instead of a null error.
        /// </summary>
        private static List<string> Options(WebSession s, string id) =>
            Regex.Matches(s.Inner(P + id + "_RightDropDown") ?? "", "<option\\b[^>]*value=\"([^\"]*)\"[^>]*>([^<]*)</option>")
                .Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value).ToList();

        [Fact]
        public void ChoosingAStateReportsItAndTheListsSurvive()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedDropDowns.aspx");
            Assert.Null(s.Tag(P + "lblResults1"));
            string select = WebSession.Attr(s.Tag(P + "EnhancedDropDown3_RightDropDown"), "name");
            s.PostBack(select, new Dictionary<string, string> { [select] = "TX" });
            Assert.Equal("You Selected: TX - Texas", s.Inner(P + "lblResults1"));
            // 52 options are the 51 states plus the single default row, still present after the
            // post-back.
            Assert.Equal(52, Options(s, "EnhancedDropDown3").Count);
            Assert.Matches("selected=\"selected\" value=\"TX\"", s.Inner(P + "EnhancedDropDown3_RightDropDown"));
            Assert.Equal(52, Options(s, "EnhancedDropDown1").Count);
            // Dropdown 5 holds a fixed three-item list that must survive the post-back in order.
            Assert.Equal(new[] { "R|Red", "G|Green", "B|Blue" }, Options(s, "EnhancedDropDown5"));
            Assert.Equal("Alabama", s.Inner(P + "EnhancedDropDown2_RightLabel"));
        }

        [Fact]
        public void FirstViewBindsTheStatesWithOneDefaultRowAndKeepsNebraska()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedDropDowns.aspx");
            var states = Options(s, "EnhancedDropDown4");
            Assert.Equal(51, states.Count);
            Assert.Equal("AL|Alabama", states[0]);
            // The form value that would be posted for dropdown 1 is NE, which is its preselected
            // state.
            Assert.Equal("NE", WebSession.FormFields(s.Html)["ctl00$ContentPlaceHolder1$EnhancedDropDown1$RightDropDown"]);

            foreach (string id in new[] { "EnhancedDropDown1", "EnhancedDropDown3" })
            {
                var withDefault = Options(s, id);
                Assert.Equal("0|Select A State...", withDefault[0]);
                // The default row appears exactly once, and the state rows that follow match
                // dropdown 4's list item for item.
                Assert.Single(withDefault, o => o.StartsWith("0|"));
                Assert.Equal(states, withDefault.Skip(1));
            }
        }

        [Fact]
        public void LabelModeRendersTheSelectedTextAndNoList()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedDropDowns.aspx");
            Assert.Null(s.Tag(P + "EnhancedDropDown2_RightDropDown"));
            Assert.Equal("Alabama", s.Inner(P + "EnhancedDropDown2_RightLabel"));
            // Dropdown 4 is rendered with the EWC__ErrorDropDown class in its tag.
            Assert.Contains("EWC__ErrorDropDown", s.Tag(P + "EnhancedDropDown4_RightDropDown"));
        }
    }
}
