#region Using Directives

using System;

#endregion

namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum LINK_TYPE
	{
		/// <summary>
		/// Level is 0, so an unset LINK_TYPE reads as Level.
		/// </summary>
		Level = 0,
		Select,
		Boolean,
		Command,
		// Halogen (007)'s spellings of the values above
		LEVEL = Level,
		SELECT = Select,
		BOOLEAN = Boolean,
		COMMAND = Command,
	}
}
