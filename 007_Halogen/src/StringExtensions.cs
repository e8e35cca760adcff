namespace Elsalix.Rooster.View
{
    /// <summary>
    /// Builds texts such as the main window's title piece by piece
    /// </summary>
    public static class StringExtensions
    {
        #region Public Methods

        /// <summary>
        /// A null text counts as empty, so null.Append("x") gives "x"; a null addition adds
        /// nothing.
        /// </summary>
        public static string Append(this string text, string addition)
        {
            return (text ?? string.Empty) + addition;
        }

        // The addition after a space, or alone when the text is empty
        public static string AppendWithSpace(this string text, string addition)
        {
            if (string.IsNullOrEmpty(text))
            {
                return addition;
            }
            return text + " " + addition;
        }

        #endregion
    }
}
