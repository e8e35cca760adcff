/*
 * Property window for a Geq DSP block; it hands the block's view model to DSPPropertyWindow, loads
 * its XAML content, and does no meter handling on mode change.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.View.UserControls.GraphControls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class GeqWindow : DSPPropertyWindow
    {
        #region -- Constructors --
        public GeqWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
    }
}
