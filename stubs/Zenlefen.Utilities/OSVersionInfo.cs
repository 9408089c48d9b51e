// Stand-in for the maker's Zenlefen.Utilities library (OSVersionInfo), which can't be had.
using System;

namespace Zenlefen.Utilities
{
	/// <summary>
	/// Operating system description.
	/// </summary>
	public static class OSVersionInfo
	{
		/// <summary>The OS name and version, and 32- or 64-bit.</summary>
		public static string FullString
		{
			get { return Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " 64-bit" : " 32-bit"); }
		}
	}
}
