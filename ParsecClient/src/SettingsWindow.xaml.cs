using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.IO;
using ParsecClient.Classes;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {

        /// <summary>
        /// settings window constructor
        /// </summary>
        public SettingsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// cancel button clicked, load settings and close the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel discards edits by reloading saved settings on the owner, which undoes the
            // live opacity preview from the slider.
            try
            {
                ((MainWindow)this.Owner).LoadSettings();
                this.Close();
            }
            catch (Exception ex)
            {
                HandleError("Error Canceling Settings", "Error on btnCancel_Click", ex);
                // The window closes even when reloading fails, after the error box has been
                // dismissed.
                this.Close();
            }
        }

        /// <summary>
        /// ok button clicked, save settings and close the window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //test directory for existence
                if (!Directory.Exists(txtLogLocation.Text))
                {
                    // Only a message is shown; the window stays open so the path can be corrected.
                    HandleError("Folder does not exist", null, null);
                }
                else
                {
                    //save settings
                    MainWindow mainWin = (MainWindow)this.Owner;
                    mainWin.LogFolderPath = txtLogLocation.Text;
                    // A null (indeterminate) checkbox state counts as false.
                    mainWin.Topmost = chkAlwaysOnTop.IsChecked.HasValue ? chkAlwaysOnTop.IsChecked.Value : false;
                    mainWin.IsStreamMode = chkStreamMode.IsChecked.HasValue ? chkStreamMode.IsChecked.Value : false;
                    // Opacity is not set here; the slider already applied it to the owner, and
                    // SaveSettings is expected to read it from there.
                    mainWin.SaveSettings();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Saving Settings", "Error on btnOk_Click", ex);
                this.Close();
            }
        }

        /// <summary>
        /// the opacity has been changed, update window opacity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sldOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.Owner != null)
                {
                    // The slider runs 10 to 100 and the owner's opacity 0.1 to 1.0; for example,
                    // 75 gives 0.75. The owner check matters because ValueChanged can fire while
                    // the window is still being built.
                    this.Owner.Opacity = sldOpacity.Value / 100;
                }
            }
            catch (Exception ex)
            {
                HandleError("Error Changing Opacity", "Error on sldOpacity_ValueChanged", ex);
            }
        }

        /// <summary>
        /// load up default values and window settings when the window is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Every line here casts or reads Owner, so the window must be shown with its Owner set
            // to a MainWindow.
            try
            {
                //load up settings
                this.txtLogLocation.Text = ((MainWindow)this.Owner).LogFolderPath;
                //set opacity slider to the owner window opacity
                this.sldOpacity.Value = this.Owner.Opacity * 100;
                //set the checkbox to the owner window's topmost value
                this.chkAlwaysOnTop.IsChecked = this.Owner.Topmost;
                //set the stream mode checkbox to the owner window's value
                this.chkStreamMode.IsChecked = ((MainWindow)this.Owner).IsStreamMode;
            }
            catch (Exception ex)
            {
                // Any failure here only shows a message and writes to the log; fields not yet
                // filled keep their XAML defaults.
                HandleError("Error Loading Fight", "Error on ddlFights_SelectionChanged", ex);
            }
        }

        /// <summary>
        /// choose folder button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                // Only existing folders can be picked, matching the existence check made on OK.
                dlg.ShowNewFolderButton = false;
                //test directory for existence, and set to values in textbox if it exists
                if (Directory.Exists(this.txtLogLocation.Text))
                {
                    // Starts the dialog at the typed folder only if it exists, because a path that
                    // doesn't exist can't be preselected.
                    dlg.SelectedPath = this.txtLogLocation.Text;
                }
                DialogResult result = dlg.ShowDialog();
                if ( result == System.Windows.Forms.DialogResult.OK )
                    this.txtLogLocation.Text = dlg.SelectedPath;
            }
            catch (Exception ex)
            {
                HandleError("Error Loading Folder Dialog", "Error on Folder Dialog button click", ex);
            }
        }

        /// <summary>
        /// Pass null or empty for either message to skip that output. The exception text is added
        /// to the user message, and the exception itself goes to the log.
        /// </summary>
        private void HandleError(string errorMessage, string logMessage, Exception ex)
        {
            if (!string.IsNullOrEmpty(errorMessage))
            {
                if (ex != null)
                {
                    errorMessage += Environment.NewLine + ex.Message;
                }
                // Error box: red text, no Cancel, OK focused, and modal over this window so that
                // its DialogResult path is used.
                MessageWindow msgWindow = new MessageWindow(errorMessage, true, false, true);
                msgWindow.Owner = this;
                msgWindow.ShowDialog();
            }
            if (!string.IsNullOrEmpty(logMessage))
            {
                if (ex == null)
                {
                    Logger.WriteError(logMessage);
                }
                else
                {
                    Logger.WriteError(logMessage, ex);
                }
            }
        }

        /// <summary>
        /// restore to default button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //reset settings
                MainWindow mainWin = (MainWindow)this.Owner;
                // The false argument is passed to ResetSettings as is; its meaning comes from that
                // method.
                mainWin.ResetSettings(false);
                //load up settings
                this.txtLogLocation.Text = mainWin.LogFolderPath;
                //set opacity slider to the owner window opacity
                this.sldOpacity.Value = mainWin.Opacity * 100;
                //set the checkbox to the owner window's topmost value
                this.chkAlwaysOnTop.IsChecked = mainWin.Topmost;
                // The window closes right after the controls are refreshed, so the defaults take
                // effect without OK being pressed.
                this.Close();
            }
            catch (Exception ex)
            {
                HandleError("Error Loading Folder Dialog", "Error on Folder Dialog button click", ex);
            }
        }

    }
}
