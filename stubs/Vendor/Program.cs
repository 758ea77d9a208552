// Stand-in for the vendor's central server (appSetting "Link"), which runs this product for all its customers.
// The site calls it for Login.Getupdate, GongGao.Caution, GongGao.getGG with xt, SetInfo.LoadNotice_dj,
// Clound.bfid, cloudSave.aspx and CompanyInformation.gshy. getGG, LoadNotice_dj, bfid and cloudSave are pages of
// this code, so they are forwarded to the site (getGG without xt); Getupdate, Caution and gshy (the industry list)
// are answered here through the project's own BLL classes that hold their server side, as the vendor's copy of
// those pages would only call "Link" again.
// Usage: mono Vendor.exe <port> <site base URL> <site dir>   (reads the connection string from <site dir>/Web.config)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Vendor
{
    public static class Program
    {
        private static string site;

        public static int Main(string[] args)
        {
            string config = Path.GetFullPath(Path.Combine(args[2], "Web.config"));
            if (AppDomain.CurrentDomain.SetupInformation.ConfigurationFile != config)
            {
                // DBHelper reads the connection string from the configuration: run again with the site's Web.config.
                AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
                return AppDomain.CreateDomain("vendor", null, setup).ExecuteAssembly(Assembly.GetExecutingAssembly().Location, args);
            }
            site = args[1].TrimEnd('/');
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Vendor stand-in listening on http://127.0.0.1:" + args[0] + "/, forwarding to " + site);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.ToLowerInvariant();
            string method = request.QueryString["Method"];
            Console.WriteLine(request.HttpMethod + " " + request.RawUrl);
            try
            {
                if (path == "/handlers/login.aspx" && method == "Getupdate")
                {
                    Reply(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(new BLL.RENDATIX_B_Registration().Upbringing()));
                }
                else if (path == "/handlers/system/gonggao.aspx" && method == "Caution")
                {
                    Reply(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(new BLL.RENDATIX_B_Caution().GetCaution()));
                }
                else if (path == "/handlers/registration/companyinformation.aspx" && method == "gshy")
                {
                    Reply(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(new BLL.RENDATIX_B_DataDictionary().GetaDataGongSihangye("", "1", "RENDATIX_All_Dic_Industry")));
                }
                else if ((path == "/handlers/system/gonggao.aspx" && method == "getGG")
                    || (path == "/handlers/system/setinfo.aspx" && method == "LoadNotice_dj")
                    || (path == "/handlers/system/clound.aspx" && method == "bfid")
                    || path == "/handlers/system/cloudsave.aspx")
                {
                    Forward(context);
                }
                else
                {
                    Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not a call of the vendor's server"));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
            }
        }

        // Passes the call on to the site (same path, query, headers and body; getGG without xt) and its reply back.
        private static void Forward(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string url = request.RawUrl;
            int q = url.IndexOf('?');
            if (q >= 0)
            {
                url = url.Substring(0, q + 1) + string.Join("&", url.Substring(q + 1).Split('&')
                    .Where(p => !p.StartsWith("xt=", StringComparison.OrdinalIgnoreCase) && p != "xt"));
            }
            HttpWebRequest forward = (HttpWebRequest)WebRequest.Create(site + url);
            forward.Method = request.HttpMethod.ToUpperInvariant();
            forward.Timeout = 300000;
            foreach (string name in request.Headers.AllKeys)
            {
                if (!WebHeaderCollection.IsRestricted(name))
                {
                    forward.Headers[name] = request.Headers[name];
                }
            }
            if (request.HasEntityBody)
            {
                forward.ContentType = request.ContentType;
                using (MemoryStream body = new MemoryStream())
                {
                    request.InputStream.CopyTo(body);
                    forward.ContentLength = body.Length;
                    using (Stream s = forward.GetRequestStream())
                    {
                        body.WriteTo(s);
                    }
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)forward.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (MemoryStream body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                Reply(context, (int)response.StatusCode, response.ContentType, body.ToArray());
            }
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
