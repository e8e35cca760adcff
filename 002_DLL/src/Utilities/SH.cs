using System;
using System.Collections.Generic;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// StringHelper class
	/// </summary>
	public class SH
	{
		#region String Table

		// The program's strings by key; the application fills it when it starts
		private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

		public static Dictionary<string, string> Strings
		{
			get { return _strings; }
		}

		/// <summary>
		/// A missing key returns the key itself, so untranslated text shows its key.
		/// </summary>
		public static string Get(string key)
		{
			string text;
			if (_strings.TryGetValue(key, out text))
				return text;
			return key;
		}

		public static string Format(string format, params object[] args)
		{
			return string.Format(format, args);
		}

		#endregion

		/// <summary>
		/// No newline is added when text is null or empty, so ("", "a") gives "a".
		/// </summary>
		public static string AppendOnNewLine(string text, string line)
		{
			if (string.IsNullOrEmpty(text))
				return line;
			return text + Environment.NewLine + line;
		}

		// As AppendOnNewLine, the line a dashed list item
		public static string AppendOnNewLine_Dash(string text, string line)
		{
			return AppendOnNewLine(text, "- " + line);
		}
	}
}
