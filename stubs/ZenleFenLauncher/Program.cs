// Stand-in for the ZenleFen game launcher, which can't be had. It appends the time and the
// arguments it was started with to launcher.log in the service folder's log folder, and exits.
using System;
using System.IO;
using Zenlefen.Utilities;

namespace Zenlefen.Launcher
{
	/// <summary>
	/// Records how the launcher was started.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string folder = Path.Combine(ZenlefenConfigSettings.GetAppDataPath("HiPatchService"), "log");
			Directory.CreateDirectory(folder);
			File.AppendAllText(Path.Combine(folder, "launcher.log"), DateTime.Now.ToString("s") + " " + string.Join(" ", args) + Environment.NewLine);
		}
	}
}
