using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for ParametricEQWindow.xaml: the parametric EQ filters of a PEQ block (PEQProperty_VM).
    /// </summary>
    public partial class ParametricEQWindow : DSPPropertyWindow
    {
        #region -- Constructors --

        /// <summary>
        /// The filters and graph come entirely from the XAML and the base window.
        /// </summary>
        public ParametricEQWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
    }
}
