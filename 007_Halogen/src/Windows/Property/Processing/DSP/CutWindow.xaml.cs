using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for CutWindow.xaml: the low and high cut filters of a cut block (CutProperty_VM).
    /// </summary>
    public partial class CutWindow : DSPPropertyWindow
    {
        #region -- Constructors --

        /// <summary>
        /// All content and bindings come from the XAML and the DSPPropertyWindow base. The view
        /// model is passed through unchanged.
        /// </summary>
        public CutWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
    }
}
