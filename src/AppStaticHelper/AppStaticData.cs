using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using Solredex.CC.LoginModel;
using Solredex.CC.MainModel;

namespace Solredex.CC.AppStaticHelper
{
    /// <summary>
    /// 程序共享数据
    /// </summary>
    public static class AppStaticData
    {
        #region 登录
        /// <summary>
        /// 在线状态列表
        /// </summary>
        public static ObservableCollection<LoginStatus> LoginStatusList { get; } = new ObservableCollection<LoginStatus>();

        /// <summary>
        /// 当前用户
        /// </summary>
        public static AccountInfoModel CurrentUserInfo { get; } = new AccountInfoModel();

        /// <summary>
        /// 网站地址, from App.config
        /// </summary>
        public static string WebAddress { get; } = ConfigurationManager.AppSettings["WebAddress"];
        #endregion

        #region 缓存图片
        /// <summary>
        /// 缓存图片列表, read from pcg.dll
        /// </summary>
        public static List<ProjectCacheGif> ProjectCacheGifList { get; set; }

        /// <summary>
        /// 默认头像
        /// </summary>
        public static byte[] DefaultAvatorImage { get; set; }

        /// <summary>
        /// 默认标志
        /// </summary>
        public static byte[] DefaultLogoImage { get; set; }

        /// <summary>
        /// 默认名片
        /// </summary>
        public static byte[] DefaultCardImage { get; set; }
        #endregion
    }
}
