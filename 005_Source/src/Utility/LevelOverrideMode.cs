/*
 * Override when greater or when less; WHEN_GREATER is 0.
 */
namespace Elsalix.Rooster.ViewModel.Utility
{
	public enum LevelOverrideMode
	{
		WHEN_GREATER = 0,
		WHEN_LESS
	}
}
