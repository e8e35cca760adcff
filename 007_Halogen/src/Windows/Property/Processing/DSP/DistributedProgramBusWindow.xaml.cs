/*
 * Code-behind for a DSPPropertyWindow subclass that makes the horizontal scroll bar step one unit
 * per click and per page. When the window mode changes while a host is connected, it turns the
 * meters of the view model's DpbProxyVM on in Live mode and off in any other mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.View.UserControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
	public partial class DistributedProgramBusWindow : DSPPropertyWindow
	{
		public DistributedProgramBusWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
			: base(baseDSPBlockPropertyVM)
		{
			this.InitializeComponent();

			// Initialize ScrollBar
			_horizontalScrollBar.LargeChange = 1;
			_horizontalScrollBar.SmallChange = 1;
		}

		public override void ModeChanging(WINDOW_MODE windowMode)
		{
			if (VMLocator.MainStatic.IsHostConnected == true)
			{
				DistributedProgramBusProperty_VM distributedProgramBusProperty_VM = this.DataContext as DistributedProgramBusProperty_VM;
				if (distributedProgramBusProperty_VM != null)
				{
					// Meters are switched through the proxy view model, not the property view
					// model itself, and a missing or mismatched DataContext leaves them untouched.
					distributedProgramBusProperty_VM.DpbProxyVM.EnableMeters(windowMode == WINDOW_MODE.Live);
				}
			}
		}
	}
}
