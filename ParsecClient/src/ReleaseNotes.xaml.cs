using System.Windows;

namespace ParsecClient
{
    /// <summary>
    /// Interaction logic for ReleaseNotes.xaml
    /// </summary>
    public partial class ReleaseNotes : Window
    {
        public ReleaseNotes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the version label when the window loads, reading the static MainWindow.AppVersion.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtAppVersion.Text = string.Format("Version: {0}", MainWindow.AppVersion);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
