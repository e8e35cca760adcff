/*
 * Connects help requests sent through the main view model's UI messenger to HelpManager actions.
 * The constructor registers one handler per message token. Handlers that need a HelpMessagePayload
 * read it from the payload's Parameter and report a missing one through GH.Oops. Showing a topic
 * creates a single HelpWindow on demand, reuses it for later topics, and clears the reference when
 * the window closes. The other handlers pass the application version to SendMail or
 * CheckWebForUpdates, or call OpenElsalixWebsite or OpenGettingStartedVideo.
 */
using System;
using System.Windows;
using System.Dynamic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.View.Windows;

namespace Elsalix.Rooster.View.Managers
{
    class HalogenHelpManager : HelpManager
    {
        #region Private Members
        
        /// <summary>
        /// One window is shared by every topic request. It is null until the first topic is shown,
        /// and null again after the window closes.
        /// </summary>
        HelpWindow _helpWindow;
        #endregion Private Members

		/// <summary>
		/// Builds the address from _helpBaseLocation, a "#" and the topic number, so topic 42 gives
		/// the base followed by "#42". It then loads that address and shows the window. Any
		/// exception goes to GH.Oops with OOPS.Help_Problem instead of propagating.
		/// </summary>
		public override void ShowHelpWindowTopic(int topic)
		{
			try
			{
				string s = _helpBaseLocation + "#" + topic.ToString();
				_helpWindow.SetURL(s);
				_helpWindow.Show();
			}
			catch (Exception ex)
			{
                GH.Oops("Halogen", "HalogenHelpManager", "ShowHelpWindowTopic", String.Empty, ex, OOPS.Help_Problem);
			}
		}

        #region Constructor & Initializer
        /// <summary>
        /// Each token string must exactly match the one senders use, or the message never reaches
        /// these handlers.
        /// </summary>
        public HalogenHelpManager()
        {
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Help Show Window Topic", handleHelpShowWindowTopicMessage);
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Help Send Mail", handleHelpSendMailMessage);
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Help Check For Web Updates", handleHelpCheckForWebUpdatesMessage);
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Help Open Elsalix Website", handleHelpOpenElsalixWebsiteMessage);
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Help Getting Started Video", handleHelpGettingStartedVideoMessage);
        }
        #endregion Constructor & Initializer
        #region Private Functions
        #region EventHandlers
        /// <summary>
        /// Clearing the reference makes the next topic request build a new window, because a closed
        /// WPF window cannot be shown again.
        /// </summary>
        private void _helpWindow_Closed(object sender, EventArgs e)
        {
            _helpWindow = null;
        }
        #endregion EventHandlers
        #region Message Handlers

        #region handleHelpShowWindowTopicMessage
        
        /// <summary>
        /// The window must exist before ShowHelpWindowTopic uses it, so it is created here first
        /// when absent.
        /// </summary>
        private void handleHelpShowWindowTopicMessage(MessagingPayload payload)
        {
            HelpMessagePayload hmp = payload.Parameter as HelpMessagePayload;
            if (hmp != null)
            {
                if (_helpWindow == null)
                {
                    // The sender's DataContext is taken as an OperationViewModelBase. Its
                    // PropertyWindowTitle is set to the help title before it becomes the window's
                    // DataContext.
                    OperationViewModelBase dataContext = (payload.DataContext as OperationViewModelBase);
                    dataContext.PropertyWindowTitle = SH.Get("String.HelpWindow.Title");
                    _helpWindow = new HelpWindow() { DataContext = dataContext };
                    // This handler keeps _helpWindow from pointing at a closed window.
                    _helpWindow.Closed += new EventHandler(_helpWindow_Closed);
                }
                ShowHelpWindowTopic(hmp.HelpTopicID);
            }
            else
            {
                // A Parameter that is missing or of another type is only reported, and no window
                // opens.
                GH.Oops("Halogen", "HalogenHelpManager", "handleHelpShowWindowTopicMessage", "HelpMessagePayload == null", null, OOPS.Help_Problem);
            }
        }

        #endregion handleHelpShowWindowTopicMessage
        #region handleHelpSendMailMessage
        
        private void handleHelpSendMailMessage(MessagingPayload payload)
        {
            HelpMessagePayload hmp = payload.Parameter as HelpMessagePayload;
            if (hmp != null)
            {
                // The application version is passed to SendMail as a string.
                SendMail(hmp.ApplicationVersion.ToString());
            }
            else
            {
				GH.Oops("Halogen", "HalogenHelpManager", "handleHelpSendMailMessage", "HelpMessagePayload == null", null, OOPS.Help_Problem);
            }
        }

        #endregion handleHelpSendMailMessage
        #region handleHelpCheckForWebUpdatesMessage
        
        private void handleHelpCheckForWebUpdatesMessage(MessagingPayload payload)
        {
            HelpMessagePayload hmp = payload.Parameter as HelpMessagePayload;
            if (hmp != null)
            {
                // The check gets true as its first argument, plus the running version.
                // Installation runs only when an update is reported, through the main view model's
                // InstallSoftwareFromWeb command with no parameter.
                Boolean is_update_available = CheckWebForUpdates(true, hmp.ApplicationVersion);
                if (is_update_available)
                {
                    VMLocator.MainStatic.InstallSoftwareFromWeb.Execute(null);
                }
            }
            else
            {
				GH.Oops("Halogen", "HalogenHelpManager", "handleHelpCheckForWebUpdatesMessage", "HelpMessagePayload == null", null, OOPS.Help_Problem);
            }
        }

        #endregion handleHelpCheckForWebUpdatesMessage
        #region handleHelpOpenElsalixWebsiteMessage
        
        /// <summary>
        /// This handler ignores the payload entirely.
        /// </summary>
        private void handleHelpOpenElsalixWebsiteMessage(MessagingPayload payload)
        {
            OpenElsalixWebsite();
        }

        #endregion handleHelpOpenElsalixWebsiteMessage
        #region handleHelpGettingStartedVideoMessage
        
        /// <summary>
        /// This handler also ignores the payload.
        /// </summary>
        private void handleHelpGettingStartedVideoMessage(MessagingPayload payload)
        {
            OpenGettingStartedVideo();
        }

        #endregion handleHelpGettingStartedVideoMessage

        #endregion Message Handlers
        #endregion Private Functions
    }
}
