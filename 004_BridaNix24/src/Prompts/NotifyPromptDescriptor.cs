namespace Elsalix.BridaNix.Prompts
{
    /// <summary>
    /// A prompt that tells the user something (PromptManager shows it in a NotifyWindow)
    /// </summary>
    public class NotifyPromptDescriptor
    {
        #region Constructors

        public NotifyPromptDescriptor()
        {
        }

        /// <summary>
        /// Either text may be null.
        /// </summary>
        public NotifyPromptDescriptor(string prompt, string promptDetail)
        {
            Prompt = prompt;
            PromptDetail = promptDetail;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Shown in bold above the detail.
        /// </summary>
        public string Prompt { get; set; }

        /// <summary>
        /// Left out of the prompt when null or empty.
        /// </summary>
        public string PromptDetail { get; set; }

        // Shown under the texts, e.g. a link or a "don't show again" check box
        public object SpecialContent { get; set; }

        #endregion
    }
}
