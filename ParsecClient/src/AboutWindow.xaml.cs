/*
 * Drives the About dialog: it shows the program version on load, closes on OK, and opens outside
 * targets through Process.Start, namely web links, the executable's folder and a data folder. The
 * notes link closes the dialog and asks the owning MainWindow to show its notes, so the dialog
 * relies on its Owner being a MainWindow. Errors are shown in a message box rather than passed up
 * to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Close is wrapped so that any exception it raises is shown in a message box, after which
        /// Close is tried once more.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Close();
            }
        }
        
        /// <summary>
        /// If Owner is not a MainWindow the cast throws, and if Owner is null the ShowNotes call
        /// throws; either way the catch shows the message and closes again.
        /// </summary>
        private void Hyperlink_NotesNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                Close();
                MainWindow window = (MainWindow)Owner;
                window.ShowNotes();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Close();
            }
        }

        /// <summary>
        /// Opens the link's absolute URI with the shell's default handler; marking the event
        /// handled stops the hyperlink from handling the navigation itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The version text is the program's AppVersion and is not read from the assembly.
            txtAppVersion.Text = string.Format("Version: {0}", MainWindow.AppVersion);
        }

        private void btnOpenProgramFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The program folder is the directory holding the executing assembly's file,
                // opened in the shell.
                Process.Start(new ProcessStartInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                var message = "Error";
                message += Environment.NewLine + ex.Message;
                MessageBox.Show(message);
            }
        }

        private void btnOpenDataFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string path;

                // A network-deployed (ClickOnce) install keeps its data in the deployment's
                // DataDirectory; otherwise the logger's data folder is used and is created first
                // if absent, so the shell has a folder to open.
                if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                {
                    path = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory;
                }
                else
                {
                    path = ParsecClient.Classes.Logger.DataFolder;
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }

                Process.Start(new ProcessStartInfo(path));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                var message = "Error";
                message += Environment.NewLine + ex.Message;
                MessageBox.Show(message);
            }
        }
    }
}
