using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for ShelfWindow.xaml: the low and high shelf filters of a shelf block (ShelfProperty_VM), drawn by ShelfFilterGraphControl.
    /// </summary>
    public partial class ShelfWindow : DSPPropertyWindow
    {
        #region -- Constructors --

        /// <summary>
        /// The view-model is passed to DSPPropertyWindow before InitializeComponent builds the
        /// shelf XAML.
        /// </summary>
        public ShelfWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }

        #endregion
    }
}
