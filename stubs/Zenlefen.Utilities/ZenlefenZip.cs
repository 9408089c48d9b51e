// Stand-in for the maker's Zenlefen.Utilities library (ZenlefenZip), which can't be had.
using System;
using System.IO;
using System.IO.Compression;

namespace Zenlefen.Utilities
{
	/// <summary>
	/// Zip helper.
	/// </summary>
	public static class ZenlefenZip
	{
		/// <summary>
		/// Creates a zip of the files, each entry named by its path under basePath (a file outside
		/// it by its name alone). An existing zip is replaced.
		/// </summary>
		public static void CreateZipFile(string zipPath, string[] files, string basePath)
		{
			string root = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			ZenlefenUtils.DeleteFileIgnoreRO(zipPath);
			using (ZipArchive zip = new ZipArchive(new FileStream(zipPath, FileMode.CreateNew), ZipArchiveMode.Create))
			{
				foreach (string file in files)
				{
					string full = Path.GetFullPath(file);
					string name = full.StartsWith(root) ? full.Substring(root.Length) : Path.GetFileName(full);
					using (Stream entry = zip.CreateEntry(name.Replace('\\', '/')).Open())
					using (FileStream source = new FileStream(full, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						source.CopyTo(entry);
					}
				}
			}
		}
	}
}
