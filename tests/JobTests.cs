using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zenlefen.Launcher.Controls;

namespace Zenlefen.DiagUI.Tests
{
	/// <summary>
	/// One test a job of JOBS.md, through the tool as its users start it.
	/// </summary>
	public class JobTests
	{
		private static readonly string[] None = new string[0];

		[Fact]
		public void StartOpensTheWindowWithItsFontsAndOneCopyOnly()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				Assert.Equal("Options:", tool.Text("label4"));
				Assert.Equal("Open Sans", tool.Ui(delegate { return tool.C("label1").Font.FontFamily.Name; }));

				MainForm second = null;
				tool.Form.BeginInvoke((MethodInvoker)delegate { second = new MainForm(new string[] { "noservice" }); });
				Assert.Equal("Another copy of this diagnostic utility is running", tool.Answer(DialogResult.OK));
				// The second copy's process would end here, and its handle on the mutex with it.
				tool.WaitFor("the second copy", 5, delegate { return second != null; });
				((Mutex)Tool.Field(second, "SingleLauncherMutex")).Dispose();
			}
		}

		[Fact]
		public void DiagnoseShowsTheGoodStateVersionAndTestClient()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[] { "TestClient=True", "Development=True" }))
			{
				tool.WaitForGood(1);
				Assert.StartsWith("The ZenleFen Studios Authenticate and Update Service is working normally\r\n\r\nUpdate server http://127.0.0.1:18000 last contacted at ", tool.Text("tbStatus"));
				Assert.Equal("There are no recommendations at this time.", tool.Text("tbRec"));
				Assert.Equal("Launcher v1.0.0 (DEV)", tool.Text("labVer"));
				Assert.True(tool.Ui(delegate { return tool.C("labTestClient").Visible && tool.C("progressPlacebo").Visible == false; }));
			}
		}

		[Fact]
		public void GamesListShowsEachSubscribedGameAndSelectingOneFillsItsFolder()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB, Tool.SteamGame, Tool.NotInstalled }, new string[] { "InstallDirectory=/tmp/games" }))
			{
				tool.WaitForGood(3);
				Assert.Equal(new object[] {
					"Game A 1.0.5 is ready",
					"Game B 2.3.1 is downloading <PAUSED>, 40.0% complete - 1.50 GB remaining",
					"Game C(Steam) 4.0.2 is play grace,  game servers are MAINTENANCE" },
					tool.Ui(delegate { return new ArrayList(((ListBox)tool.C("lbGames")).Items).ToArray(); }));
				tool.Select(1);
				tool.WaitFor("game folder", 5, delegate { return tool.C("tbGameDir").Text == "/tmp/games/Game B" && tool.C("btnValidate").Enabled && tool.C("btnUninstall").Enabled; });
			}
		}

		[Fact]
		public void ResolveAsksThenReportsTheRestartFailureOfMono()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnErrorResolve");
				Assert.Equal("Do you want to restart the  ZenleFen Studios Authenticate and Update Service?", tool.Answer(DialogResult.Yes));
				Assert.Equal("The service failed to restart", tool.Answer(DialogResult.OK));
			}
		}

		[Fact]
		public void CheckForUpdatesAsksTheUpdateServerAgain()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				int asks = Tool.UpdateServerAsks;
				tool.Click("btnCheckForUpdates");
				tool.WaitFor("a new ask", 10, delegate { return Tool.UpdateServerAsks > asks; });
			}
		}

		[Fact]
		public void SupportCaseZipOnlyHoldsTheDumpsAndTheServiceLog()
		{
			string zip = Path.Combine(Tool.Desktop, "ZenleFenSupport.zip");
			File.Delete(zip);
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnSupport");
				Form dialog = tool.Dialog(typeof(SupportForm));
				tool.Set(dialog, "cbZipOnly", true);
				tool.Click(dialog, "btnCreate");
				Assert.Equal("The file ZenleFenSupport.zip has been created on your desktop.", tool.Answer(DialogResult.OK));
			}
			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				string names = string.Join(",", new List<ZipArchiveEntry>(archive.Entries).ConvertAll(delegate(ZipArchiveEntry e) { return e.FullName; }).ToArray());
				foreach (string name in new string[] { "log/Support_OS.txt", "log/Support_RegDump.txt", "log/Support_DirDump.txt", "log/Support_WinError.txt", "log/service.log", "settings.txt" })
				{
					Assert.Contains(name, names);
				}
			}
		}
	}
}
