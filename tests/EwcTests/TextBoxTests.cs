/*
 * Exercises the EnhancedTextBox demo and test pages: auto-postback reports, the empty-message
 * text, escaping in script attributes and label mode, and skinning. One test also runs the client
 * script under Node with stubbed timers and __doPostBack. Posts go through WebSession, so
 * unchanged fields are re-sent from the last page's markup.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace EwcTests
{
    [Collection("site")]
    public class TextBoxTests
    {
        /// <summary>
        /// P prefixes client ids. Box1 and Box2 are form names of the inner text boxes and serve as
        /// both event target and field name.
        /// </summary>
        private const string P = "ctl00_ContentPlaceHolder1_";
        private const string Box1 = "ctl00$ContentPlaceHolder1$txtTestBox1$RightTextBox";
        private const string Box2 = "ctl00$ContentPlaceHolder1$txtTestBox2$RightTextBox";
        private readonly SiteFixture _site;
        public TextBoxTests(SiteFixture site) { _site = site; }

        [Fact]
        public void DemoPageReportsBothAutoPostBacksEncoded()
        {
            var s = _site.NewSession();
            string html = s.Get("/EnhancedTextBoxes.aspx");
            // Takes the markup from the EnhancedTextBox7 element up to the first closing table
            // tag, and requires rows there but no trace of txtTestBox1.
            string table = Regex.Match(html, "id=\"" + P + "EnhancedTextBox7\".*?</table>", RegexOptions.Singleline).Value;
            Assert.Contains("</tr>", table);
            Assert.DoesNotContain("txtTestBox1", table);

            s.PostBack(Box1, new Dictionary<string, string> { [Box1] = "<b>&" });
            // The typed "<b>&" must come back HTML-encoded in the label, and only the first box's
            // label may appear.
            Assert.Equal("You typed: &lt;b&gt;&amp;", s.Inner(P + "lblResults1"));
            Assert.Null(s.Tag(P + "lblResults2"));

            s.PostBack(Box2, new Dictionary<string, string> { [Box2] = "hi" });
            Assert.Equal("You typed: hi", s.Inner(P + "lblResults2"));
        }

        [Fact]
        public void EmptyMessageOrUnchangedTextRaisesNothing()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedTextBoxes.aspx");
            string message = WebSession.Attr(s.Tag(P + "txtTestBox1_RightTextBox"), "value");
            Assert.Equal("Type, then leave the box", message);

            // Posting the empty message itself counts as no text: no event is raised and the box
            // keeps its empty style.
            s.PostBack(Box1, new Dictionary<string, string> { [Box1] = message });
            Assert.Null(s.Tag(P + "lblResults1"));
            Assert.Contains("EWC__EmptyTextBox", s.Tag(P + "txtTestBox1_RightTextBox"));

            s.PostBack(Box1, new Dictionary<string, string> { [Box1] = "abc" });
            Assert.Equal("You typed: abc", s.Inner(P + "lblResults1"));
            // With no changes, the rendered value "abc" is re-sent unchanged, so no event is
            // raised and the value stays.
            s.PostBack(Box1);
            Assert.Null(s.Tag(P + "lblResults1"));
            Assert.Equal("abc", WebSession.Attr(s.Tag(P + "txtTestBox1_RightTextBox"), "value"));
        }

        [Fact]
        public void ScriptsAndLabelModeCarryTextEscaped()
        {
            var s = _site.NewSession();
            s.Get("/TextBoxTest.aspx");
            string tag = s.Tag("Quoted_RightTextBox");
            // Each attribute must carry the box's text as one escaped JavaScript string literal.
            string literal = "\"Say \\\"hi\\\" & \\'bye\\' \\x3cnow\"";
            Assert.Contains("ShowEmptyMessage(this," + literal + ",\"EWC__EmptyTextBox\");", WebSession.Attr(tag, "onblur"));
            Assert.Contains("HideEmptyMessage(this," + literal + ",\"EWC__ActiveTextBox\");", WebSession.Attr(tag, "onfocus"));
            Assert.Equal("RaiseOnKeyUpEvent(this," + literal + ",300);", WebSession.Attr(tag, "onkeyup"));

            // A null target posts an empty event target. The label must encode the text again, so
            // "&lt;b&gt; &" becomes "&amp;lt;b&amp;gt; &amp;".
            s.PostBack(null, new Dictionary<string, string> { ["Quoted$RightTextBox"] = "", ["Shown$RightTextBox"] = "&lt;b&gt; &" });
            Assert.Equal("&amp;lt;b&amp;gt; &amp;", s.Inner("Shown_RightLabel"));
        }

        [Fact]
        public void KeyUpPostsOnlyTextThatChanged()
        {
            // TextBoxBehavior.js under Node, its timers run at once: Tab into a box that shows the
            // empty message, typing, then an arrow key.
            string script = File.ReadAllText(Path.Combine(_site.Root, "EnhancedWebControls", "src", "ClientScripts", "TextBoxBehavior.js")) + @"
                var posts = [], f = { name: 'box', defaultValue: 'msg', value: 'msg' };
                setTimeout = function (run) { run(); };
                __doPostBack = function (name) { posts.push(name + '=' + f.value); };
                HideEmptyMessage(f, 'msg', 'active'); RaiseOnKeyUpEvent(f, 'msg', 300);
                f.value = 'hi'; RaiseOnKeyUpEvent(f, 'msg', 300); RaiseOnKeyUpEvent(f, 'msg', 300);
                console.log(posts.join());";
            // "node -" reads the script from standard input, and closing the input lets it run.
            // ReadToEnd returns once Node closes its output.
            var node = Process.Start(new ProcessStartInfo("node", "-") { RedirectStandardInput = true, RedirectStandardOutput = true });
            node.StandardInput.Write(script);
            node.StandardInput.Close();
            Assert.Equal("box=hi", node.StandardOutput.ReadToEnd().Trim());
        }

        [Fact]
        public void OnKeyUpInsideARefreshedUpdatePanelFails()
        {
            var s = _site.NewSession();
            // Fetch is used because the page is expected to fail, and Get would assert success.
            var response = s.Fetch("/TextBoxTest.aspx?inside=1");
            Assert.False(response.IsSuccessStatusCode);
            Assert.Contains("You cannot use the OnKeyUp AutoPostBackMode if the EnhancedTextBox is inside an UpdatePanel", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ApplySkinGivesThePageBoxesMySkin()
        {
            var s = _site.NewSession();
            s.Get("/EnhancedTextBoxes.aspx");
            Assert.Contains("class=\"EWC__LabeledInput\"", s.Tag(P + "EnhancedTextBox1"));
            string box = WebSession.Attr(s.Tag("ctl00_chkSkinned_RightCheckBox"), "name");
            s.PostBack(box, new Dictionary<string, string> { [box] = "on" });
            // After the skin checkbox posts back, each of these five controls must carry the
            // MySkin class.
            foreach (string id in new[] { "EnhancedTextBox1", "EnhancedTextBox4", "EnhancedTextBox8", "txtTestBox1", "txtTestBox2" })
                Assert.Contains("class=\"MySkin\"", s.Tag(P + id));
        }
    }
}
