using System;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// StringHelper class
	/// </summary>
	public class SH
	{
		public static string AppendOnNewLine(string text, string line)
		{
			if (string.IsNullOrEmpty(text))
				return line;
			return text + Environment.NewLine + line;
		}
	}
}
