/*
 * Shows a waiting window with the application logo as its icon. It can be dragged with the left
 * mouse button, minimized, or closed through its close button, which sets DialogResult to false,
 * so it is meant to be shown with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solredex.CC.AppResource.Properties;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainWindowContorl;

namespace Solredex.CC.LoginWindow
{
    /// <summary>
    /// WaitWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WaitWindow : BaseMainWindow
    {
        public WaitWindow()
            : base()
        {
            this.InitializeComponent();
            // The logo is saved into a memory stream and passed to SetWindowIcon, the same way the
            // sign-in window sets its icon.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Solredex.CC.AppResource.Properties.Resources.Logo.Save(stream);
            ImageConvert.SetWindowIcon(this, stream);
            // 注册窗口拖动、关闭事件
            this.MouseDown += new MouseButtonEventHandler(WaitWindow_MouseDown);
            this.bnt_Minimize.Click += new RoutedEventHandler(bnt_Minimize_Click);
            this.bnt_Close.Click += new RoutedEventHandler(bnt_Quit_Click);
        }

        /// <summary>
        /// 窗体拖动
        /// </summary>
        private void WaitWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // 拖拽移动
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// 关闭等待界面
        /// </summary>
        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns false. Setting DialogResult on a window that was not shown as a
            // dialog throws.
            this.DialogResult = false;
        }

        /// <summary>
        /// 最小化等待界面
        /// </summary>
        private void bnt_Minimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }


    }
}
