/*
 * One bit per room A to F, so rooms combine: ROOM_A | ROOM_C = 5.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
	[Flags]
	public enum ROOM_ID
	{
		NONE    = 0,
		ROOM_A	= 1 << 0,
		ROOM_B	= 1 << 1,
		ROOM_C	= 1 << 2,
		ROOM_D	= 1 << 3,
		ROOM_E	= 1 << 4,
		ROOM_F	= 1 << 5
	}
}
