/*
 * Code-behind for a DSPPropertyWindow subclass that only builds its XAML content and reacts to
 * mode changes. When a host is connected and the DataContext is an EmergencyPagingZoneProperty_VM,
 * its meters are enabled for Live mode and disabled for every other mode.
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
	public partial class EmergencyPagingZoneWindow : DSPPropertyWindow
	{
		public EmergencyPagingZoneWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
		{
			this.InitializeComponent();
		}

		public override void ModeChanging(WINDOW_MODE windowMode)
		{
			// With no host connected, meters are left as they are whatever the new mode.
			if (VMLocator.MainStatic.IsHostConnected == true)
			{
				EmergencyPagingZoneProperty_VM emergencyPagingZoneProperty_VM = this.DataContext as EmergencyPagingZoneProperty_VM;
				if (emergencyPagingZoneProperty_VM != null)
				{
					emergencyPagingZoneProperty_VM.EnableMeters(windowMode == WINDOW_MODE.Live);
				}
			}
		}
	}
}
