/*
 * A PropertyWindow whose code does nothing but build its XAML-defined content in the constructor,
 * after the base constructor runs, adding no handlers.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Interaction logic for CommandLinkWindow.xaml
    /// </summary>
    public partial class CommandLinkWindow : PropertyWindow
    {
        #region Construction

        public CommandLinkWindow()
            : base()
        {
            InitializeComponent();
        }

        #endregion
    }
}
