namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// Result of PH.IsValidFilePath
	/// </summary>
	public enum PATH_CHECK_RESULT
	{
		Ok,
		Empty,
		TooLong,
		BadExtension,
		InvalidChars,
		NotFound
	}
}
