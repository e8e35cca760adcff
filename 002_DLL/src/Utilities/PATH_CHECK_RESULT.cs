namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// Result of PH.IsValidFilePath
	/// </summary>
	public enum PATH_CHECK_RESULT
	{
		/// <summary>
		/// The order of these values follows the order of the checks in IsValidFilePath, which
		/// reports only the first failing check.
		/// </summary>
		Ok,
		Empty,
		TooLong,
		BadExtension,
		InvalidChars,
		NotFound,
		// the names the callers use
		OK = Ok,
		Success = Ok,
		Valid = Ok,
		PATH_EMPTY = Empty,
		PATH_TOO_LONG = TooLong,
		PATH_BAD_EXTENSION = BadExtension,
		PATH_INVALID_CHARACTERS = InvalidChars,
		PATH_NOT_FOUND = NotFound
	}
}
