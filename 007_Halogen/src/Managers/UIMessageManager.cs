/*
 * Registers two handlers on the UI messenger: one drives the main window's busy manager, and the
 * other brings up the configuration load status window.
 */
using System.Windows;
using System.Windows.Threading;

using Elsalix.Rooster.View.Windows;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.VelveTia.Utilities;
using ViewModelLocator = Elsalix.Rooster.ViewModel.VMLocator;

namespace Elsalix.Rooster.View.Managers
{
	// ------------------------------
	public class UIMessageManager
	{
		#region Construction

		public UIMessageManager()
		{
			ViewModelLocator.MainStatic.UIMessenger.Register<MessagingPayload>
				(this, "Set Busy Action", handleBusyMessage);

			ViewModelLocator.MainStatic.UIMessenger.Register<MessagingPayload>
				(this, "Show Load Status", handleShowLoadStatus);
		}

		#endregion Construction
		// --------------------
		#region UIMessageManager Implementation

		private void handleBusyMessage(MessagingPayload payload)
		{
			// Parameter must be a boxed BUSY_ACTION. START, STOP and STOP_RESET map to StartBusy,
			// StopBusy and ResetBusy through WPFThreadingHelper.InvokeIfRequired, and any other
			// value does nothing.
			BUSY_ACTION action = (BUSY_ACTION)payload.Parameter;

			switch (action)
			{
				case BUSY_ACTION.START:
					{
						WPFThreadingHelper.InvokeIfRequired(() =>
						{
							// Application.Current.MainWindow is cast to MainWindow, so this needs
							// the application's main window to be of that type.
							MainWindow main = (MainWindow)Application.Current.MainWindow;
							main.IsBusyManager.StartBusy();
						});
						break;
					}
				case BUSY_ACTION.STOP:
					{
						WPFThreadingHelper.InvokeIfRequired(() =>
						{
							MainWindow main = (MainWindow)Application.Current.MainWindow;
							main.IsBusyManager.StopBusy();
						});
						break;
					}
				case BUSY_ACTION.STOP_RESET:
					{
						WPFThreadingHelper.InvokeIfRequired(() =>
						{
							MainWindow main = (MainWindow)Application.Current.MainWindow;
							main.IsBusyManager.ResetBusy();
						});
						break;
					}
			}
		}

		private void handleShowLoadStatus(MessagingPayload payload)
		{
			bool activated = false;
			// Only a status window owned by the main window is reused: the first one found is
			// shown and focused, and otherwise a new one is created and shown.
			foreach (Window w in Application.Current.MainWindow.OwnedWindows)
			{
				if (w is ConfigLoadStatusWindow)
				{
					w.Show();
					w.Focus();
					activated = true;
					break;
				}
			}

			if (activated == false)
			{
				ConfigLoadStatusWindow calibWin = new ConfigLoadStatusWindow();
				calibWin.Show();
			}
		}

		#endregion UIMessageManager
	}
}
