namespace Elsalix.VelveTia.Enums
{
	/// <summary>
	/// Direction of an audio port or node (the catalogue's AudioDirectionID)
	/// </summary>
	public enum AudioDirection
	{
		/// <summary>
		/// INPUT and OUTPUT are the values 1 and 2; the mixed-case members are aliases for them and
		/// compare equal.
		/// </summary>
		INPUT = 1,
		OUTPUT = 2,
		Input = INPUT,
		Output = OUTPUT
	}
}
