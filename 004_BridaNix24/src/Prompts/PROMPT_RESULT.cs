namespace Elsalix.BridaNix.Prompts
{
    /// <summary>
    /// The user's answer to a prompt: Yes is its first option, No its second
    /// </summary>
    public enum PROMPT_RESULT
    {
        /// <summary>
        /// Cancel is 0. The PR_ and other names share these values, so a switch can list only one
        /// name of each.
        /// </summary>
        Cancel = 0,
        Yes,
        No,
        PR_CANCEL = Cancel,
        PR_YES = Yes,
        PR_NO = No,
        PR_OPTION1 = Yes,
        PR_OPTION2 = No,
        YES_OR_USERYES = Yes
    }
}
