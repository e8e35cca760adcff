using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Stands in until the views issue: AllPassWindow.xaml(.cs) needs views not built yet. The block's property window, bound to its
    /// view model, without its controls. Delete this file when the real window builds.
    /// </summary>
    public class AllPassWindow : DSPPropertyWindow
    {
        #region Construction

        public AllPassWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
        }

        #endregion
    }
}
