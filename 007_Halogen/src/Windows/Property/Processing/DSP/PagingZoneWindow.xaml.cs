/*
 * Code-behind for a DSPPropertyWindow subclass that only builds its XAML content and responds to
 * mode changes. When a host is connected and the DataContext is a PagingZoneProperty_VM, its
 * meters run in Live mode and stop in any other mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.View.UserControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
	public partial class PagingZoneWindow : DSPPropertyWindow
	{
		public PagingZoneWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
		{
			this.InitializeComponent();
		}

		public override void ModeChanging(WINDOW_MODE windowMode)
		{
			// The host check comes first, so mode changes while disconnected never touch the
			// meters.
			if (VMLocator.MainStatic.IsHostConnected == true)
			{
				PagingZoneProperty_VM pagingZoneProperty_VM = this.DataContext as PagingZoneProperty_VM;
				if (pagingZoneProperty_VM != null)
				{
					pagingZoneProperty_VM.EnableMeters(windowMode == WINDOW_MODE.Live);
				}
			}
		}

		private void mouseDown(object sender, MouseButtonEventArgs e)
		{

		}
	}
}
