using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel
{
	/// <summary>
	/// Oops options by the kind of object a problem concerns, combined by the callers of GH.Oops
	/// </summary>
	public static class ELSALIX_TYPES
	{
		/// <summary>
		/// Nested by object kind, so callers write ELSALIX_TYPES.FAMILY.ROOSTER when choosing
		/// GH.Oops options.
		/// </summary>
		public static class FAMILY
		{
			// a Rooster problem: logged and told to the OopsCalled handlers
			public const OOPS ROOSTER = GH.OOPS_SILENT;
		}

		public static class LINK
		{
			// a link participant problem: shown to the user as well
			public const OOPS PARTICIPANT = OOPS.Show;
		}
	}
}
