using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for HornEqWindow.xaml: the horn EQ of a horn EQ block (HornEqProperty_VM), drawn by HornFilterGraphControl.
    /// </summary>
    public partial class HornEqWindow : DSPPropertyWindow
    {
        #region -- Constructors --

        /// <summary>
        /// The whole window comes from the XAML and the DSPPropertyWindow base.
        /// </summary>
        public HornEqWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
    }
}
