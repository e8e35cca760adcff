/*
 * Property window with no behavior in code: the constructor only loads the XAML, so the layout,
 * bindings and commands come from the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Interaction logic for BooleanLinkWindow.xaml
    /// </summary>
    public partial class BooleanLinkWindow : PropertyWindow
    {
        public BooleanLinkWindow()
        {
            InitializeComponent();

        }

    }
}
