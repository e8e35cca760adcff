using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for XOverWindow.xaml: the bands of a 2-, 3- or 4-way crossover block (XOver2Way/3Way/4WayProperty_VM, all XOverPropertyBase_VM), drawn by XoverFilterGraphControl.
    /// </summary>
    public partial class XOverWindow : DSPPropertyWindow
    {
        #region -- Constructors --

        /// <summary>
        /// One window serves 2-, 3- and 4-way crossovers; the view-model passed in decides which,
        /// not this code.
        /// </summary>
        public XOverWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
    }
}
