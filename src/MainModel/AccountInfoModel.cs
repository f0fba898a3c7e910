namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 账号信息
    /// </summary>
    public class AccountInfoModel
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string UserIdentity { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }

        /// <summary>
        /// 密码, as ASCII bytes
        /// </summary>
        public byte[] Password { get; set; }

        /// <summary>
        /// 记住密码: 1 when remembered
        /// </summary>
        public int IsRememberPassword { get; set; }

        /// <summary>
        /// 在线状态, one of ActiveStates
        /// </summary>
        public int ActiveState { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public byte[] AvatorImage { get; set; }

        /// <summary>
        /// 标志
        /// </summary>
        public byte[] LogoImage { get; set; }

        /// <summary>
        /// 名片
        /// </summary>
        public byte[] CardImage { get; set; }
    }
}
