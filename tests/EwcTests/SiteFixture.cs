/*
 * Starts the site once for a whole test collection and gives tests a browser-like HTTP client for
 * it. The fixture copies the site source and the test pages into a fresh temp folder, runs
 * serve.sh under bash with that folder and two free ports in its environment, and polls the root
 * until it answers 200. Dispose stops the script and deletes the folder. WebSession keeps cookies
 * and the last page's HTML, and PostBack rebuilds the form fields from that HTML. PostBack
 * therefore needs a prior Get, because Html is still null before one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace EwcTests
{
    /// <summary>
    /// Serves a temporary copy of the built site (plus the test-only pages in Pages/) through the
    /// README's host script, on free loopback ports, for all tests; ends both servers afterwards.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        private readonly Process _host;
        public string SiteDir { get; }
        public string Root { get; }
        public Uri BaseUri { get; }

        public SiteFixture()
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the test binary's folder until it finds the solution file.
            // GetDirectoryName returns null at the filesystem root, which ends the search with an
            // exception.
            while (!File.Exists(Path.Combine(root, "EnhancedWebControls.sln")))
                root = Path.GetDirectoryName(root) ?? throw new InvalidOperationException("solution folder not found");
            Root = root;
            // The "N" Guid format is 32 hex digits without hyphens, so each fixture gets its own
            // folder name.
            SiteDir = Path.Combine(Path.GetTempPath(), "ewc-site-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(root, "EwcControlTest", "src"), SiteDir);
            // Test pages are copied after the site with overwrite on, so a test page at the same
            // relative path replaces the site's file.
            Copy(Path.Combine(root, "tests", "EwcTests", "Pages"), SiteDir);

            // One port serves HTTP and the other is handed to the script as EWC_FCGI_PORT.
            int port = FreePort(), fcgi = FreePort();
            var start = new ProcessStartInfo("bash", Path.Combine(root, "serve.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
            // The script receives the copied site folder and both ports only through these
            // environment variables.
            start.Environment["EWC_NO_BUILD"] = "1";
            start.Environment["EWC_SITE_DIR"] = SiteDir;
            start.Environment["EWC_PORT"] = port.ToString();
            start.Environment["EWC_FCGI_PORT"] = fcgi.ToString();
            _host = Process.Start(start);
            // Output and error are redirected, so both are read asynchronously and discarded.
            // Otherwise a redirected pipe that nobody reads can fill and stall the child.
            _host.OutputDataReceived += (s, e) => { };
            _host.ErrorDataReceived += (s, e) => { };
            _host.BeginOutputReadLine();
            _host.BeginErrorReadLine();
            BaseUri = new Uri($"http://127.0.0.1:{port}/");

            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
            var deadline = DateTime.UtcNow.AddSeconds(180);
            while (true)
            {
                try
                {
                    // Only a 200 from the root ends the wait. Any other status, or an exception
                    // thrown before the deadline, falls through to the exit and deadline check and
                    // then a 500 ms pause.
                    if (client.GetAsync(BaseUri).Result.StatusCode == HttpStatusCode.OK) break;
                }
                catch (Exception) when (DateTime.UtcNow < deadline) { }
                if (_host.HasExited || DateTime.UtcNow > deadline)
                {
                    // Cleanup runs here because a constructor that throws yields no object, so
                    // nothing else could call Dispose.
                    Dispose();
                    throw new InvalidOperationException("the site did not answer at " + BaseUri);
                }
                Thread.Sleep(500);
            }
        }

        public WebSession NewSession() => new WebSession(BaseUri);

        public void Dispose()
        {
            try
            {
                // SIGTERM is sent first so the script can stop its servers. If it has not exited
                // within 15 seconds, the whole process tree is killed.
                Process.Start("kill", "-TERM " + _host.Id)?.WaitForExit();
                if (!_host.WaitForExit(15000)) _host.Kill(true);
            }
            catch (InvalidOperationException) { }
            // A folder still in use is left behind rather than failing the test run.
            try { Directory.Delete(SiteDir, true); } catch (IOException) { }
        }

        private static int FreePort()
        {
            // Binding port 0 makes the OS pick an unused port. The listener is stopped so the site
            // can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // GetRelativePath keeps each file's subfolder layout under the target, e.g.
                // from/a/b.aspx goes to to/a/b.aspx.
                string target = Path.Combine(to, Path.GetRelativePath(from, f));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target, true);
            }
        }
    }

    /// <summary>
    /// xUnit creates one SiteFixture for every class marked [Collection("site")], passes it to
    /// their constructors and disposes it after the last of them. Tests within one collection do
    /// not run in parallel.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>
    /// A browser-like visitor: keeps cookies and the last page, and posts its form back as a browser
    /// would (hidden fields, text, checked boxes, selected options), with the given changes.
    /// </summary>
    public sealed class WebSession
    {
        private readonly HttpClient _client;
        private Uri _pageUri;
        public string Html { get; private set; }

        public WebSession(Uri baseUri)
        {
            // The cookie container carries session cookies between requests, and BaseAddress lets
            // Get take site-relative paths.
            _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = baseUri, Timeout = TimeSpan.FromSeconds(120) };
        }

        public string Get(string path)
        {
            var response = _client.GetAsync(path).Result;
            // RequestUri here is the address after any redirect, so PostBack resolves the form
            // action against the page that was actually served.
            _pageUri = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            // The body is read before asserting so that a failure message shows the error page.
            Assert.True(response.IsSuccessStatusCode, $"GET {path}: {(int)response.StatusCode}\n{Html}");
            return Html;
        }

        /// <summary>GET that returns the response as it is, whatever its status.</summary>
        public HttpResponseMessage Fetch(string path) => _client.GetAsync(path).Result;

        /// <summary>
        /// Posts the current page's form. A value of null in <paramref name="changes"/> removes the
        /// field (an unchecked box, say); eventTarget names the control that posts back.
        /// </summary>
        public string PostBack(string eventTarget, IDictionary<string, string> changes = null, bool expectSuccess = true)
        {
            var fields = FormFields(Html);
            // A null target is sent as an empty string, and the event argument is always blanked.
            // Changes are applied afterwards, so they can override either.
            fields["__EVENTTARGET"] = eventTarget ?? "";
            fields["__EVENTARGUMENT"] = "";
            if (changes != null)
                foreach (var c in changes)
                {
                    if (c.Value == null) fields.Remove(c.Key); else fields[c.Key] = c.Value;
                }
            // If the page has no form with an action, the group value is empty and the post goes
            // back to the current page URI.
            string action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
            // Attribute values are HTML-encoded, so an action such as "./X.aspx?a=1&amp;b=2" is
            // decoded before being resolved against the page URI.
            var target = new Uri(_pageUri, WebUtility.HtmlDecode(action));
            var response = _client.PostAsync(target, new FormUrlEncodedContent(fields)).Result;
            _pageUri = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            // With expectSuccess false, the caller can inspect an error page instead of failing
            // here.
            if (expectSuccess)
                Assert.True(response.IsSuccessStatusCode, $"POST {target}: {(int)response.StatusCode}\n{Html}");
            return Html;
        }

        /// <summary>The fields a browser would submit for the form as the page stands.</summary>
        public static Dictionary<string, string> FormFields(string html)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                // An input without a type attribute is treated as text.
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
                // Submit, button and image inputs are skipped because a browser sends only the one
                // that was clicked.
                if (name == null || type == "submit" || type == "button" || type == "image") continue;
                // A checkbox or radio counts only when the word "checked" appears in its tag. A
                // later input with the same name overwrites an earlier one.
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "\\bchecked\\b", RegexOptions.IgnoreCase)) continue;
                // A checked checkbox without a value posts "on"; any other input without a value
                // posts an empty string.
                fields[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, "<textarea\\b[^>]*>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name");
                // A newline right after the opening textarea tag is not part of the value in HTML,
                // so leading CR/LF is trimmed before decoding.
                if (name != null) fields[name] = WebUtility.HtmlDecode(m.Groups[1].Value.TrimStart('\r', '\n'));
            }
            foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                // The select's attribute text is wrapped as a tag so that Attr can read its name.
                string name = Attr("<x " + m.Groups[1].Value + ">", "name");
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase).Select(o => o.Value).ToList();
                // The first option marked selected wins, otherwise the first option. A select with
                // no options is not posted.
                string chosen = options.FirstOrDefault(o => Regex.IsMatch(o, "\\bselected\\b", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
                if (name != null && chosen != null) fields[name] = Attr(chosen, "value") ?? "";
            }
            return fields;
        }

        public static string Attr(string tag, string name)
        {
            // The attribute name must follow whitespace and its value must be in double or single
            // quotes; unquoted values give null. For example, Attr("<a data-name=\"x\">", "name")
            // is null because "-" precedes the name.
            var m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        /// <summary>The opening tag of the element with this id, or null.</summary>
        public string Tag(string id) => Regex.Match(Html, "<[a-z]+\\b[^>]*\\sid=\"" + Regex.Escape(id) + "\"[^>]*>", RegexOptions.IgnoreCase) is { Success: true } m ? m.Value : null;

        /// <summary>The text inside the element with this id (tags kept), or null.</summary>
        public string Inner(string id)
        {
            // The lazy match stops at the first closing tag with the same name. For a div inside a
            // div, the result therefore ends at the inner div's close.
            var m = Regex.Match(Html, "<([a-z]+)\\b[^>]*\\sid=\"" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[2].Value : null;
        }
    }
}
