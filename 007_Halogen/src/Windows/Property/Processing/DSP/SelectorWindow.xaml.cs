/*
 * DSP property window with no logic of its own: the view model goes to the DSPPropertyWindow base
 * constructor and InitializeComponent loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class SelectorWindow : DSPPropertyWindow
    {
        #region Constructor
        public SelectorWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
			InitializeComponent();
        }
        #endregion //Constructor
    }
}
