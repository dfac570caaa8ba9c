/*
 * Runs a private copy of the web site for the page tests and drives it like a browser. Site copies
 * the www folder to a unique temp folder, edits its web.config and config.xml, starts WebHost.exe
 * under mono on a free loopback port, and waits until Error.aspx answers. Dispose kills the host
 * and deletes the copy. Client keeps cookies and the last URL and page. It rebuilds each form's
 * fields from the page HTML, so Post sends what a browser would. Job files are read straight from
 * the Jobs folder that the copy's config points at.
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

namespace Seagull.Tests.Web
{
    /// <summary>A copy of the web site served by the WebHost stand-in as a child process on a free loopback port
    /// (sessions time out after a minute; two printers of similar names; TCP direct-to-port printing on).</summary>
    public sealed class Site : IDisposable
    {
        public readonly string Root, Jobs;
        public readonly Uri Base;
        private readonly Process _host;

        public Site()
        {
            // Walks up from the test binaries until an ancestor holds the built site, recognised
            // by bin/WebPrint.dll.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "001_Seagull", "www", "bin", "WebPrint.dll")))
                dir = Path.GetDirectoryName(dir);
            // A GUID folder name keeps each run's copy apart, and the tests never write into the
            // source tree.
            Root = Path.Combine(Path.GetTempPath(), "website-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(dir, "001_Seagull", "www"), Root);
            Jobs = Path.Combine(Root, "jobs");
            string config = Path.Combine(Root, "web.config");
            // Each Replace silently changes nothing if its text is absent, so these edits rely on
            // the shipped wording. They point the job folder at Jobs, cut the session timeout from
            // 20 to 1, and add two printers whose names differ only by a " (Copy 1)" suffix, both
            // mapped to the same name.
            File.WriteAllText(config, File.ReadAllText(config).Replace("key=\"LabelEngine.JobFolder\" value=\"\"", "key=\"LabelEngine.JobFolder\" value=\"" + Jobs + "\"")
                .Replace("timeout=\"20\"", "timeout=\"1\"").Replace("Adobe PDF Converter\"", "Adobe PDF Converter;HP LaserJet=HP LaserJet;HP LaserJet (Copy 1)=HP LaserJet\""));
            string xml = Path.Combine(Root, "config.xml");
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("TCPEnabled=\"False\"", "TCPEnabled=\"True\""));
            // Binding to port 0 lets the system pick a free port; the listener stops at once so
            // the host can bind that number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Base = new Uri("http://127.0.0.1:" + port + "/");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "bin", "WebHost.exe") + "\" \"" + Root + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _host = Process.Start(start);
            // Both redirected streams are drained asynchronously by handlers that drop the text,
            // so the host never stalls on a full pipe buffer.
            _host.OutputDataReceived += (s, e) => { };
            _host.ErrorDataReceived += (s, e) => { };
            _host.BeginOutputReadLine();
            _host.BeginErrorReadLine();
            // Polls Error.aspx about once a second. The filter catches only while i is under 60,
            // so the 61st failed try lets its exception escape and the constructor fails.
            for (int i = 0; ; i++)
            {
                try
                {
                    new Client(this).Get("Error.aspx");
                    break;
                }
                catch (Exception) when (i < 60)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Files ending in ".JPG", compared case-sensitively, are not copied. Any such image
            // later fetched from the copy was therefore made by the running site.
            foreach (string file in Directory.GetFiles(from))
                if (!file.EndsWith(".JPG"))
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string sub in Directory.GetDirectories(from))
                Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
        }

        /// <summary>The job files the engine wrote, oldest first.</summary>
        public string[] JobFiles()
        {
            // Sorting is by full path. A missing Jobs folder gives an empty array instead of
            // throwing.
            return Directory.Exists(Jobs) ? Directory.GetFiles(Jobs).OrderBy(f => f).ToArray() : new string[0];
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if the host has already exited, and that is
            // ignored. An IOException from files still held open leaves the temp copy in place.
            try { _host.Kill(); _host.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>One browser session: keeps cookies, follows redirects and posts forms as a browser does.</summary>
    public sealed class Client
    {
        private readonly HttpClient _http;
        private readonly Uri _base;
        /// <summary>
        /// Url and Page hold the last response, set by Read; Post sends the form found in Page back
        /// to Url.
        /// </summary>
        public string Url;
        public string Page;

        /// <summary>
        /// A null agent adds no User-Agent header at all, which PagesLoadWithoutAUserAgent depends
        /// on.
        /// </summary>
        public Client(Site site, string agent = "Mozilla/5.0 (X11; Linux x86_64) Gecko/20100101 Firefox/115.0")
        {
            _base = site.Base;
            // The cookie container carries the session cookie between requests, and the handler
            // follows redirects by default.
            _http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
            if (agent != null)
                _http.DefaultRequestHeaders.Add("User-Agent", agent);
        }

        public string Get(string path)
        {
            // .Result blocks until the response arrives. Error status codes are not rejected, so
            // an error page's HTML is returned like any other.
            return Read(_http.GetAsync(new Uri(_base, path)).Result);
        }

        public byte[] GetBytes(string path)
        {
            // Unlike Get, this leaves Url and Page unchanged, and a non-success status throws.
            return _http.GetByteArrayAsync(new Uri(_base, path)).Result;
        }

        /// <summary>Posts the current page's form with its fields, changed by the given ones (a null value leaves a field out).</summary>
        public string Post(params string[] fields)
        {
            // Arguments come as name/value pairs, so their count must be even. For example,
            // Post("a","1","b",null) sets a to 1 and drops b from the page's fields.
            Dictionary<string, string> data = Fields(Page);
            for (int i = 0; i < fields.Length; i += 2)
            {
                if (fields[i + 1] == null)
                    data.Remove(fields[i]);
                else
                    data[fields[i]] = fields[i + 1];
            }
            return Read(_http.PostAsync(new Uri(Url), new FormUrlEncodedContent(data)).Result);
        }

        private string Read(HttpResponseMessage response)
        {
            // After redirects, the response's request message carries the final URI, so Url names
            // the page actually shown, such as Error.aspx.
            Url = response.RequestMessage.RequestUri.ToString();
            Page = response.Content.ReadAsStringAsync().Result;
            return Page;
        }

        private static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, @"<input\b[^>]*>"))
            {
                string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
                // Submit and button inputs are skipped so that only the button the caller names is
                // posted. Unchecked boxes and radios are left out, as a browser leaves them out.
                if (name == null || type == "submit" || type == "button" || ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")))
                    continue;
                // A checked box with no value posts "on"; values are HTML-decoded because the page
                // encodes its attributes.
                data[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(html, @"<select\b[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                string value = null;
                // The first option is the default; a later option whose tag contains "selected"
                // replaces it.
                foreach (Match o in Regex.Matches(m.Groups[1].Value, @"<option\b[^>]*>"))
                    if (value == null || o.Value.Contains("selected"))
                        value = Attr(o.Value, "value");
                if (value != null)
                    data[Attr(m.Value, "name")] = WebUtility.HtmlDecode(value);
            }
            return data;
        }

        private static string Attr(string tag, string name)
        {
            // The leading \s keeps a search for "name" from matching inside a longer attribute
            // name. Only quoted values match: group 2 holds double-quoted text and group 3
            // single-quoted text. For example, in <input name='q'>, Attr(tag, "name") returns q
            // from group 3.
            Match m = Regex.Match(tag, @"\s" + name + @"=(""([^""]*)""|'([^']*)')");
            return m.Success ? (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }
    }
}
