/*
 * Static helpers for file paths. IsValidFilePath runs its checks in a fixed order and returns the
 * first failure as a PATH_CHECK_RESULT, using the character and extension tests below. The other
 * helpers test whether an extension is registered in the registry and build numbered file names.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// ProjectHelper class
	/// </summary>
	public static class PH
	{
		/// <summary>
		/// Because the test is &gt;=, a name exactly maxLength characters long is TooLong. The file
		/// system is consulted only when checkExists is true and all earlier checks pass.
		/// </summary>
		public static PATH_CHECK_RESULT IsValidFilePath (this string fileName, int maxLength, string extension, bool checkExists)
		{
			PATH_CHECK_RESULT result = PATH_CHECK_RESULT.Ok;
			if (string.IsNullOrEmpty (fileName))
			{
				result = PATH_CHECK_RESULT.Empty;
			}
			else
			{
				if (fileName.Length >= maxLength)
				{
					result = PATH_CHECK_RESULT.TooLong;
				}
				else
				{
					if (!PH.IsValidExtension (fileName, extension))
					{
						result = PATH_CHECK_RESULT.BadExtension;
					}
					else
					{
						if (!PH.IsValidFilePathChars (fileName))
						{
							result = PATH_CHECK_RESULT.InvalidChars;
						}
						else
						{
							if (checkExists)
							{
								if (!File.Exists (fileName))
								{
									result = PATH_CHECK_RESULT.NotFound;
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// This method should NOT follow any links or check for existance
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool IsValidFilePathChars (string path)
		{
			bool result = true;
			try
			{
				// Called only for the exception it throws on a malformed path; the result is
				// discarded.
				Path.GetFullPath (path);
				foreach (char c in path)
				{
					if (c == ';' || c == ',')
					{
						result = false;
						break;
					}
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		public static bool IsValidExtension (string path, string extension)
		{
			bool result = false;
			try
			{
				string pathExt = Path.GetExtension (path);
				// extension is given without its dot and compared case-sensitively: "a.cfg" with
				// "cfg" passes, but "a.CFG" fails.
				if (string.Compare (pathExt, "." + extension) == 0)
				{
					result = true;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		public static bool IsExtensionRegisterd(string extension)
		{
			bool result = false;
			RegistryKey root = Registry.ClassesRoot;
			try
			{
				// An empty extension throws here and is caught, so the method returns false.
				if (extension[0] != '.')
					extension = '.' + extension;
				RegistryKey rkey = root.OpenSubKey(extension);
				if (rkey != null)
					result = true;
			}
			catch (Exception)
			{
			}
			return result;
		}

		public static string GetUniqueFileName(string location, string fileNameSeed, string extension)
		{
			string filename;
			int index = 1;
			int limit = 150; // just to prevent rolling back over the same filename over and over
			// Tries seed1, seed2 and so on with the given extension; if every candidate up to
			// seed149 exists, seed149 is returned anyway.
			do
			{
				filename = Path.Combine(location, fileNameSeed + index.ToString());
				filename = Path.ChangeExtension(filename, extension);
				index++;
			} while (File.Exists(filename) && (index < limit));
			return filename;
		}
	}
}
