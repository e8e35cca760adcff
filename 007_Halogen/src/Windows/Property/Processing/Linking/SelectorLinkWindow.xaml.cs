/*
 * A PropertyWindow whose constructor only calls the base constructor and then builds the
 * XAML-defined content; no handlers or state are added.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Interaction logic for SelectorLinkWindow.xaml
    /// </summary>
    public partial class SelectorLinkWindow : PropertyWindow
    {
        #region Construction

        public SelectorLinkWindow()
            : base()
        {
            InitializeComponent();
        }

        #endregion
    }
}
