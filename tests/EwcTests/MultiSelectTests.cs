/*
 * Checks the multi-select dropdowns on their page. Each item is a checkbox with ID
 * "<Id><box>_<item>" and name "<Name><box>$<item>", and the box text shows the checked items'
 * texts joined with ", ". The tests read the preset selections and post changed item states. A
 * report appears only when the posted selection differs from the current one.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace EwcTests
{
    [Collection("site")]
    public class MultiSelectTests
    {
        private const string Id = "ctl00_ContentPlaceHolder1_MultiSelectDropDown", Name = "ctl00$ContentPlaceHolder1$MultiSelectDropDown";
        private readonly SiteFixture _site;
        public MultiSelectTests(SiteFixture site) { _site = site; }

        /// <summary>
        /// \b keeps the match on the checked attribute as a whole word.
        /// </summary>
        private static bool Checked(WebSession s, int box, int item) => Regex.IsMatch(s.Tag(Id + box + "_" + item), "\\bchecked\\b");

        [Fact]
        public void FirstVisitShowsThePresetSelections()
        {
            var s = _site.NewSession();
            s.Get("/MultiSelectDropDowns.aspx");
            Assert.True(Checked(s, 2, 0) && Checked(s, 2, 2) && !Checked(s, 2, 1));
            Assert.True(Checked(s, 3, 2) && Checked(s, 3, 4) && !Checked(s, 3, 0));
            Assert.True(Checked(s, 5, 1) && !Checked(s, 5, 0));
            Assert.Equal("Test Item 1, Test Item 3", s.Inner(Id + "2_Box").Trim());
            Assert.Equal("Test Item 3, Test Item 5", s.Inner(Id + "3_Box").Trim());
            Assert.Equal("Test Item 2", s.Inner(Id + "5_Box").Trim());
        }

        [Fact]
        public void PostedSelectionIsReportedOnlyWhenItChanges()
        {
            var s = _site.NewSession();
            s.Get("/MultiSelectDropDowns.aspx");
            string box = Name + "2";
            // Items are zero-based, so checking items 1 and 3 makes the report read "2, 4" and the
            // box show Test Item 2 and Test Item 4.
            s.PostBack(box, new Dictionary<string, string> { [box + "$0"] = null, [box + "$1"] = "on", [box + "$2"] = null, [box + "$3"] = "on" });
            Assert.Contains(">You Selected: 2, 4<", s.Html);
            Assert.Equal("Test Item 2, Test Item 4", s.Inner(Id + "2_Box").Trim());

            // Unchecking both leaves an empty selection, which still counts as a change and gives
            // an empty report.
            s.PostBack(box, new Dictionary<string, string> { [box + "$1"] = null, [box + "$3"] = null });
            Assert.Contains(">You Selected: <", s.Html);

            // Posting the same state again changes nothing, so neither the report nor lblResults1
            // is rendered.
            s.PostBack(box);
            Assert.DoesNotContain("You Selected", s.Html);
            Assert.Null(s.Tag("ctl00_ContentPlaceHolder1_lblResults1"));
        }
    }
}
