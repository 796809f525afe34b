/*
 * Shows a message with an OK button and an optional Cancel button, colouring the text dark red for
 * errors and black otherwise. Both buttons close the window. Before closing, they set DialogResult
 * when a modal dialog is running on the thread. When the window is shown modelessly, they instead
 * re-enable the owner, which must then be a MainWindow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : Window
    {

        /// <summary>
        /// Read only in Window_Loaded; when true, the OK button takes keyboard focus there.
        /// </summary>
        public bool FocusOnLoad = false;
        /// <summary>
        /// message window constructor
        /// </summary>
        /// <param name="message">message text</param>
        /// <param name="isError">is error?  set color to red</param>
        /// <param name="showCancel">show the cancel buttno in the box</param>
        /// <param name="focusOnLoad">focus on the message window once it's loaded</param>
        public MessageWindow(string message, bool isError, bool showCancel, bool focusOnLoad)
        {
            InitializeComponent();
            this.FocusOnLoad = focusOnLoad;

            if (!showCancel)
            {
                // Hidden, unlike Collapsed, keeps the button's layout space.
                this.btnCancel.Visibility = System.Windows.Visibility.Hidden;
            }

            this.txtContent.Text = message;
            if (isError)
            {
                this.txtContent.Foreground = new SolidColorBrush(Colors.DarkRed);
            }
            else
            {
                this.txtContent.Foreground = new SolidColorBrush(Colors.Black);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // WPF throws when DialogResult is set on a window not opened with ShowDialog, so it is
            // set only in the modal case.
            if (ComponentDispatcher.IsThreadModal)
            {
                this.DialogResult = true;
            }
            else
            {
                ((MainWindow)this.Owner).IsEnabled = true;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (ComponentDispatcher.IsThreadModal)
            {
                this.DialogResult = false;
            }
            else
            {
                ((MainWindow)this.Owner).IsEnabled = true;
            }
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.FocusOnLoad)
            {
                this.btnOk.Focus();
            }
        }
    }
}
