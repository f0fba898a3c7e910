using System.Windows;

namespace Solredex.CC.MainWindowContorl
{
    /// <summary>
    /// 主窗口基类: the windows built on it draw their own title bar, so it has no system one.
    /// </summary>
    public class BaseMainWindow : Window
    {
        public BaseMainWindow()
            : base()
        {
            this.WindowStyle = WindowStyle.None;
        }
    }
}
