/*
 * Hardware or processing workspace; values start at 1, so 0 names no member.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ACTIVE_WORKSPACE
	{
		Hardware = 1,
		Processing
	}
}
