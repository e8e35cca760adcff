using System;
using System.Windows;
using System.Windows.Threading;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// Runs an action on the application's UI thread
	/// </summary>
	public static class WPFThreadingHelper
	{
		public static void InvokeIfRequired(Action action)
		{
			// Without an Application, the current thread's dispatcher is used, which always has
			// access, so the action runs inline. Invoke waits until the action has run.
			Dispatcher dispatcher = (Application.Current != null) ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
			if (dispatcher.CheckAccess())
				action();
			else
				dispatcher.Invoke((Delegate)action);
		}
	}
}
