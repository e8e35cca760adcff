/*
 * A PropertyWindow that adds no logic of its own: its constructor runs the base constructor, then
 * builds the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
namespace Elsalix.Rooster.View.Windows.Property.Processing.Presets
{
    /// <summary>
    /// Interaction logic for PresetWindow.xaml
    /// </summary>
    public partial class PresetWindow : PropertyWindow
    {
        #region Construction

        public PresetWindow()
            : base()
        {
            InitializeComponent();
        }

        #endregion
    }
}
