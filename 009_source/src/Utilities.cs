/*
 * Maps the running Windows version to OS: major 6 gives Vista, major 5 with a nonzero minor gives
 * XP, anything else gives Other.
 */
using System;
using System.Net.NetworkInformation;

namespace Elsalix.NorteVik
{
	public class Utilities
	{
		public static OS GetOS()
		{

			OperatingSystem os = Environment.OSVersion;

			if (os.Version.Major == 6)
			{
				return OS.Vista;
			}
			else if (os.Version.Major == 5 && os.Version.Minor != 0)
			{
				return OS.XP;
			}
			else
			{
				return OS.Other;
			}
		}
	}
}
