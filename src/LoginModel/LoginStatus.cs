using System.Windows.Media;

namespace Solredex.CC.LoginModel
{
    /// <summary>
    /// 登录状态
    /// </summary>
    public class LoginStatus
    {
        /// <summary>
        /// 状态, one of ActiveStates
        /// </summary>
        public int Loginstatus { get; set; }

        /// <summary>
        /// 状态名称
        /// </summary>
        public string LoginStatusName { get; set; }

        /// <summary>
        /// 状态图标
        /// </summary>
        public ImageBrush LoginStatusBrush { get; set; }
    }
}
