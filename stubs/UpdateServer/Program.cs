// Stand-in for the update service and the web site, which can't be had here. On localhost (port:
// the first argument, by default the one src/App.config names) it answers
//   /UpdateService?version=V      the newest release in releases.xml above V, as UpdateModel XML,
//                                 or 204 No Content where V is the newest;
//   /files/NAME                   a release file listed there, from files/;
//   /Register, /Account/RetrievePassword   a plain page that says which page of the site it is.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace UpdateServer
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            string prefix = "http://localhost:" + (args.Length > 0 ? args[0] : "8731") + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Update service and web site stand-in on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, prefix);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context, string prefix)
        {
            string path = context.Request.Url.AbsolutePath;
            string file = Path.Combine(AppContext.BaseDirectory, "files", Path.GetFileName(path));
            Console.WriteLine(context.Request.Url);
            if (path == "/UpdateService")
            {
                Version asked = ParseVersion(context.Request.QueryString["version"]);
                XElement release = XElement.Load(Path.Combine(AppContext.BaseDirectory, "releases.xml")).Elements("Release")
                    .Where(r => ParseVersion((string)r.Attribute("ReleaseVersion")) > asked)
                    .OrderBy(r => ParseVersion((string)r.Attribute("ReleaseVersion")))
                    .LastOrDefault();
                if (release == null)
                {
                    context.Response.StatusCode = (int)HttpStatusCode.NoContent;
                    return;
                }
                XElement model = new XElement("UpdateModel",
                    new XElement("Name", (string)release.Attribute("Name")),
                    new XElement("ReleaseVersion", (string)release.Attribute("ReleaseVersion")),
                    new XElement("ReleaseDate", (string)release.Attribute("ReleaseDate")),
                    new XElement("ReleaseUri", prefix + "files/" + (string)release.Attribute("File")));
                Write(context, "text/xml", Encoding.UTF8.GetBytes(model.ToString()));
            }
            else if (path.StartsWith("/files/") && File.Exists(file))
            {
                Write(context, "application/octet-stream", File.ReadAllBytes(file));
            }
            else if (path == "/Register" || path == "/Account/RetrievePassword")
            {
                string page = path == "/Register" ? "registration" : "password retrieval";
                Write(context, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body><p>Stand-in for the web site's " + page + " page (" + path + ").</p></body></html>"));
            }
            else
            {
                context.Response.StatusCode = (int)HttpStatusCode.NotFound;
            }
        }

        /// <summary>
        /// A version with its missing parts as 0, so that 2.0 and 2.0.0.0 compare equal.
        /// </summary>
        private static Version ParseVersion(string text)
        {
            Version version = Version.Parse(text);
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }

        private static void Write(HttpListenerContext context, string contentType, byte[] body)
        {
            context.Response.ContentType = contentType;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
