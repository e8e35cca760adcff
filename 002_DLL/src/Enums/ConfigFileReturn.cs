namespace Elsalix.VelveTia.Enums
{
	/// <summary>
	/// What checking or opening a configuration file found
	/// </summary>
	public enum ConfigFileReturn
	{
		/// <summary>
		/// Only the first member has an explicit value; the others count up from zero in order, so
		/// inserting one renumbers every member after it.
		/// </summary>
		File_Valid = 0,
		File_Open_Error,
		File_Invalid,
		No_Routing_Data,
		File_Old,
		File_New,
		NoErrors,
		LoadAnyway,
		VersionTooLow,
		ConfigReturn_NotARoosterConfiguration,
		ConfigReturn_InvalidRoosterConfiguration,
		ConfigReturn_TheCodeVersionIsNewer,
		ConfigReturn_DelayMemoryExceeded,
		ConfigReturn_ClocksExceeded,
		ConfigReturn_ExpOutsExceeded
	}
}
