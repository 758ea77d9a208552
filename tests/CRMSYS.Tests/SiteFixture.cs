/*
 * Starts a private copy of the whole site for the tests and gives them ways to drive and inspect
 * it. The constructor finds the solution folder, copies the site source into a new temp folder,
 * picks four free loopback ports, writes three of them into the copy's Web.config and passes all
 * four to scripts/start.sh; Dispose runs stop.sh and deletes the folder. xUnit shares one instance
 * across the "site" collection, so its tests hit the same site and database and stay apart by each
 * registering its own company through NewPaidAccount. WebSession is one cookie-keeping HTTP
 * client, Query, Scalar and Execute reach the database directly, and the static helpers check list
 * replies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace CRMSYS.Tests
{
    /// <summary>
    /// xUnit builds one SiteFixture for every class marked [Collection("site")], hands it to their
    /// constructors and disposes it after the last of their tests; tests within one collection
    /// don't run in parallel.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>
    /// A copy of the whole stack on free ports: a fresh database in the SQL Server stand-in, the vendor stand-in,
    /// fastcgi-mono-server4 serving a copy of the site, nginx in front (started by scripts/start.sh).
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        /// <summary>
        /// Root is the solution folder, Run the per-fixture temp folder, and Site the served copy
        /// inside Run.
        /// </summary>
        public readonly string Root, Run, Site, BaseUrl, ConnectionString;

        public SiteFixture()
        {
            // The loop below walks up from the test output folder until CRMSYS.sln is found; if no
            // parent has it, Root turns null past the top and Path.Combine throws.
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "CRMSYS.sln"))) Root = Path.GetDirectoryName(Root);
            Run = Path.Combine(Path.GetTempPath(), "crmsys-test-" + Guid.NewGuid().ToString("N"));
            Site = Path.Combine(Run, "site");
            // The site is copied so that the Web.config rewrite below leaves the source tree
            // untouched.
            Copy(Path.Combine(Root, "CRMSYS", "src"), Site);
            int web = FreePort(), fcgi = FreePort(), sql = FreePort(), vendor = FreePort();
            string config = Path.Combine(Site, "Web.config");
            // Swaps the config's three fixed loopback addresses for the picked ports; a literal
            // that isn't in the file is simply left as is.
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1,14330", "127.0.0.1," + sql)
                .Replace("127.0.0.1:8091", "127.0.0.1:" + vendor).Replace("127.0.0.1:8080", "127.0.0.1:" + web));
            // Pooling is off, so each SqlConnection used below is a real connection that closes
            // when disposed.
            ConnectionString = "Data Source=127.0.0.1," + sql + ";Initial Catalog=CRMSYS;User ID=sa;Password=crmsys;Pooling=false";
            BaseUrl = "http://127.0.0.1:" + web;
            // start.sh gets its settings as environment variables; a non-zero exit throws, so
            // creating the fixture fails with the script's output.
            Script("start.sh", "SKIP_BUILD=1", "SITE=" + Site, "RUN_DIR=" + Run, "WEB_PORT=" + web, "FCGI_PORT=" + fcgi,
                "SQL_PORT=" + sql, "VENDOR_PORT=" + vendor);
        }

        public void Dispose()
        {
            // Stops the processes first, then removes Run with everything in it, the copied site
            // included.
            Script("stop.sh", "RUN_DIR=" + Run);
            Directory.Delete(Run, true);
        }

        public WebSession NewSession()
        {
            return new WebSession(this);
        }

        public DataTable Query(string sql, params SqlParameter[] p)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                // A SqlParameter can belong to only one command, so callers create new ones for
                // each call.
                cmd.Parameters.AddRange(p);
                var dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        /// <summary>The first value of the query's first row, as text.</summary>
        public string Scalar(string sql, params SqlParameter[] p)
        {
            // An empty result throws on Rows[0]; a NULL value comes back as an empty string.
            return Query(sql, p).Rows[0][0].ToString();
        }

        public int Execute(string sql, params SqlParameter[] p)
        {
            using (var conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(p);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Registers a company through CompanyInformation.lj as the registration mail's link does, marks its
        /// administrator paid for a year (this test setup alone does so) and logs in.
        /// </summary>
        public Account NewPaidAccount()
        {
            // Twelve hex digits of a new GUID give a company ID unique to this call; the same text
            // is reused in the mail address and in a later field.
            string serviceId = Guid.NewGuid().ToString("N").Substring(0, 12);
            string name = "Company " + serviceId;
            // Each of the nine fields is encrypted separately with Common.DESEncrypt.Encrypt and
            // the results are joined by '|', starting with the current time.
            string lj = string.Join("|", new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), name, "Contact", serviceId + "@test.local",
                "13800000000", "", serviceId, "test", "1" }.Select(Common.DESEncrypt.Encrypt));
            var s = NewSession();
            string reply = s.Get("/Handlers/Registration/CompanyInformation.aspx?Method=lj&lj=" + lj);
            Assert.StartsWith("True," + serviceId, reply);
            // The company's user with state '1' is taken as its administrator; Scalar picks the
            // first if there were several.
            string user = Scalar("select userName from RENDATIX_User where serviceID=@s and state='1'", new SqlParameter("@s", serviceId));
            MarkPaid(user);
            Assert.Equal("success", s.Login(user, "123456"));
            // Srvid is the serviceid key of the login cookie, the form the handlers take as srvid;
            // ServiceId stays the plain ID for SQL.
            return new Account { Session = s, UserId = user, ServiceId = serviceId, Srvid = s.Cookie("userinf_rendatix", "serviceid") };
        }

        public void MarkPaid(string user)
        {
            // Sets the paid flag, starts the paid time now and sets the period to 12.
            Execute("update RENDATIX_User set moneyState='1', moneyTime=getdate(), period=12 where userName=@u", new SqlParameter("@u", user));
        }

        /// <summary>The newest file of App_Data/{folder} (the mail and SMS stand-ins' output) that contains the text.</summary>
        public string Newest(string folder, string containing)
        {
            // Files with equal write times are ordered by name before the last one is picked; Last
            // throws when no file contains the text.
            return new DirectoryInfo(Path.Combine(Site, "App_Data", folder)).GetFiles()
                .Where(f => File.ReadAllText(f.FullName).Contains(containing))
                .OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.Name).Last().FullName;
        }

        /// <summary>A list reply {"total":n,...} has the total n.</summary>
        public static void Total(int n, string json)
        {
            // The trailing comma prevents a prefix match on a longer number: for n = 1, a reply
            // starting {"total":10, fails.
            Assert.StartsWith("{\"total\":" + n + ",", json);
        }

        /// <summary>The first "ID" of a list reply.</summary>
        public static string Id(string json)
        {
            // A reply without an "ID" yields an empty string.
            return Regex.Match(json, "\"ID\":\"([^\"]+)\"").Groups[1].Value;
        }

        /// <summary>CustomerManagement.Add: a private customer of the account's user.</summary>
        public static string AddCustomer(Account a, string name)
        {
            return a.Session.Post("/Handlers/CustomerInformation/CustomerManagement/CustomerManagement.aspx?Method=Add", "Hkhdj", "", "Hkhly", "", "Hkhqy", "", "Hkhyxj", "", "Hdhlx", "", "Hkhzt", "潜在客户",
                "Hkhxyd", "", "Hkhjl", "", "ADDKeHuMingCheng", name, "ADDKeHuDiZhi", "Road 1", "ADDYouBian", "", "ADDDianHuaHaoMa", "0371-5550001",
                "ADDChuanZhen", "", "ADDQQ", "", "ADDMSN", "", "ADDYouXiang", "", "Huserid", a.UserId, "Hsrvid", a.Srvid, "ukhsex", "男", "ukhbeizhu", "");
        }

        private void Script(string name, params string[] env)
        {
            var psi = new ProcessStartInfo("bash", Path.Combine(Root, "scripts", name)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // Splits at the first '=' only, so a value may itself contain '='.
            foreach (string e in env) psi.EnvironmentVariables[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception(name + " failed: " + output);
            }
        }

        private static int FreePort()
        {
            // Port 0 makes the OS pick a free loopback port; the listener is stopped again so the
            // started processes can bind it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // File.Copy without overwrite throws on an existing file; the target here is always a
            // newly created folder.
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }

    /// <summary>
    /// One registered user: Session is logged in, UserId is the login name, ServiceId is the
    /// company ID used in SQL, and Srvid is the cookie form sent to handlers.
    /// </summary>
    public class Account
    {
        public WebSession Session;
        public string UserId, ServiceId, Srvid;
    }

    /// <summary>
    /// One browser: its own cookies and session.
    /// </summary>
    public class WebSession
    {
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly HttpClient http;
        private readonly SiteFixture site;

        public WebSession(SiteFixture site)
        {
            this.site = site;
            // The handler uses the container, so cookies set by replies, the login ones included,
            // go out with every later request of this session.
            http = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = new Uri(site.BaseUrl), Timeout = TimeSpan.FromMinutes(5) };
        }

        public string Get(string path)
        {
            // Blocks on the result; any status other than 200 throws with the body, see Text.
            return Text(http.GetAsync(path).Result);
        }

        public byte[] GetBytes(string path)
        {
            return http.GetByteArrayAsync(path).Result;
        }

        public string Post(string path, params string[] pairs)
        {
            return Text(http.PostAsync(path, new FormUrlEncodedContent(Pairs(pairs))).Result);
        }

        public string Upload(string path, string fileField, string fileName, byte[] content, params string[] pairs)
        {
            var form = new MultipartFormDataContent();
            foreach (var kv in Pairs(pairs)) form.Add(new StringContent(kv.Value), kv.Key);
            form.Add(new ByteArrayContent(content), fileField, fileName);
            return Text(http.PostAsync(path, form).Result);
        }

        /// <summary>A WebForms postback of the page's upload button (FileUpload1) with the file and more form fields.</summary>
        public string PostBack(string url, byte[] file, params string[] more)
        {
            string page = Get(url);
            // Copies the page's hidden WebForms fields (names starting with __, such as the view
            // state), HTML-decoded; the pattern expects name, id and value in that order.
            var fields = Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
                .SelectMany(m => new[] { m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value) });
            // Posting btnUpload with its caption makes WebForms raise that button's click on the
            // postback.
            return Upload(url, "FileUpload1", "upload.xls", file, fields.Concat(more).Concat(new[] { "btnUpload", "Upload" }).ToArray());
        }

        public string Cookie(string name, string key = null)
        {
            Cookie c = cookies.GetCookies(new Uri(site.BaseUrl))[name];
            if (c == null) return null;
            string value = WebUtility.UrlDecode(c.Value);
            if (key == null) return value;
            // With a key, the raw value is split on '&' and only the matching part is decoded,
            // e.g. value "a=1&serviceid=x%2By" gives "x+y" for key serviceid.
            foreach (string part in c.Value.Split('&'))
                if (part.StartsWith(key + "=")) return WebUtility.UrlDecode(part.Substring(key.Length + 1));
            return null;
        }

        /// <summary>Fetches the captcha image and reads its digits as a person would.</summary>
        public string Captcha()
        {
            byte[] bmp = GetBytes("/Handlers/CheckCode.aspx");
            string[] glyphs = (string[])Assembly.LoadFrom(Path.Combine(site.Site, "bin", "CRMSYS.dll")).GetType("CRMSYS.Handlers.CheckCode")
                .GetField("Digits", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Reads a 24-bit BMP: width at byte 18, height at byte 22, rows padded to 4 bytes. A
            // digit takes 6 cells across (5 plus a gap) after a one-cell margin, and the height
            // holds 9 cells; e.g. h = 36 and w = 100 give scale 4, stride 300 and (25 - 1) / 6 = 4
            // digits.
            int w = BitConverter.ToInt32(bmp, 18), h = BitConverter.ToInt32(bmp, 22), stride = (w * 3 + 3) / 4 * 4, scale = h / 9;
            string code = "";
            for (int n = 0; n < (w / scale - 1) / 6; n++)
            {
                var bits = new StringBuilder();
                for (int gy = 0; gy < 7; gy++)
                    for (int gx = 0; gx < 5; gx++)
                    {
                        // Samples the middle of each cell of the 5 by 7 grid after the margin,
                        // e.g. digit 1, gx 0, scale 4 gives x = 7 * 4 + 2 = 30.
                        int x = (1 + n * 6 + gx) * scale + scale / 2, y = (1 + gy) * scale + scale / 2;
                        // Rows are stored bottom-up after the 54-byte header, so y is flipped; a
                        // zero first byte of the pixel counts as ink.
                        bits.Append(bmp[54 + (h - 1 - y) * stride + x * 3] == 0 ? '1' : '0');
                    }
                // The digit is the index of the 35-character pattern in the site's own glyph
                // table; a pattern with no match appends "-1".
                code += Array.IndexOf(glyphs, bits.ToString());
            }
            return code;
        }

        /// <summary>Logs in with the captcha; returns the reply ("success" when the login cookies were set).</summary>
        public string Login(string user, string password, params string[] more)
        {
            string code = Captcha();
            // The captcha is fetched first in the same session, and its reading is posted as
            // checkword.
            return Post("/Handlers/Login.aspx?Method=Login", new[] { "checkword", code, "userName", user, "passWord", password }.Concat(more).ToArray());
        }

        private static IEnumerable<KeyValuePair<string, string>> Pairs(string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2) yield return new KeyValuePair<string, string>(pairs[i], pairs[i + 1]);
        }

        private static string Text(HttpResponseMessage r)
        {
            string body = r.Content.ReadAsStringAsync().Result;
            // The body is read before the status check so that a failure message includes it.
            if (r.StatusCode != HttpStatusCode.OK) throw new Exception((int)r.StatusCode + ": " + body);
            return body;
        }
    }
}
