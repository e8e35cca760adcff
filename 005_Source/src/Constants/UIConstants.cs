/*
 * Upper limits for path and notes length and for two list sizes.
 */
namespace Elsalix.Rooster.ViewModel.Constants
{
	public static class UIConstants
	{
		public const int MAX_PATH_LENGTH = 250;
		public const int MAX_NOTES_LENGTH = 32000;

		public const int MAX_DRCONTROLS_LIST = 16;
		public const int MAX_PAGINGSOURCES = 32;
	}
}
