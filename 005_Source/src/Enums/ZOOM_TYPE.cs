/*
 * Zoom step choice; FINE_STEP is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum ZOOM_TYPE
	{
		FINE_STEP = 0,
		COARSE_STEP,
	}
}
