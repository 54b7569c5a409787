/*
 * Drives the EnhancedCalendars page over HTTP and checks what the calendar controls produce. This
 * covers the textbox value reported by the change handler, and the CalendarExtender_Create startup
 * calls with their options. It also checks that the same calls come back in an asynchronous
 * partial-update response, that label mode drops the textbox and extender, and that a page asking
 * for OnKeyUp post-back fails with a 500. Every test opens its own session on the shared
 * SiteFixture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace EwcTests
{
    /// <summary>
    /// The xUnit collection gives every class in it the one SiteFixture instance and keeps those
    /// classes from running in parallel.
    /// </summary>
    [Collection("site")]
    public class CalendarTests
    {
        /// <summary>
        /// Client IDs of controls in the master page's content placeholder join naming containers
        /// with '_', while their form names use '$'.
        /// </summary>
        private const string Prefix = "ctl00_ContentPlaceHolder1_";
        private readonly SiteFixture _site;
        public CalendarTests(SiteFixture site) { _site = site; }

        /// <summary>Each CalendarExtender_Create call: calendar number to (textbox, button, format, first day, the rest).</summary>
        private static Dictionary<string, string[]> Extenders(string html) =>
            Regex.Matches(html, "CalendarExtender_Create\\(\\{\"target\":\"" + Prefix + "EnhancedCalendar(\\d)_RightTextBox\",\"button\":\"([^\"]*)\",\"format\":\"([^\"]*)\",\"firstDay\":(\\d),\"position\":\"(\\w+)\".*?\\);")
                .ToDictionary(m => m.Groups[1].Value, m => new[] { m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value, m.Groups[5].Value, m.Value });

        /// <summary>
        /// Posting the textbox's own name as the event target with a new value makes the control
        /// raise its text-changed handler, which fills lblResults1.
        /// </summary>
        [Fact]
        public void PickedDateIsReportedByTheTextChangedHandler()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedCalendars.aspx");
            // Before any post-back the results label is expected to be absent from the page.
            Assert.Null(s.Inner(Prefix + "lblResults1"));
            string box = WebSession.Attr(s.Tag(Prefix + "EnhancedCalendar5_RightTextBox"), "name");
            s.PostBack(box, new Dictionary<string, string> { [box] = "03/14/2025" });
            Assert.Equal("You picked this date: 03/14/2025", s.Inner(Prefix + "lblResults1"));
            Assert.Equal("03/14/2025", WebSession.Attr(s.Tag(Prefix + "EnhancedCalendar5_RightTextBox"), "value"));
            // The posted text is already entity-like and contains a bare '&', and the label must
            // show it encoded once more: "&lt;" becomes "&amp;lt;" and "&" becomes "&amp;".
            s.PostBack(box, new Dictionary<string, string> { [box] = "&lt;b&gt; &" });
            Assert.Equal("You picked this date: &amp;lt;b&amp;gt; &amp;", s.Inner(Prefix + "lblResults1"));
        }

        /// <summary>
        /// Calendar 4 is in label mode, so only calendars 1, 2, 3 and 5 have an extender call.
        /// </summary>
        [Fact]
        public void EditModeCalendarsBindTheirExtenderAgainAfterAPartialUpdate()
        {
            var s = _site.NewSession();
            string html = s.Get("/EnhancedCalendars.aspx");
            var extenders = Extenders(html);
            Assert.Equal(new[] { "1", "2", "3", "5" }, extenders.Keys.OrderBy(k => k));
            foreach (var (n, e) in extenders)
            {
                Assert.Equal(Prefix + "EnhancedCalendar" + n + "_CalendarButton", e[0]);
                Assert.NotNull(s.Tag(e[0]));
                // e[4] is the whole matched call, so this finds the client callback expression
                // passed after the options object, which calls ChangeField on this calendar's
                // textbox.
                Assert.Contains("function () {ChangeField(document.getElementById(\"" + Prefix + "EnhancedCalendar" + n + "_RightTextBox\")", e[4]);
            }
            // Calendar 3 sets its own format, while calendar 1 falls back to the server culture's
            // short date pattern, which only has to be non-empty.
            Assert.Equal("yyyy-MM-dd", extenders["3"][1]);
            Assert.NotEqual("", extenders["1"][1]);
            // "1" is Monday both as a DayOfWeek value and in the FirstDayOfWeek enum, so the check
            // holds whichever branch chose it.
            Assert.Equal("1", extenders["1"][2]);
            Assert.Equal("TopRight", extenders["2"][3]);

            // An asynchronous post-back from inside UpdatePanel1 sends the panel and its startup scripts again.
            var fields = WebSession.FormFields(html);
            // The ScriptManager field takes "panel|trigger", naming the UpdatePanel to refresh and
            // the control that caused the post-back.
            fields["ctl00$ScriptManager1"] = "ctl00$ContentPlaceHolder1$UpdatePanel1|ctl00$ContentPlaceHolder1$EnhancedCalendar1$CalendarButton";
            fields["__EVENTTARGET"] = "ctl00$ContentPlaceHolder1$EnhancedCalendar1$CalendarButton";
            fields["__EVENTARGUMENT"] = "";
            fields["__ASYNCPOST"] = "true";
            using var client = new HttpClient { BaseAddress = _site.BaseUri };
            var request = new HttpRequestMessage(HttpMethod.Post, "/EnhancedCalendars.aspx") { Content = new FormUrlEncodedContent(fields) };
            // This header, together with __ASYNCPOST, asks for the pipe-delimited delta response
            // instead of a full page.
            request.Headers.Add("X-MicrosoftAjax", "Delta=true");
            string delta = client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("|updatePanel|" + Prefix + "UpdatePanel1|", delta);
            // The delta's startup scripts must repeat the full-page calls text for text, so the
            // re-rendered textboxes get bound again.
            Assert.Equal(extenders.Values.Select(e => e[4]), Extenders(delta).Values.Select(e => e[4]));
        }

        [Fact]
        public void LabelModeWritesOnlyTheValue()
        {
            var s = _site.NewSession();
            string html = s.Get("/EnhancedCalendars.aspx");
            Assert.Equal("01/15/2024", s.Inner(Prefix + "EnhancedCalendar4_RightLabel"));
            Assert.Null(s.Tag(Prefix + "EnhancedCalendar4_RightTextBox"));
            Assert.Null(s.Tag(Prefix + "EnhancedCalendar4_CalendarButton"));
            // Only the part of the page from the first extender call onward is searched; if the
            // page had no call, IndexOf would give -1 and Substring would throw.
            Assert.DoesNotContain("EnhancedCalendar4_RightTextBox", html.Substring(html.IndexOf("CalendarExtender_Create")));
        }

        [Fact]
        public void OnKeyUpAutoPostBackModeIsRejected()
        {
            var response = _site.NewSession().Fetch("/CalendarOnKeyUpTest.aspx");
            Assert.Equal(500, (int)response.StatusCode);
            // The error page HTML-encodes the exception text, so it is decoded before the
            // apostrophe in "Doesn't" can match.
            string body = WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result);
            Assert.Contains("System.NotSupportedException", body);
            Assert.Contains("The Calendar Control Doesn't support the OnKeyUp AutoPostBackMode", body);
        }
    }
}
