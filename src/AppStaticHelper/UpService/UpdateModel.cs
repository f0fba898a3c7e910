namespace Solredex.CC.AppStaticHelper.UpService
{
    /// <summary>
    /// 更新版本信息
    /// </summary>
    public class UpdateModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 版本
        /// </summary>
        public string ReleaseVersion { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public string ReleaseDate { get; set; }

        /// <summary>
        /// 下载地址
        /// </summary>
        public string ReleaseUri { get; set; }
    }
}
