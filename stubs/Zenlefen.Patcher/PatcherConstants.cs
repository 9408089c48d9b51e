// Stand-in for the maker's Zenlefen.Patcher library (constants, diagnostic codes, the quit
// exception), which can't be had.
using System;
using System.Runtime.Serialization;

namespace Zenlefen.Patcher
{
	/// <summary>
	/// Program names and special product IDs.
	/// </summary>
	public static class PatcherConstants
	{
		public const string DIAG_EXE = "ZenleFenDiag.exe";
		public const string LAUNCHER_EXE = "ZenleFenLauncher.exe";
		public const string STEAM_LAUNCHER_EXE = "ZenleFenSteamLauncher.exe";
		public const string TRAY_EXE = "ZenleFenTray.exe";
		/// <summary>Product ID that stands for every product.</summary>
		public const int UNINSTALL_ALL = -100;
	}

	/// <summary>
	/// Diagnostic codes of the service.
	/// </summary>
	public enum PATCHER_DIAG_ERROR
	{
		NO_ERROR,
		HDFULL,
		SERVER_IN_PATH,
		INSTALLDIR_SUBDIR_DUPLICATES,
		BAD_INSTALL_REPAIR,
		FAST_REPAIR_NO_SERVER,
		SLOW_REPAIR_NO_SERVER,
		SSL_CONNECTION_ERROR,
		NEED_SYSTEM_REBOOT,
		STEAM_NEEDS_UPDATE
	}

	/// <summary>
	/// Thrown by the service when its windows must quit.
	/// </summary>
	[Serializable]
	public class QuitNowException : Exception
	{
		public QuitNowException() : base("Quit now")
		{
		}

		protected QuitNowException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
