using System;
using System.Windows;

namespace Solredex.CC
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 启动: the sign-in dialog, then the wait dialog once signed in, then the end.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            LoginWindow.LoginWindow login = new LoginWindow.LoginWindow();
            login.config["ApplicationDocumentPath"] = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            if (login.ShowDialog() == true)
            {
                new LoginWindow.WaitWindow().ShowDialog();
            }
            this.Shutdown();
        }
    }
}
