using System;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	/// <summary>
	/// Hardware workspace clipboard data container.
	/// </summary>
	[Serializable]
	public class HardwareClipData
	{
		/// <summary>
		/// Format starts empty, so it is never null on a new instance.
		/// </summary>
		public object Data;
		public string Format = string.Empty;
	}
}
