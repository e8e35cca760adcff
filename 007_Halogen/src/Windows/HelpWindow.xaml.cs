/*
 * Hosts a help browser in an owned window that also shows in the taskbar. SetURL navigates the
 * embedded _webHelpBrowser, Loaded sets the window icon from a pack resource, and Closing disposes
 * the browser and clears the window content.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows
{
    /// <summary>
    /// Interaction logic for HelpWindow.xaml
    /// </summary>
    public partial class HelpWindow : OperationWindow
    {
        #region Initialization

        public HelpWindow()
        {
            this.Owner = Application.Current.MainWindow;

            InitializeComponent();

            this.ShowInTaskbar = true;
        }

        public void SetURL(string url)
        {
            _webHelpBrowser.Navigate(url);
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Uri uri = new Uri("pack://application:,,,/Resources/Images/General/Halogen.ico", UriKind.RelativeOrAbsolute);
            this.Icon = BitmapFrame.Create(uri);
        }

        void Window_Closing(object sender, CancelEventArgs e)
        {
            // Nulling the field after disposal keeps a repeated Closing from disposing the browser
            // again. Clearing Content afterwards removes the window's content.
            if (_webHelpBrowser != null)
            {
                _webHelpBrowser.Dispose();
                _webHelpBrowser = null;
            }

            this.Content = null;
        }

        #endregion

        #region Variable Declaration

        #endregion
    }
}
