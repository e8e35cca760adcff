using System;

namespace Elsalix.BridaNix.Prompts
{
    /// <summary>
    /// A prompt that asks the user to choose Yes, No or, when it has a CancelDetail, Cancel
    /// (PromptManager shows it in a ChoiceWindow and passes the PROMPT_RESULT to Callback)
    /// </summary>
    public class ChoicePromptDescriptor
    {
        #region Public Properties

        public string Prompt { get; set; }

        public string PromptDetail { get; set; }

        public string YesDetail { get; set; }

        public string NoDetail { get; set; }

        /// <summary>
        /// Null leaves out the Cancel button; an empty string still shows it.
        /// </summary>
        public string CancelDetail { get; set; }

        /// <summary>
        /// Gets the PROMPT_RESULT boxed, after the window has closed, even when the answer is
        /// Cancel.
        /// </summary>
        public Action<object> Callback { get; set; }

        #endregion
    }
}
