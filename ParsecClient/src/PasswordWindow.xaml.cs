/*
 * Prompts for a password and hands it to the caller through the Ok event instead of returning it.
 * When a handler is attached, the OK and Cancel buttons only raise their events and leave closing
 * the window to that handler. With no handler attached, the buttons just close the window.
 * Pressing Return in the password box runs the same path as clicking OK.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : Window
    {
        public event EventHandler<PasswordOkEventArgs> Ok;
        public event EventHandler<RoutedEventArgs> Cancel;
        public PasswordWindow()
        {
            InitializeComponent();

        }

        public PasswordWindow(
            string message
            , EventHandler<PasswordOkEventArgs> okEventHandler
            , EventHandler<RoutedEventArgs> cancelEventHandler
        )
        {


            InitializeComponent();
            this.txtContent.Text = message;
            if ( okEventHandler != null )
            {
                this.Ok += okEventHandler;
            }
            if (cancelEventHandler != null)
            {
                this.Cancel += cancelEventHandler;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The text travels in PasswordOkEventArgs, and the window stays open until the handler
            // closes it.
            if (Ok != null)
            {
                Ok(this, new PasswordOkEventArgs { Password = this.txtPassword.Text });
            }
            else
            {
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (Cancel != null)
            {
                // The button's own click arguments are passed on unchanged.
                Cancel(this, e);
            }
            else
            {
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtPassword.Focus();
        }


        private void txtPassword_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // KeyEventArgs derives from RoutedEventArgs, so it can stand in for the click
                // arguments.
                this.btnOk_Click(this.btnOk, e);
            }
        }
    }

    public class PasswordOkEventArgs : RoutedEventArgs
    {
        public string Password { get; set; }

    }
}
