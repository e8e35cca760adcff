namespace Elsalix.VelveTia.Enums
{
	/// <summary>
	/// The state of the configuration file the model holds
	/// </summary>
	public enum ConfigFileStatus
	{
		/// <summary>
		/// None is zero, the default of a field that was never set.
		/// </summary>
		None = 0,
		Idle,
		Loading,
		Loaded,
		AppOpen,
		AppClosed
	}
}
