// Stand-in for the maker's Zenlefen.Utilities library (ZenlefenUtils), which can't be had.
// Only the members that MainForm and the other stand-ins call, doing the work on this machine.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Principal;
using Microsoft.Win32;

namespace Zenlefen.Utilities
{
	/// <summary>
	/// File, process, shell and system helpers.
	/// </summary>
	public static class ZenlefenUtils
	{
		/// <summary>Writes the bytes to the file, replacing it.</summary>
		public static void WriteBytesToFile(string path, byte[] bytes)
		{
			File.WriteAllBytes(path, bytes);
		}

		/// <summary>Deletes a file even when it is read-only; a missing file is no error.</summary>
		public static void DeleteFileIgnoreRO(string path)
		{
			if (File.Exists(path))
			{
				File.SetAttributes(path, FileAttributes.Normal);
				File.Delete(path);
			}
		}

		/// <summary>The folder of the program's exe.</summary>
		public static string GetExecutingPath()
		{
			return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
		}

		/// <summary>Closes every other process with this exe name: its main window first, then a kill.</summary>
		/// <param name="exeName">File name such as X.exe</param>
		public static void CloseProcessesByName(string exeName)
		{
			int me = Process.GetCurrentProcess().Id;
			foreach (Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exeName)))
			{
				try
				{
					if (p.Id != me && (p.CloseMainWindow() == false || p.WaitForExit(2000) == false))
					{
						p.Kill();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>True if the current identity has the administrator role.</summary>
		public static bool IsAdmin
		{
			get { return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator); }
		}

		/// <summary>True on Windows NT 6 (Vista) or later.</summary>
		public static bool IsVistaOrHigher
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
		}

		/// <summary>True if any network interface is up.</summary>
		public static bool InternetIsUp
		{
			get { return NetworkInterface.GetIsNetworkAvailable(); }
		}

		/// <summary>
		/// Stand-in: on Windows this tells the shell to refresh the desktop icons. Off Windows there
		/// is no such shell, so there is nothing to do.
		/// </summary>
		public static void RefreshDesktop()
		{
		}

		/// <summary>The common desktop; the user's desktop where the system gives none.</summary>
		public static string GetPublicDesktopDir()
		{
			return FolderOrDesktop(Environment.SpecialFolder.CommonDesktopDirectory);
		}

		/// <summary>The folder under the common programs menu; under the user's desktop where the system gives no menu.</summary>
		public static string GetProgramsDir(string folder)
		{
			return Path.Combine(FolderOrDesktop(Environment.SpecialFolder.CommonPrograms), folder);
		}

		private static string FolderOrDesktop(Environment.SpecialFolder folder)
		{
			string path = Environment.GetFolderPath(folder);
			return string.IsNullOrEmpty(path) ? Environment.GetFolderPath(Environment.SpecialFolder.Desktop) : path;
		}

		/// <summary>Asks the address-echo URL of the PublicIPURL setting for this machine's public address.</summary>
		/// <param name="raw">The answer, or the error, as text.</param>
		/// <returns>The address, or IPAddress.None.</returns>
		public static IPAddress FindPublicIP(ref string raw)
		{
			IPAddress ip;
			try
			{
				using (WebClient wc = new WebClient())
				{
					raw = wc.DownloadString(ConfigurationManager.AppSettings["PublicIPURL"]).Trim();
				}
			}
			catch (Exception ex)
			{
				raw = ex.Message;
				return IPAddress.None;
			}
			return IPAddress.TryParse(raw, out ip) ? ip : IPAddress.None;
		}

		/// <summary>A line per key and per value of the key and all below it; nothing when it is missing.</summary>
		public static List<string> DumpRegistryKeyRecursive(RegistryKey root, string path)
		{
			List<string> lines = new List<string>();
			using (RegistryKey key = root.OpenSubKey(path))
			{
				if (key != null)
				{
					DumpKey(key, lines);
				}
			}
			return lines;
		}

		private static void DumpKey(RegistryKey key, List<string> lines)
		{
			lines.Add("[" + key.Name + "]");
			foreach (string name in key.GetValueNames())
			{
				lines.Add(name + " = " + key.GetValue(name));
			}
			foreach (string sub in key.GetSubKeyNames())
			{
				using (RegistryKey subKey = key.OpenSubKey(sub))
				{
					if (subKey != null)
					{
						DumpKey(subKey, lines);
					}
				}
			}
		}

		/// <summary>A line per file (path, size, time written), with subfolders when asked; nothing when missing.</summary>
		public static List<string> DumpDirectory(string path, bool recursive)
		{
			List<string> lines = new List<string>();
			if (Directory.Exists(path))
			{
				foreach (string file in Directory.GetFiles(path, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
				{
					FileInfo fi = new FileInfo(file);
					lines.Add(file + "\t" + fi.Length + "\t" + fi.LastWriteTime);
				}
			}
			return lines;
		}

		/// <summary>
		/// The error entries of an event log whose source is one of sources (a null element means
		/// any) and whose text holds one of the keywords.
		/// </summary>
		public static List<string> DumpWindowsErrorLog(string log, string[] sources, string[] keywords)
		{
			List<string> lines = new List<string>();
			using (EventLog eventLog = new EventLog(log))
			{
				foreach (EventLogEntry entry in eventLog.Entries)
				{
					if (entry.EntryType == EventLogEntryType.Error && Array.Exists(sources, delegate(string s) { return s == null || s == entry.Source; })
						&& Array.Exists(keywords, delegate(string k) { return entry.Message.ToLower().Contains(k.ToLower()); }))
					{
						lines.Add(entry.TimeGenerated + " " + entry.Source + ": " + entry.Message);
					}
				}
			}
			return lines;
		}
	}
}
