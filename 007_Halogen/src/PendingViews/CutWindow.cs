using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Stands in until the views issue: CutWindow is written nowhere yet. The block's property window, bound to its
    /// view model, without its controls. Delete this file when the real window builds.
    /// </summary>
    public class CutWindow : DSPPropertyWindow
    {
        #region Construction

        public CutWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
        }

        #endregion
    }
}
