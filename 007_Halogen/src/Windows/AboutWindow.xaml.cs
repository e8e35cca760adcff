/*
 * Shows the about dialog over the main window. The application version is filled in from code, and
 * the window icon is set once the window has loaded.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Windows
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml: the title and details of its AboutWindow_VM and the application version.
    /// </summary>
    public partial class AboutWindow : OperationWindow
    {
        #region Initialization

        public AboutWindow()
        {
            // Owner is set before the window is built, so the dialog stays above the main window.
            this.Owner = Application.Current.MainWindow;

            InitializeComponent();

            _textblockVersion.Text = VMLocator.MainStatic.ApplicationVersion.ToString();
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A pack URI into the application's own resources.
            Uri uri = new Uri("pack://application:,,,/Resources/Images/General/Halogen.ico", UriKind.RelativeOrAbsolute);
            this.Icon = BitmapFrame.Create(uri);
        }

        #endregion

        #region Event Handlers

        private void _buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
