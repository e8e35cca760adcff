using System;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// What a later start of the application hands to the first instance: its command line
	/// </summary>
	public class InstanceCallbackEventArgs : EventArgs
	{
		#region Construction

		/// <summary>
		/// Stores the array itself, so later changes by the caller show through CommandLineArgs.
		/// </summary>
		public InstanceCallbackEventArgs(string[] commandLineArgs)
		{
			CommandLineArgs = commandLineArgs;
		}

		#endregion

		#region Properties

		public string[] CommandLineArgs { get; private set; }

		#endregion
	}
}
