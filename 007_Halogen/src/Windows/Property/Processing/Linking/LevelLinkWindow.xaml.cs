/*
 * A PropertyWindow with no code-behind logic: the constructor builds the XAML-defined content once
 * the base constructor has run.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Interaction logic for LevelLinkWindow.xaml
    /// </summary>
    public partial class LevelLinkWindow : PropertyWindow
    {
        #region Construction

        public LevelLinkWindow()
            : base()
        {
            InitializeComponent();
        }

        #endregion
    }
}
