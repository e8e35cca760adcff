namespace Elsalix.BridaNix.Prompts
{
    /// <summary>
    /// Severity of a prompt, which picks its icon
    /// </summary>
    public enum PROMPT_SEVERITY
    {
        /// <summary>
        /// Notify prompts always use Major and choice prompts Question.
        /// </summary>
        Minor = 0,
        Major,
        Critical,
        Question
    }
}
