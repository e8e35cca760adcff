/*
 * Operation window whose only behavior in code is closing itself when the button wired to
 * Button_Click in the markup is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Interaction logic for CreateLinkWindow.xaml
    /// </summary>
    public partial class CreateLinkWindow : OperationWindow
    {
        public CreateLinkWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
