/*
 * Runs a real HttpListener on a free loopback port. It answers an UpdateModel XML body for version
 * 1.0.0 and 204 No Content for anything else. The test calls GetUpdate once per version, then
 * awaits the server task before asserting, so that both exchanges have finished.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Solredex.CC.AppStaticHelper.UpService;
using Xunit;

namespace Solredex.CC.Tests
{
    /// <summary>
    /// The update offer of LoginWindow_Loaded, against a local listener that offers 2.0.0 to 1.0.0.
    /// </summary>
    public class UpdateServiceTests
    {
        [Fact]
        public async Task AnOlderVersionGetsTheReleaseAndTheNewestGetsNone()
        {
            // Binding to port 0 lets the system choose a free port. The listener stops at once so
            // that HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/UpdateService";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            Task server = Task.Run(() =>
            {
                // Serves exactly two requests, one for each GetUpdate call below, and then the
                // task ends.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    if (context.Request.QueryString["version"] == "1.0.0")
                    {
                        // XmlSerializer maps these element names onto UpdateModel's properties;
                        // the space in ReleaseUri checks that the text comes back unchanged.
                        byte[] body = Encoding.UTF8.GetBytes("<UpdateModel><Name>Mycc 2.0</Name><ReleaseVersion>2.0.0</ReleaseVersion><ReleaseDate>2026-12-01</ReleaseDate><ReleaseUri>http://localhost/files/a b.zip</ReleaseUri></UpdateModel>");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        // 204 passes EnsureSuccessStatusCode, and then GetUpdate returns null for
                        // it.
                        context.Response.StatusCode = (int)HttpStatusCode.NoContent;
                    }
                    context.Response.Close();
                }
            });
            UpdateService update = new UpdateService() { Url = url };

            UpdateModel model = update.GetUpdate("1.0.0");
            UpdateModel none = update.GetUpdate("2.0.0");

            // Awaiting the task also rethrows any exception raised on the listener thread.
            await server;
            listener.Stop();
            Assert.Equal("Mycc 2.0", model.Name);
            Assert.Equal("2.0.0", model.ReleaseVersion);
            Assert.Equal("2026-12-01", model.ReleaseDate);
            Assert.Equal("http://localhost/files/a b.zip", model.ReleaseUri);
            Assert.Null(none);
        }
    }
}
