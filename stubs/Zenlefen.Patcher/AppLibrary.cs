// Stand-in for the maker's Zenlefen.Patcher library (AppLibrary), which can't be had. It reads the
// complete-uninstall entry of Programs and Features through the registry.
using System;
using Microsoft.Win32;

namespace Zenlefen.Patcher
{
	/// <summary>
	/// The complete-uninstall entry of the ZenleFen software.
	/// </summary>
	public static class AppLibrary
	{
		public const string COMPLETE_UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{3C87E0FF-BC0A-4F5E-951B-68DC3F8DF1FC}";

		/// <summary>The uninstall command of the complete-uninstall entry.</summary>
		/// <returns>The command, or null when there is none.</returns>
		/// <exception cref="System.Security.SecurityException">The entry can't be read.</exception>
		public static string GetCompleteUninstallEntry()
		{
			RestoreFinalUninstallEntryToInstallShield();
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(COMPLETE_UNINSTALL_KEY))
			{
				return key == null ? null : key.GetValue("UninstallString") as string;
			}
		}

		/// <summary>Puts the complete-uninstall entry back in view when it is hidden.</summary>
		public static void RestoreFinalUninstallEntryToInstallShield()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(COMPLETE_UNINSTALL_KEY, true))
			{
				if (key != null && key.GetValue("SystemComponent") != null)
				{
					key.DeleteValue("SystemComponent");
				}
			}
		}
	}
}
