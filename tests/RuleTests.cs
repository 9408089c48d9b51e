/*
 * Covers the rules and error paths behind the jobs: the tool's states when the service or the
 * update server cannot be reached, size and recommendation texts built from the game rows, and the
 * refusals for bad folders, running games, Steam games, prerequisites already queued and a support
 * case with no ticket server. Each test feeds a Tool tab-separated game rows and key=value
 * settings and checks the resulting texts, colours and message boxes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Zenlefen.DiagUI.Tests
{
	/// <summary>
	/// The rules, branches and error paths that the jobs rest on.
	/// </summary>
	public class RuleTests
	{
		private static readonly string[] None = new string[0];

		[Fact]
		public void ServiceNotReachableIsShownInRed()
		{
			// A null game list leaves the tool with no service, so it reaches the no-connect
			// state, shown in red.
			using (Tool tool = new Tool(null, None))
			{
				tool.WaitFor("the no-connect state", 20, delegate { return tool.C("tbStatus").Text == "This system cannot connect to the ZenleFen Studios Authenticate and Update Service"; });
				Assert.Equal(Color.Red, tool.Ui(delegate { return tool.C("tbStatus").ForeColor; }));
				Assert.StartsWith("You can try to reboot this computer", tool.Text("tbRec"));
			}
		}

		[Fact]
		public void UpdateServerNotAnsweringIsWaitedForThenShown()
		{
			// A free port has nothing listening, so the update server never answers.
			string url = "http://127.0.0.1:" + Tool.FreePort() + "/";
			using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[] { "UpdateServerURL=" + url }))
			{
				// The tool first shows the connecting text with the placebo progress bar visible.
				tool.WaitFor("the waiting state", 20, delegate { return tool.C("tbStatus").Text == "Connecting to update server " + url + " ....." && tool.C("progressPlacebo").Visible; });
				// The failure state comes only after a long wait, so this poll allows up to 75
				// seconds.
				tool.WaitFor("the no-update-server state", 75, delegate { return tool.C("tbStatus").Text == "The system is unable to connect to the update server " + url + " Technical details <NO_DISPATCH_SERVER>"; });
				Assert.False(tool.Ui(delegate { return tool.C("progressPlacebo").Visible; }));
			}
		}

		[Fact]
		public void DownloadsBelowAGigabyteShowMegabytes()
		{
			// Each row's size is halved at 50%: 500000000 bytes leaves 250 MB and 100000000 leaves
			// 50.0 MB, so the expected texts keep three significant figures.
			using (Tool tool = new Tool(new string[] {
				"600\t6\tGame F\t1.0\tfalse\tDOWNLOADING\tUP\t50\t500000000\tfalse\tNO_ERROR",
				"700\t7\tGame G\t1.0\tfalse\tDOWNLOADING\tUP\t50\t100000000\tfalse\tNO_ERROR" }, None))
			{
				tool.WaitForGood(2);
				Assert.Equal(new string[] {
					"Game F 1.0 is downloading, 50.0% complete - 250 MB remaining",
					"Game G 1.0 is downloading, 50.0% complete - 50.0 MB remaining" }, tool.Games());
			}
		}

		[Fact]
		public void DiagnosticCodesGiveTheirRecommendation()
		{
			// The last field of the row, BAD_INSTALL_REPAIR, selects the reinstall recommendation,
			// shown in red.
			using (Tool tool = new Tool(new string[] { "100\t1\tGame A\t1.0.5\tfalse\tREADY\tUP\t0\t3000000000\tfalse\tBAD_INSTALL_REPAIR" }, None))
			{
				tool.WaitForGood(1);
				Assert.Equal("You must reinstall Game A using the button at the bottom of this window.  Make sure Game A is highlighted in the Installed Games box.", tool.Text("tbRec"));
				Assert.Equal(Color.Red, tool.Ui(delegate { return tool.C("tbRec").ForeColor; }));
			}
			// A stored install directory with a repeated folder name is reported as not allowed.
			using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[] { "InstallDirectory=/tmp/aaa/bbb/aaa" }))
			{
				tool.WaitForGood(1);
				Assert.StartsWith("The path for your games directory is not allowed", tool.Text("tbRec"));
			}
		}

		[Fact]
		public void GamesFolderIsRefusedWithRepeatedNamesOrWhileDownloading()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB }, None))
			{
				tool.WaitForGood(2);
				// The repeated aaa is refused before anything else is checked.
				tool.TypeAndClick("tbDefaultDir", "/tmp/aaa/bbb/aaa", "btnChangeGamesDir");
				Assert.Equal("The directory /tmp/aaa/bbb/aaa cannot be used because it contains sub-directory names that are duplicates.", tool.Answer(DialogResult.OK));
				// A valid path is still refused because Game B is downloading.
				tool.TypeAndClick("tbDefaultDir", "/tmp/zenlefen-other", "btnChangeGamesDir");
				Assert.Equal("The install directory cannot be changed at this time because downloads are in progress.", tool.Answer(DialogResult.OK));
				// Neither attempt stored a games folder.
				Assert.Null(Tool.Setting("InstallDirectory"));
			}
		}

		[Fact]
		public void UninstallIsRefusedWhileTheGameRuns()
		{
			// Running is the second row, selected at index 1 as Game E.
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.Running }, None))
			{
				tool.WaitForGood(2);
				tool.Select(1);
				tool.Click("btnUninstall");
				Assert.Equal("Do you want to uninstall Game E?", tool.Answer(DialogResult.Yes));
				Assert.Equal("Cannot unsubscribe, the game may be already running", tool.Answer(DialogResult.OK));
			}
		}

		[Fact]
		public void LastGameUninstallBecomesACompleteUninstall()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnUninstall");
				// With only one game listed, uninstalling asks about a complete uninstall;
				// answering No leaves everything in place.
				Assert.Equal("Do you want to completely uninstall all ZenleFen Games and software from your system?", tool.Answer(DialogResult.No));
			}
		}

		[Fact]
		public void UninstallModeForAGameNotInstalledSaysSoAndCloses()
		{
			// Product 400 is Game D, which is listed but not installed.
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.NotInstalled }, None, "uninstall=400"))
			{
				Assert.Equal("The game Game D is not installed.", tool.Answer(DialogResult.OK));
				Assert.True(tool.Closed(20));
			}
		}

		[Fact]
		public void SteamGamesAreRefusedForValidateAndShortcut()
		{
			using (Tool tool = new Tool(new string[] { Tool.SteamGame }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnValidate");
				// For a Steam game, validation only points to Steam.
				Assert.Equal("Game C can be redownloaded from Steam.", tool.Answer(DialogResult.OK));
				tool.Click("btnShortcut");
				Assert.Equal("Cannot make a shortcut for a Steam game", tool.Answer(DialogResult.OK));
			}
		}

		[Fact]
		public void PrerequisitesAlreadyQueuedAreNotQueuedAgain()
		{
			// The row's PREREQS_PENDING state makes the tool refuse to queue the prerequisites
			// again.
			using (Tool tool = new Tool(new string[] { "100\t1\tGame A\t1.0.5\tfalse\tPREREQS_PENDING\tUP\t0\t3000000000\tfalse\tNO_ERROR" }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnPreReqs");
				// The confirmation is answered Yes; only the second box is checked.
				tool.Answer(DialogResult.Yes);
				Assert.Equal("Prereqs are already queued to run", tool.Answer(DialogResult.OK));
			}
		}

		[Fact]
		public void SupportCaseWithoutATicketServerKeepsTheZip()
		{
			// No ticket server is started here, so sending must fail.
			string zip = Path.Combine(Tool.Desktop, "ZenleFenSupport.zip");
			File.Delete(zip);
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnSupport");
				Form dialog = tool.Dialog(typeof(SupportForm));
				tool.Set(dialog, "tbEmail", "player@example.com");
				tool.Set(dialog, "tbDescription", "Crash");
				tool.Click(dialog, "btnCreate");
				// The failure text starts with the apology, and the zip stays on the desktop.
				Assert.StartsWith("Sorry we could not send the support case. The file ZenleFenSupport.zip has been created on your desktop.", tool.Answer(DialogResult.OK));
			}
			Assert.True(File.Exists(zip));
		}
	}
}
