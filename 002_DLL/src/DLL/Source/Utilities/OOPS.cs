using System;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// What GH.Oops does with a problem: flags, combined by the callers
	/// </summary>
	[Flags]
	public enum OOPS
	{
		Show = 0x01,
		Log = 0x02,
		Output = 0x04,
		Break = 0x08,
		Event = 0x10,
		NewConfig = 0x20,
		Close = 0x40,
		CloseNoSave = 0x80
	}
}
