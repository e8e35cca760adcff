namespace Elsalix.VelveTia.MVVM
{
    /// <summary>
    /// Result of checking a proposed object name
    /// </summary>
    public enum NameValidation
    {
        OK = 0,
        TooLong,
        TooShort,
        InvalidCharacters,
        NOT_UNIQUE,

        /// <summary>
        /// The upper-case members are aliases sharing the values above, so either spelling compares
        /// equal.
        /// </summary>
        TOO_LONG = TooLong,
        TOO_SHORT = TooShort,
        BAD_CHARS = InvalidCharacters
    }
}
