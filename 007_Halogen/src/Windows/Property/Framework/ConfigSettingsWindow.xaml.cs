/*
 * Code-behind for a PropertyWindow subclass whose constructor only loads the XAML-defined content
 * and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Framework
{
    public partial class ConfigSettingsWindow : PropertyWindow
    {
        public ConfigSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
