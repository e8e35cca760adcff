/*
 * Processing property window whose constructor only loads its markup; it takes no view model and
 * sets no DataContext in code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel.Windows.Property.Processing.General;

using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.General
{
    public partial class MetersWindow : PropertyWindow
    {
        #region Constructor
        public MetersWindow()
        {
			InitializeComponent();
        }
        #endregion //Constructor
    }
}
