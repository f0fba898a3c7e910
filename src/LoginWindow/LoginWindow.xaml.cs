/*
 * Runs the sign-in dialog. On load it may offer an update, sets the window icon and fills the
 * account drop-down from a local login-record database. As the account and password fields gain
 * and lose focus, it swaps gray placeholder text and hides error lines. Choosing a saved account
 * fills its status, remember flag and stored password, and marks that password as already
 * encrypted through isPasswordTyped. The login button validates input, refuses an account listed
 * in the registry and loads cached images. It then writes the account, password bytes, remember
 * flag and status into AppStaticData.CurrentUserInfo and closes with DialogResult true, so the
 * window has to be shown with ShowDialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solredex.CC.AppStaticHelper;
using Solredex.CC.PromptAppWindow;
using Solredex.CC.DigitalHelper;
using Solredex.CC.LoginService;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Solredex.CC.WindowHelper;
using Solredex.CC.AppResource.Properties;
using Solredex.CC.MainWindowContorl;
using Solredex.CC.LoginModel;
using Microsoft.Win32;
using Solredex.CC.RegistryHelper;
using Solredex.CC.AppStaticHelper.UpService;
using Solredex.CC.Protocols;

namespace Solredex.CC.LoginWindow
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : BaseMainWindow
    {
        /// <summary>
        /// 数据配置
        /// </summary>
        public HybridDictionary config = new HybridDictionary();

        /// <summary>
        /// Opened in LoadLoginRecord on the records database file. bnt_LoginRecordDel deletes
        /// through it, so it is only usable after the window has loaded.
        /// </summary>
        private LoginRecordDAL lrdal;
        /// <summary>
        /// Bound as the account drop-down's items. The selection and delete handlers look records
        /// up here by UserIdentity.
        /// </summary>
        private ObservableCollection<AccountInfoModel> LoginRecordList;
        public LoginWindow()
            : base()
        {
            // Creates the named controls from XAML, and every handler hookup and cbox_State setup
            // below needs them, so it stays first.
            this.InitializeComponent();
            // 加载
            this.Loaded += new RoutedEventHandler(LoginWindow_Loaded);
            // 鼠标事件
            this.MouseDown += new MouseButtonEventHandler(Window_MouseDown);
            // 登录
            this.bnt_Login.Click += new RoutedEventHandler(bnt_Login_Click);
            // 退出登录
            this.bnt_Quit.Click += new RoutedEventHandler(bnt_Quit_Click);
            // 最小化
            this.bnt_Minimize.Click += new RoutedEventHandler(bnt_Minimize_Click);
            // 关闭
            this.bnt_Close.Click += new RoutedEventHandler(bnt_Quit_Click);
            // 在线状态数据
            AppStaticData.LoginStatusList.Clear();
            // The status list is static and shared, so it is cleared first; without that, a second
            // LoginWindow would list each status twice. The brushes are null if a resource key is
            // missing, since the 'as' cast does not throw.
            AppStaticData.LoginStatusList.Add(new LoginStatus() { Loginstatus = ActiveStates.OnLine, LoginStatusName = "在线", LoginStatusBrush = this.Resources["OnlineBrush"] as System.Windows.Media.ImageBrush });
            AppStaticData.LoginStatusList.Add(new LoginStatus() { Loginstatus = ActiveStates.Hidden, LoginStatusName = "隐身", LoginStatusBrush = this.Resources["StealthBrush"] as System.Windows.Media.ImageBrush });
            // LoginStatusShow selects from these items by Loginstatus, so a saved state with no
            // matching entry leaves the selection as it was.
            this.cbox_State.ItemsSource = AppStaticData.LoginStatusList;
            // Online is the default until a saved record's state replaces it on load.
            this.cbox_State.SelectedIndex = 0;
        }

        /// <summary>
        /// 鼠标事件
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // 拖拽移动
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }



        /// <summary>
        /// 加载
        /// </summary>
        private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure in this update check, whether registry or service, is swallowed so
                // the sign-in window still opens. An update is offered only when
                // Software\DALVELIN\CallingCards has a Version value.
                RegistryKey companyKey = Registry.LocalMachine.OpenSubKey("Software\\DALVELIN");
                if (companyKey != null)
                {
                    RegistryKey productKey = companyKey.OpenSubKey("CallingCards");
                    if (productKey != null)
                    {
                        object version = productKey.GetValue("Version");
                        if (version != null)
                        {
                            UpdateService update = new UpdateService();
                            // GetUpdate receives the installed version as text, and a null result
                            // means nothing is offered.
                            UpdateModel model = update.GetUpdate(version.ToString());
                            if (model != null)
                                UpWindow.Show(model);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            // 载入ico
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            // The logo is written into a memory stream that is then passed to SetWindowIcon as the
            // icon source.
            Solredex.CC.AppResource.Properties.Resources.Logo.Save(stream);
            ImageConvert.SetWindowIcon(this, stream);
            // 本地登录记录
            this.LoginRecordList = LoadLoginRecord((string)this.config["ApplicationDocumentPath"]);
            // The records come from a folder under config's ApplicationDocumentPath, so config
            // needs that entry before the window loads.
            this.cbox_Account.ItemsSource = LoginRecordList;

            // With no saved records, the gray placeholder TextBox is shown in place of the
            // PasswordBox. Otherwise the first record is preselected.
            if (LoginRecordList.Count <= 0)
            {
                this.cbox_State.SelectedIndex = 0;
                this.passwordBox.Visibility = Visibility.Collapsed;
                this.txt_passwordBox.Visibility = Visibility.Visible;
                this.txt_passwordBox.Text = "请输入密码";
                this.txt_passwordBox.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
            }
            else
            {
                // Selecting index 0 raises SelectionChanged. The status and remember box are also
                // set here from the same first record.
                this.cbox_Account.SelectedIndex = 0;
                this.LoginStatusShow(LoginRecordList[0].ActiveState);
                this.ckBox_RememberPassWord.IsChecked = LoginRecordList[0].IsRememberPassword == 1;
                // Black replaces the gray color used while the account box shows its placeholder.
                this.cbox_Account.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                this.passwordBox.Visibility = Visibility.Visible;
                this.txt_passwordBox.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// 登录记录
        /// </summary>
        /// <param name="path"></param>
        private ObservableCollection<AccountInfoModel> LoadLoginRecord(string path)
        {
            //数据库类和登陆历史记录初始化
            lrdal = new LoginRecordDAL(path + @"\Mycc Files\All\UserRecord.db");

            // The DAL is built before the folder is checked. The folder is created here so that
            // CreateTable has somewhere to write the file.
            if (!System.IO.Directory.Exists(path + @"\Mycc Files\All"))
            {
                System.IO.Directory.CreateDirectory(path + @"\Mycc Files\All");
            }

            //创建数据库类表
            if (!System.IO.File.Exists(path + @"\Mycc Files\All\UserRecord.db"))
            {
                // The table is created only when the file is missing, so an existing file is taken
                // to hold the table already.
                lrdal.CreateTable();
            }

            //从数据库查找登录用户列表，并转换为可观察集合
            return (new ObservableCollection<AccountInfoModel>(lrdal.GetListArray(string.Empty)));
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the password-recovery page under AppStaticData.WebAddress.
            WindowEffectHelper.openUrl(AppStaticData.WebAddress + "/Account/RetrievePassword");
        }

        private void TextBlock_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            // Opens the registration page under AppStaticData.WebAddress.
            WindowEffectHelper.openUrl(AppStaticData.WebAddress + "/Register");
        }


        /// <summary>
        /// Runs on every selection change, including the index 0 selection on load and the removal
        /// of the selected record.
        /// </summary>
        private void cbox_Account_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AccountInfoModel AccRecord = (AccountInfoModel)cbox_Account.SelectedItem;

            if (AccRecord != null)
            {
                // The selected item is looked up again in LoginRecordList by UserIdentity. A
                // record that is no longer in the list changes nothing.
                AccRecord = LoginRecordList.FirstOrDefault(l => l.UserIdentity == AccRecord.UserIdentity);
                if (AccRecord != null)
                {
                    LoginStatusShow(AccRecord.ActiveState);
                    this.ckBox_RememberPassWord.IsChecked = AccRecord.IsRememberPassword == 1;
                    // An empty stored password clears the box and the error lines. A stored one is
                    // decoded as ASCII into the box, so non-ASCII bytes do not round-trip, and is
                    // already encrypted, so isPasswordTyped is cleared.
                    if (AccRecord.Password.Length <= 0)
                    {
                        this.grid_accountMes.Visibility = Visibility.Collapsed;
                        this.grid_accountPas.Visibility = Visibility.Collapsed;
                        this.txt_passwordBox.Text = "请输入密码";
                        this.passwordBox.Password = "";
                        this.txt_passwordBox.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
                    }
                    else
                    {
                        this.passwordBox.Password = System.Text.Encoding.ASCII.GetString(AccRecord.Password);
                        this.isPasswordTyped = false;
                    }
                }
            }
            else
            {
                // With no selection, such as a typed account, the password is cleared, the status
                // goes back to online and remember is unchecked.
                passwordBox.Password = "";
                LoginStatusShow(ActiveStates.OnLine);
                ckBox_RememberPassWord.IsChecked = false;
            }
        }
        /// <summary>
        /// 删除登录历史记录
        /// </summary>

        private void bnt_LoginRecordDel(object sender, RoutedEventArgs e)
        {
            // The clicked button's Tag holds the account's UserIdentity. Removing the record from
            // the bound collection updates the drop-down at once, and the database row is deleted
            // next. If no record matches, the model is null and the exception from reading its
            // UserIdentity is swallowed.
            try
            {
                string account = (sender as Button).Tag.ToString();
                AccountInfoModel model = LoginRecordList.FirstOrDefault(m => m.UserIdentity == account);
                LoginRecordList.Remove(model);
                this.lrdal.Delete(model.UserIdentity);
            }
            catch (Exception)
            {
            }
        }

        #region 检测输入
        #region cbox_Account

        /// <summary>
        /// Hides both error lines. Only when no record is selected and the text is empty or the
        /// placeholder does it clear the text and turn it black, so typing starts blank.
        /// </summary>
        private void cbox_Account_GotFocus(object sender, RoutedEventArgs e)
        {
            this.grid_accountMes.Visibility = Visibility.Collapsed;
            this.grid_accountPas.Visibility = Visibility.Collapsed;
            if (this.cbox_Account.Text == "请输入账号" || this.cbox_Account.Text.Length <= 0)
            {
                if (this.cbox_Account.SelectedIndex == -1)
                {
                    this.cbox_Account.Text = "";
                    this.cbox_Account.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                }
            }
        }

        private void cbox_Account_LostFocus(object sender, RoutedEventArgs e)
        {
            // Brings back the gray placeholder only when nothing is typed and no record is
            // selected.
            if (this.cbox_Account.Text.Length <= 0 && this.cbox_Account.SelectedIndex == -1)
            {
                this.cbox_Account.Text = "请输入账号";
                this.cbox_Account.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
            }
        }
        #endregion
        #region txt_passwordBox

        /// <summary>
        /// Focusing the placeholder TextBox swaps in the real PasswordBox and moves focus to it,
        /// which also runs passwordBox_GotFocus.
        /// </summary>
        private void txt_passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.grid_accountMes.Visibility = Visibility.Collapsed;
            this.grid_accountPas.Visibility = Visibility.Collapsed;
            this.passwordBox.Visibility = Visibility.Visible;
            this.passwordBox.Password = "";
            this.txt_passwordBox.Visibility = Visibility.Collapsed;
            this.passwordBox.Focus();
        }


        private void passwordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Swaps back to the gray placeholder only when the PasswordBox is left empty.
            if (this.passwordBox.Password.Length <= 0)
            {
                this.passwordBox.Visibility = Visibility.Collapsed;
                this.txt_passwordBox.Visibility = Visibility.Visible;
                this.txt_passwordBox.Text = "请输入密码";
                this.txt_passwordBox.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
            }
        }
        /// <summary>
        /// Set when the PasswordBox gains focus and cleared when a stored password is filled in.
        /// While set, the entered text is treated as typed plain text that still needs encrypting
        /// at sign-in.
        /// </summary>
        bool isPasswordTyped;

        private void passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the box always wipes it, including a password filled in from a record.
            // isPasswordTyped then marks the new entry for encryption.
            this.passwordBox.Password = "";
            isPasswordTyped = true;
            this.grid_accountMes.Visibility = Visibility.Collapsed;
            this.grid_accountPas.Visibility = Visibility.Collapsed;
        }
        #endregion
        #endregion
        /// <summary>
        /// 登录在线状态选择
        /// </summary>
        /// <param name="status"></param>
        private void LoginStatusShow(int status)
        {
            // The loop has no break, so with duplicate status values the last match wins. No match
            // leaves the selection unchanged.
            foreach (LoginStatus c in this.cbox_State.Items)
                if (c.Loginstatus == status)
                    this.cbox_State.SelectedItem = c;
        }

        private void bnt_Login_Click(object sender, RoutedEventArgs e)
        {
            #region 检测输入
            // Checks run in order and stop at the first failure: an empty or placeholder account,
            // an account under 5 characters after trimming, an empty password, then a password
            // under 6. For example, " abcd " trims to 4 characters and shows the wrong-account
            // message.
            if ((this.cbox_Account.Text.Trim() == "请输入账号") || string.IsNullOrEmpty(this.cbox_Account.Text.Trim()))
            {
                this.grid_accountMes.Visibility = Visibility.Visible;
                this.txt_accountMes.Text = "请输入账号";
                return;
            }
            if (this.cbox_Account.Text.Trim().Length < 5)
            {
                this.grid_accountMes.Visibility = Visibility.Visible;
                this.txt_accountMes.Text = "请输入正确的账号";
                return;
            }
            if (string.IsNullOrEmpty(this.passwordBox.Password.Trim()))
            {
                this.grid_accountPas.Visibility = Visibility.Visible;
                this.txt_accountPas.Text = "密码不能为空";
                return;
            }
            if (this.passwordBox.Password.Trim().Length < 6)
            {
                this.grid_accountPas.Visibility = Visibility.Visible;
                this.txt_accountPas.Text = "密码长度不正确！";
                return;
            }
            #endregion

            #region 检测重复登录
            RegistryProvider reg = new RegistryProvider();
            // A registry value named after the trimmed account marks it as already signed in. A
            // modal warning is shown and login stops.
            if (reg.GetRegValue("SOFTWARE\\Mycc\\Record", this.cbox_Account.Text.Trim()) != null)
            {
                WarningWindow PromptRep = new WarningWindow();
                PromptRep.Owner = this;
                PromptRep.SetWarningText("账号 " + this.cbox_Account.Text.Trim() + "重复登录！");
                PromptRep.ShowDialog();
                return;
            }

            #endregion

            #region 检测文件资源 小图标
            // Cached images are read from pcg.dll in the application folder. An empty list queues
            // a missing-files warning on the dispatcher and stops login.
            ProjectCacheGifDAL pcg = new ProjectCacheGifDAL(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "pcg.dll");
            AppStaticData.ProjectCacheGifList = pcg.GetListArray(string.Empty);
            if (AppStaticData.ProjectCacheGifList.Count == 0)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    WarningWindow PromptMy = new WarningWindow();
                    PromptMy.Owner = this;
                    PromptMy.SetWarningText("Mycc丢失文件,请重新安装！");
                    PromptMy.ShowDialog();
                }));
                return;
            }

            // Entries 3, 4 and 5 of the cached list supply the default avatar, logo and card
            // images.
            AppStaticData.DefaultAvatorImage = AppStaticData.ProjectCacheGifList[3].Binarys;
            AppStaticData.DefaultLogoImage = AppStaticData.ProjectCacheGifList[4].Binarys;
            AppStaticData.DefaultCardImage = AppStaticData.ProjectCacheGifList[5].Binarys;
            #endregion

            #region 保存登录账号数据

            // A selected saved record supplies the name and images. For a typed account these
            // CurrentUserInfo fields are left as they were.
            if (cbox_Account.SelectedItem != null)
            {
                AccountInfoModel model = (AccountInfoModel)cbox_Account.SelectedItem;
                if (model != null)
                {
                    AppStaticData.CurrentUserInfo.RealName = model.RealName;
                    AppStaticData.CurrentUserInfo.AvatorImage = model.AvatorImage;
                    AppStaticData.CurrentUserInfo.LogoImage = model.LogoImage;
                    AppStaticData.CurrentUserInfo.CardImage = model.CardImage;
                }
            }
            AppStaticData.CurrentUserInfo.UserIdentity = this.cbox_Account.Text.Trim();
            // A typed password is encrypted with the trimmed account as the first argument and
            // stored as ASCII bytes. A password filled from a record is already encrypted, so it
            // is stored as it is.
            if (isPasswordTyped)
            {
                AppStaticData.CurrentUserInfo.Password = System.Text.Encoding.ASCII.GetBytes(Cryptography.Encrypt(cbox_Account.Text.Trim(), passwordBox.Password.Trim()));
            }
            else
            {
                AppStaticData.CurrentUserInfo.Password = System.Text.Encoding.ASCII.GetBytes(this.passwordBox.Password.Trim());
            }
            // IsChecked is nullable, and an indeterminate state counts as not remembered.
            AppStaticData.CurrentUserInfo.IsRememberPassword = this.ckBox_RememberPassWord.IsChecked.GetValueOrDefault() ? 1 : 0;
            AppStaticData.CurrentUserInfo.ActiveState = (this.cbox_State.SelectedItem as LoginStatus).Loginstatus;
            // Setting DialogResult to true closes the window and makes ShowDialog return true.
            this.DialogResult = true;
            #endregion
        }


        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
            // Both the quit and close buttons end here, so ShowDialog returns false.
            this.DialogResult = false;
        }


        private void bnt_Minimize_Click(object sender, RoutedEventArgs e)
        {
            // Only minimizes; the dialog stays open and keeps its result pending.
            this.WindowState = System.Windows.WindowState.Minimized;
        }
    }
}
