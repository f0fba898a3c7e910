using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Xml.Serialization;

namespace Solredex.CC.AppStaticHelper.UpService
{
    /// <summary>
    /// 更新服务客户端: asks the service at Url, over HTTP, for the release that follows a version.
    /// </summary>
    public class UpdateService
    {
        /// <summary>
        /// 服务地址, by default from App.config
        /// </summary>
        public string Url { get; set; } = ConfigurationManager.AppSettings["UpdateServiceUrl"];

        /// <summary>
        /// 获取更新: the release the service offers for the installed version, or null where it
        /// offers none. A failure throws.
        /// </summary>
        public UpdateModel GetUpdate(string version)
        {
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, this.Url + "?version=" + Uri.EscapeDataString(version))))
            {
                response.EnsureSuccessStatusCode();
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return null;
                }
                return (UpdateModel)new XmlSerializer(typeof(UpdateModel)).Deserialize(response.Content.ReadAsStream());
            }
        }
    }
}
