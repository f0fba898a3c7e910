using System.Diagnostics;

namespace Solredex.CC.WindowHelper
{
    /// <summary>
    /// 窗口效果
    /// </summary>
    public static class WindowEffectHelper
    {
        /// <summary>
        /// 打开网址 in the default browser
        /// </summary>
        public static void openUrl(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
