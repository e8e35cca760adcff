using System;
using System.IO;
using System.Net;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Prompts;
using Elsalix.Rooster.View.Properties;

namespace Elsalix.Rooster.View
{
    /// <summary>
    /// The help menu's jobs: help topics, mail to support, the website, the getting-started video
    /// (opened through GH.StartProcess at the addresses in the settings) and the check for a newer version
    /// at the update address. The update check uses no WPF type unless it shows its result.
    /// </summary>
    public abstract class HelpManager
    {
        #region Members

        private const string COMPONENT = GH.OOPS_COMP_V;
        private const string CLASSNAME = "HelpManager";
        private const string TAG = "Help";
        /// <summary>
        /// 10000 ms, which is 10 s. It bounds the wait in GetResponse.
        /// </summary>
        private const int UPDATE_CHECK_TIMEOUT = 10000; // ms

        /// <summary>
        /// Null means the UpdateCheckAddress setting is used. Setting this back to null returns to
        /// that setting.
        /// </summary>
        private static string _updateCheckAddress = null;

        // Where the help lives; a topic is its anchor
        protected string _helpBaseLocation;

        #endregion

        #region Construction

        public HelpManager()
        {
            // The address is read once for each instance. Later changes to the setting do not
            // reach an existing manager.
            _helpBaseLocation = Settings.Default.HelpAddress;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Where the update check reads the newest version (its first line, e.g. 1.2.0.0): the setting
        /// UpdateCheckAddress unless set here
        /// </summary>
        public static string UpdateCheckAddress
        {
            get { return _updateCheckAddress ?? Settings.Default.UpdateCheckAddress; }
            set { _updateCheckAddress = value; }
        }

        #endregion

        #region Update Check

        /// <summary>
        /// Checks the update address for a version newer than the one given
        /// </summary>
        /// <param name="showResult">Tell the user what the check found and ask whether to download a newer version</param>
        /// <param name="currentVersion">The running application's version</param>
        /// <returns>true when a newer version is there (and, when showing the result, the user wants it)</returns>
        public static bool CheckWebForUpdates(bool showResult, ElsalixVersion currentVersion)
        {
            ElsalixVersion latestVersion = GetLatestVersion();
            // An unreadable address (null) or a null current version never counts as an update.
            bool isUpdateAvailable = latestVersion != null && currentVersion != null && latestVersion > currentVersion;

            // Without showResult no prompt is shown. This is how the main window's background
            // worker calls it off the UI thread.
            if (!showResult)
            {
                return isUpdateAvailable;
            }
            // Showing the result needs the UI thread, since it opens prompts.
            return showUpdateCheckResult(isUpdateAvailable, latestVersion, currentVersion);
        }

        /// <summary>
        /// The newest version the update address names; null when it cannot be read
        /// </summary>
        public static ElsalixVersion GetLatestVersion()
        {
            string address = UpdateCheckAddress;
            try
            {
                // A null or malformed address throws here. The catch below turns that into null.
                WebRequest request = WebRequest.Create(address);
                request.Timeout = UPDATE_CHECK_TIMEOUT;

                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // An empty response makes ReadLine return null and Trim throw. That and any
                    // failure to parse the version end in the catch.
                    string line = reader.ReadLine();
                    return new ElsalixVersion(line.Trim());
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged here. The "check failed" prompt comes from
                // showUpdateCheckResult, and only when the result is shown.
                Logger.log(ElsalixException.Severity.Minor, COMPONENT, CLASSNAME, "GetLatestVersion", TAG, address + ": " + ex.Message);
                return null;
            }
        }

        #endregion

        #region Help Menu

        /// <summary>
        /// A topic is the help anchor under _helpBaseLocation.
        /// </summary>
        public abstract void ShowHelpWindowTopic(int topic);

        public void SendMail(string applicationVersion)
        {
            // The subject is escaped so that spaces, & or ? in it cannot break the mailto query.
            // For example, a space becomes %20.
            string subject = SH.Format(SH.Get("String.Help.SendMail_Subject"), applicationVersion);
            GH.StartProcess("mailto:" + Settings.Default.SupportMailAddress + "?subject=" + Uri.EscapeDataString(subject));
        }

        public void OpenElsalixWebsite()
        {
            GH.StartProcess(Settings.Default.WebsiteAddress);
        }

        public void OpenGettingStartedVideo()
        {
            GH.StartProcess(Settings.Default.GettingStartedVideoAddress);
        }

        #endregion

        #region Private Methods

        // Tells the user what the check found; true when a newer version is there and the user wants it
        private static bool showUpdateCheckResult(bool isUpdateAvailable, ElsalixVersion latestVersion, ElsalixVersion currentVersion)
        {
            if (isUpdateAvailable)
            {
                ChoicePromptDescriptor descriptor = new ChoicePromptDescriptor()
                {
                    Prompt = SH.Format(SH.Get("String.WebCheck_UpdateAvailable_Prompt"), latestVersion),
                    PromptDetail = SH.Format(SH.Get("String.WebCheck_UpdateAvailable_PromptDetail"), currentVersion),
                    YesDetail = SH.Get("String.WebCheck_UpdateAvailable_YesDetail"),
                    NoDetail = SH.Get("String.WebCheck_UpdateAvailable_NoDetail")
                };
                // Only Yes counts as wanting the download. Any other answer returns false.
                return PromptManager.ShowPrompt(descriptor) == PROMPT_RESULT.Yes;
            }

            // No update but a version was read means the app is up to date. A null version means
            // the check failed, and that prompt names the address.
            if (latestVersion != null)
            {
                PromptManager.ShowPrompt(new NotifyPromptDescriptor(
                    SH.Get("String.WebCheck_UpToDate_Prompt"),
                    SH.Format(SH.Get("String.WebCheck_UpToDate_PromptDetail"), currentVersion)));
            }
            else
            {
                PromptManager.ShowPrompt(new NotifyPromptDescriptor(
                    SH.Get("String.WebCheck_Failed_Prompt"),
                    SH.Format(SH.Get("String.WebCheck_Failed_PromptDetail"), UpdateCheckAddress)));
            }
            return false;
        }

        #endregion
    }
}
