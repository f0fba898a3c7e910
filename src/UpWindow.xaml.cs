/*
 * Pops up an update notice in the bottom-right corner of the work area. The static Show fills it
 * from an UpdateModel's name, version, date and release path. Accepting starts update.exe from the
 * application's startup folder with the quoted path as its argument. Declining or closing just
 * closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using Solredex.CC.AppStaticHelper.UpService;
using IO = System.IO;

namespace Solredex.CC
{
    /// <summary>
    /// UpWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpWindow : Window
    {
        /// <summary>
        /// The release path that this window passes to the updater.
        /// </summary>
        string downloadfile;
        /// <summary>
        /// Protected, so windows are created through the static Show.
        /// </summary>
        protected UpWindow()
        {
            InitializeComponent();
            this.Loaded += UpWindow_Loaded;
            YesButton.Click += YesButton_Click;
            NoButton.Click += CloseButton_Click;
            CloseButton.Click += CloseButton_Click;
        }

        private void UpWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth and ActualHeight are known only after layout, so placement waits for
            // Loaded.
            this.Left = SystemParameters.WorkArea.Width - this.ActualWidth;
            this.Top = SystemParameters.WorkArea.Height - this.ActualHeight;
        }

        public static void Show(UpdateModel model)
        {
            UpWindow win = new UpWindow();
            win.Msg1.Text = model.Name;
            win.Msg2.Text = "版本：  " + model.ReleaseVersion;
            win.Msg3.Text = "日期：  " + model.ReleaseDate;
            win.downloadfile = model.ReleaseUri;
            win.Show();
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            // Embedded quotes become %22 before the path is wrapped in quotes, so update.exe
            // receives it as one argument. A null path passes no arguments.
            string arguments = downloadfile == null ? null : "\"" + downloadfile.Replace("\"", "%22") + "\"";
            Process.Start(IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "update.exe"), arguments);
            this.Close();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MessageWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
