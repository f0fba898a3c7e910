using System.Windows;

namespace Solredex.CC.PromptAppWindow
{
    /// <summary>
    /// WarningWindow.xaml 的交互逻辑: a modal warning; its button (IsCancel) closes it.
    /// </summary>
    public partial class WarningWindow : Window
    {
        public WarningWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 设置提示文字
        /// </summary>
        public void SetWarningText(string text)
        {
            this.txt_Warning.Text = text;
        }
    }
}
