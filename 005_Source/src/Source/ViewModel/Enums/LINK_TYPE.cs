#region Using Directives

using System;

#endregion

namespace Elsalix.Rooster.ViewModel.Enums
{
	public enum LINK_TYPE
	{
		Level = 0,
		Select,
		Boolean,
		Command
	}
}
