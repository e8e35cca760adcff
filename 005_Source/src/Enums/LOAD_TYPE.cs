namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum LOAD_TYPE
	{
		None = 0,
		Apply,
		Load,
		Open,
		New,
		Connect,
		Disconnect,
		Save,
		// Halogen (007)'s spellings of the values above
		APPLY = Apply,
		/// <summary>
		/// NETWORK is another name for Load (2), not Connect (5).
		/// </summary>
		NETWORK = Load,
		OPEN = Open,
		CONNECTION = Connect,
		DISCONNECT = Disconnect,
	}
}
