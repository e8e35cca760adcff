/*
 * Connection state, with an explicit zero Default before Connected and Disconnected.
 */
#region Using Directives


#endregion

namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum CONNECT_STATE
	{
		Default = 0,
		Connected,
		Disconnected
	}
}
