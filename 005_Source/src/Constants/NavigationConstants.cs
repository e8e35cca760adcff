/*
 * Zoom scale limits of 0.2 and 2 around a default of 1, coarse (0.2) and fine (0.02) step sizes,
 * and default workspace borders.
 */
namespace Elsalix.Rooster.ViewModel.Constants
{
	public static class NavigationConstants
	{
		public const double Default_ScaleFactor = 1;
		public const double Min_ScaleFactor = 0.2;
		public const double Max_ScaleFactor = 2;
		public const double ScaleFactorCoarseStepSize = 0.2;
		public const double ScaleFactorFineStepSize = 0.02;

		public const int Default_WorkspaceBorderX = 20;
		public const int Default_WorkspaceBorderY = 20;
	}
}
