/*
 * Holds a four-part version, parses it from dotted text and orders two versions part by part,
 * Major first; equality, hashing and ToString all work from the same four numbers.
 */
using System;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// A version "Major.Minor.Revision.Build" of the application or of a configuration file
	/// </summary>
	public class ElsalixVersion
	{
		public int Major { get; set; }
		public int Minor { get; set; }
		public int Revision { get; set; }
		public int Build { get; set; }

		public ElsalixVersion(int major, int minor, int revision, int build)
		{
			Major = major;
			Minor = minor;
			Revision = revision;
			Build = build;
		}

		public ElsalixVersion(string version)
		{
			string[] parts = version.Split('.');
			Major = parts.Length > 0 ? Convert.ToInt32(parts[0]) : 0;
			Minor = parts.Length > 1 ? Convert.ToInt32(parts[1]) : 0;
			Revision = parts.Length > 2 ? Convert.ToInt32(parts[2]) : 0;
			Build = parts.Length > 3 ? Convert.ToInt32(parts[3]) : 0;
		}

		private static int compare(ElsalixVersion a, ElsalixVersion b)
		{
			if (a.Major != b.Major)
				return a.Major.CompareTo(b.Major);
			if (a.Minor != b.Minor)
				return a.Minor.CompareTo(b.Minor);
			if (a.Revision != b.Revision)
				return a.Revision.CompareTo(b.Revision);
			return a.Build.CompareTo(b.Build);
		}

		public static bool operator <(ElsalixVersion a, ElsalixVersion b)
		{
			return compare(a, b) < 0;
		}

		public static bool operator >(ElsalixVersion a, ElsalixVersion b)
		{
			return compare(a, b) > 0;
		}

		public static bool operator ==(ElsalixVersion a, ElsalixVersion b)
		{
			if (ReferenceEquals(a, b))
				return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return false;
			return compare(a, b) == 0;
		}

		public static bool operator !=(ElsalixVersion a, ElsalixVersion b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == (obj as ElsalixVersion);
		}

		public override int GetHashCode()
		{
			// Equal versions print the same text, so they also hash the same.
			return ToString().GetHashCode();
		}

		public override string ToString()
		{
			return Major + "." + Minor + "." + Revision + "." + Build;
		}
	}
}
