/*
 * Combinable bit flags for drawing a block; no member has value 0 or uses bits 1 and 2.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
	[Flags]
	public enum BLOCK_RENDERFLAGS
	{
		NORMAL				= 1 << 0,
        SHOW_PAGE_STATION	= 1 << 3,
        SHOW_PAGE_ZONE		= 1 << 4,
        SHOW_PAGE_ZONE_EMERG = 1 << 5,
		HIDE_BLOCKNAME		= 1 << 6
	}
}
