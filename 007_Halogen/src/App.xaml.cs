using System;
using System.Collections.Generic;
using System.Windows;
using System.Reflection;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.ViewModel;
namespace Elsalix.Rooster.View
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Private Members

        UIMessageManager _uiMessageManager = null;
        OperationWinMessageManager _operationWinMessageManager = null;
        PropertyWinMessageManager _propertyWinMessageManager = null;
        PromptWinMessageManager _promptWinMessageManager = null;
        CommonWinMessageManager _commonWinMessageManager = null;
        HalogenHelpManager _halogenHelpManager = null;

        #endregion

        #region Events

        /// <summary>
		/// Override of the application startup
		/// </summary>
		/// <param name="e"></param>
		protected override void OnStartup(StartupEventArgs e)
		{
			// The string table, for everything shown from here on (SH.Get, and FindResource for the views that look strings up)
			StringTable.Load();
			// Copies every string into the application resources, so lookups by key in the views
			// find the same text that SH.Get returns.
			foreach (KeyValuePair<string, string> text in SH.Strings)
				Resources[text.Key] = text.Value;

            try
			{
				if (!ApplicationInstanceManager.CreateSingleInstance(Assembly.GetExecutingAssembly().GetName().Name, SingleInstanceCallback))
				{
					// Shutdown: the first instance took this command line (no window, no managers: the finally below does not run)
					Environment.Exit(0);
					return;
				}
			}
			catch (Exception ex)
			{
				// A failure here is logged and startup carries on into the finally as if this were
				// the only instance, creating the managers and the window.
				GH.Oops("Halogen", "App", "OnStartup", "Creating single app instance failed", ex, OOPS.Threw);
			}
			finally
			{
				// Create static managers
				_uiMessageManager = new UIMessageManager();
				_operationWinMessageManager = new OperationWinMessageManager();
				_propertyWinMessageManager = new PropertyWinMessageManager();
				_promptWinMessageManager = new PromptWinMessageManager();
                _commonWinMessageManager = new CommonWinMessageManager();
                _halogenHelpManager = new HalogenHelpManager();

                // Override startup stuff
				base.OnStartup(e);
			}
		}

        //---------------------------------------------------------------------
        /// <summary>
        /// Application shutdown code
        /// </summary>
        /// <param name="e"></param>
        //---------------------------------------------------------------------
        protected override void OnExit(ExitEventArgs e)
        {
            // Cleanup the window properties and remove the subwindows
            _propertyWinMessageManager.Cleanup();

            // Save the user's preferences
            VMLocator.UserPrefsStatic.Save();

            // Cleanup the main and connect window
            VMLocator.MainStatic.Cleanup();
            VMLocator.MainStatic.ConnectWindowVM.Cleanup();
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Second invocation of Halogen callback
        /// </summary>
        //---------------------------------------------------------------------
        private void SingleInstanceCallback(object sender, InstanceCallbackEventArgs args)
		{
			// Sanity check
			if (args == null || Dispatcher == null)
			{
				// With no arguments or no dispatcher to marshal to, the second instance's request
				// is dropped.
				return;
			}

			// Create an action object that will invoke the one that actually is the right thread (delegates are mem-pooled)
			Action<bool> action = delegate(bool display)
			{
				// Runs on the UI thread. If no MainWindow exists yet, the arguments are dropped.
				// They reach ProcessCommandLine only when the window is active after
				// Activate(true).
				MainWindow main = Application.Current.MainWindow as MainWindow;
				if (main == null)
				{
					return;
				}
				// Show and activate this instance of the application
				main.Activate(display);

				// If we're on top
				if (main.IsActive)
				{
					// Tell the VM the command line parameters
					VMLocator.MainStatic.ProcessCommandLine(args.CommandLineArgs);
				}
			};
			// Create a thread safe call
			Dispatcher.Invoke(action, true);
		}

		#endregion
    }
}
