/*
 * Bit flags naming groups of device properties; each is a power of two, so they combine: Name |
 * LEDSettings = 9.
 */
#region Using Directives

using System;

#endregion

namespace Elsalix.Rooster.ViewModel.Enums
{
	[Flags]
	public enum DEVICE_PROPERTYSET
	{
		Name = 1,
		NameAndLocate = 2,
		StatusAndHealth = 4,
		LEDSettings = 8,
        IOChannels = 16,
        BacklightSettings = 32,
        ControlMode = 64
    }
}
