/*
 * Offset mode for a system level: NORMAL (0) or one of three input-specific modes.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
	public enum SystemLevelOffsetMode
	{
		NORMAL = 0,
		HAL_MIC_INPUT,
		HAL_LINE_INPUT,
		RAD_MIC_INPUT
	}
}
