using System.Windows;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// ResourceHelper class: a resource by key from the application's resources
	/// </summary>
	public class RH
	{
		public static object Get(string key)
		{
			// Returns null when the key is not found. Needs a running Application.
			return Application.Current.TryFindResource(key);
		}
	}
}
