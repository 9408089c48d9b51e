/*
 * Drives the diagnostic tool's user-facing jobs end to end: each test builds a Tool from a list of
 * game rows and key=value settings, waits for the good state, then clicks, answers message boxes
 * and polls until the window, the service's settings, its log or the files on disk show the
 * result. Answer returns the text of the open message box and closes it with the given result, so
 * the tests assert the shown text against it. Several tests also check results after the using
 * block has disposed the tool, such as a zip, a shortcut or a launcher start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zenlefen.Launcher.Controls;

namespace Zenlefen.DiagUI.Tests
{
	/// <summary>
	/// One test a job of the tool, through the tool as its users start it.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Empty settings list, passed when a test needs none.
		/// </summary>
		private static readonly string[] None = new string[0];

		[Fact]
		public void StartOpensTheWindowWithItsFontsAndOneCopyOnly()
		{
			// Game A alone is enough to reach the good state with one game listed.
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				Assert.Equal("Options:", tool.Text("label4"));
				Assert.Equal("Open Sans", tool.Ui(delegate { return tool.C("label1").Font.FontFamily.Name; }));

				MainForm second = null;
				// BeginInvoke builds the second form on the UI thread without blocking this
				// thread, so the test can still answer the box it raises.
				tool.Form.BeginInvoke((MethodInvoker)delegate { second = new MainForm(new string[] { "noservice" }); });
				// The second copy reports the running first copy instead of opening.
				Assert.Equal("Another copy of this diagnostic utility is running", tool.Answer(DialogResult.OK));
				// The second copy's process would end here, and its handle on the mutex with it.
				tool.WaitFor("the second copy", 5, delegate { return second != null; });
				((Mutex)Tool.Field(second, "SingleLauncherMutex")).Dispose();
			}
		}

		[Fact]
		public void DiagnoseShowsTheGoodStateVersionAndTestClient()
		{
			// TestClient and Development change what the version label and the test-client label
			// show.
			using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[] { "TestClient=True", "Development=True" }))
			{
				tool.WaitForGood(1);
				Assert.StartsWith("The ZenleFen Studios Authenticate and Update Service is working normally\r\n\r\nUpdate server http://127.0.0.1:18000 last contacted at ", tool.Text("tbStatus"));
				Assert.Equal("There are no recommendations at this time.", tool.Text("tbRec"));
				Assert.Equal("Launcher v1.0.0 (DEV)", tool.Text("labVer"));
				// The placebo progress bar is hidden once the service has answered, while the
				// test-client label is shown.
				Assert.True(tool.Ui(delegate { return tool.C("labTestClient").Visible && tool.C("progressPlacebo").Visible == false; }));
			}
		}

		[Fact]
		public void GamesListShowsEachSubscribedGameAndSelectingOneFillsItsFolder()
		{
			// NotInstalled is passed but missing from the expected list, so only installed or
			// installing products appear; InstallDirectory is the base of each game's folder.
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB, Tool.SteamGame, Tool.NotInstalled }, new string[] { "InstallDirectory=/tmp/games" }))
			{
				tool.WaitForGood(3);
				Assert.Equal(new string[] {
					"Game A 1.0.5 is ready",
					"Game B 2.3.1 is downloading <PAUSED>, 40.0% complete - 1.50 GB remaining",
					"Game C(Steam) 4.0.2 is play grace,  game servers are MAINTENANCE" }, tool.Games());
				// Index 1 is Game B, whose folder is the install directory plus the game name:
				// /tmp/games/Game B.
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
				// Restarting the service fails in this environment, so the second box reports the
				// failure.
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
				// The count is taken before the click, so only an ask made after it can satisfy
				// the wait.
				int asks = Tool.UpdateServerAsks;
				tool.Click("btnCheckForUpdates");
				tool.WaitFor("a new ask", 10, delegate { return Tool.UpdateServerAsks > asks; });
			}
		}

		[Fact]
		public void SupportCaseZipOnlyHoldsTheDumpsAndTheServiceLog()
		{
			string zip = Path.Combine(Tool.Desktop, "ZenleFenSupport.zip");
			// Deleting an earlier zip first means the archive read below can only come from this
			// run.
			File.Delete(zip);
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnSupport");
				Form dialog = tool.Dialog(typeof(SupportForm));
				// cbZipOnly makes Create write the zip to the desktop instead of sending a case.
				tool.Set(dialog, "cbZipOnly", true);
				tool.Click(dialog, "btnCreate");
				Assert.Equal("The file ZenleFenSupport.zip has been created on your desktop.", tool.Answer(DialogResult.OK));
			}
			// The zip is read only after the tool is disposed.
			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				// Entry names are joined with commas, and Assert.Contains then matches each
				// expected name as a substring of that joined text.
				string names = string.Join(",", new List<ZipArchiveEntry>(archive.Entries).ConvertAll(delegate(ZipArchiveEntry e) { return e.FullName; }).ToArray());
				foreach (string name in new string[] { "log/Support_OS.txt", "log/Support_RegDump.txt", "log/Support_DirDump.txt", "log/Support_WinError.txt", "log/service.log", "settings.txt" })
				{
					Assert.Contains(name, names);
				}
			}
		}
		[Fact]
		public void SupportCaseIsSentToTheTicketServer()
		{
			// The folder is cleared first, so exactly one file in it means the ticket came from
			// this run.
			string folder = Path.Combine(Path.GetTempPath(), "zenlefen-tickets");
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
			// The server gets the URL prefix it answers on and the folder it writes tickets into.
			ProcessStartInfo start = new ProcessStartInfo(Path.Combine(Tool.Bin, "TicketServer.exe"), "http://127.0.0.1:18090/tickets/ \"" + folder + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process server = Process.Start(start);
			try
			{
				// Reading the server's first output line makes the test wait for it before the
				// tool starts.
				server.StandardOutput.ReadLine();
				using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
				{
					tool.WaitForGood(1);
					tool.Click("btnSupport");
					Form dialog = tool.Dialog(typeof(SupportForm));
					// Create with an empty e-mail and description only brings up the prompt; the
					// fields are then filled and Create is clicked again.
					tool.Click(dialog, "btnCreate");
					Assert.Equal("Please enter your e-mail address and a description of the problem.", tool.Answer(DialogResult.OK));
					tool.Set(dialog, "tbEmail", "player@example.com");
					tool.Set(dialog, "tbDescription", "The game stops at the loading screen.");
					tool.Click(dialog, "btnCreate");
					Tool.Eventually("a ticket", 30, delegate { return Directory.Exists(folder) && Directory.GetFiles(folder).Length == 1; });
				}
				// The ticket must carry the e-mail, the subscribed product 100, the description
				// and the attached zip's file name.
				string ticket = File.ReadAllText(Directory.GetFiles(folder)[0]);
				foreach (string part in new string[] { "player@example.com", "Products: 100,", "The game stops at the loading screen.", "filename=ZenleFenSupport.zip" })
				{
					Assert.Contains(part, ticket);
				}
			}
			finally
			{
				// Kill runs in finally, so the server process ends even when an assertion fails.
				server.Kill();
			}
		}

		[Fact]
		public void ValidateStartsTheServiceValidation()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnValidate");
				Assert.Equal("Do you want to validate the installation of Game A?  This may take several minutes.", tool.Answer(DialogResult.Yes));
				// The first list row changes to the validating text once the service has started
				// validation.
				tool.WaitFor("validation", 10, delegate { return tool.Games()[0] == "Validating Game A 1.0.5"; });
			}
		}

		[Fact]
		public void UninstallRemovesTheSelectedGame()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB }, None))
			{
				tool.WaitForGood(2);
				tool.Click("btnUninstall");
				// With two games listed, uninstalling Game A asks only about that game rather than
				// a complete uninstall.
				Assert.Equal("Do you want to uninstall Game A?", tool.Answer(DialogResult.Yes));
				Assert.Equal("Game A has been uninstalled", tool.Answer(DialogResult.OK));
				tool.WaitFor("the list without Game A", 10, delegate { return tool.Games().Length == 1; });
				// Only Game B's product 200 stays subscribed once Game A's product 100 is removed.
				Assert.Equal("200", Tool.Setting("SubscribedProducts"));
			}
		}

		[Fact]
		public void ReinstallUnsubscribesSubscribesAndMakesTheShortcut()
		{
			string shortcut = Path.Combine(Tool.Desktop, "Game A.desktop");
			// The shortcut is removed first, so its existence afterwards proves the reinstall made
			// it.
			File.Delete(shortcut);
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB }, None))
			{
				tool.WaitForGood(2);
				tool.Click("btnReinstall");
				Assert.Equal("Do you want to reinstall Game A?  This will start a full download.", tool.Answer(DialogResult.Yes));
				// The reinstalled Game A comes back as a fresh download at 0.0%.
				tool.WaitFor("the reinstall", 10, delegate { return tool.Games()[0].StartsWith("Game A 1.0.5 is downloading, 0.0% complete - "); });
				Assert.True(File.Exists(shortcut));
				// The service log must show product 100 unsubscribed and then subscribed again.
				Assert.Contains("Subscribe 100 = False", Tool.ServiceLog());
				Assert.Contains("Subscribe 100 = True", Tool.ServiceLog());
			}
		}

		[Fact]
		public void PrerequisitesAreQueuedAndTheLauncherTakesOver()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnPreReqs");
				Assert.Equal("Do you want to re-run the prerequisite programs for Game A?  This will take you back to the launcher to complete this request.", tool.Answer(DialogResult.Yes));
				// The tool closes itself so that the launcher, started with Game A's product and
				// game numbers, can run the prerequisites.
				Assert.True(tool.Closed(20));
				Tool.WaitForLauncher("product=100 game=1");
				Assert.Contains("Prereqs 100", Tool.ServiceLog());
			}
		}

		[Fact]
		public void ShortcutIsMadeOnTheDesktopAndInThePrograms()
		{
			string desktop = Path.Combine(Tool.Desktop, "Game A.desktop");
			// The programs shortcut goes in a ZenleFen Studios folder next to the desktop one.
			string programs = Path.Combine(Path.Combine(Tool.Desktop, "ZenleFen Studios"), "Game A.desktop");
			File.Delete(desktop);
			File.Delete(programs);
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Click("btnShortcut");
				Assert.Equal("Shortcut created for Game A", tool.Answer(DialogResult.OK));
			}
			// Both files are checked after the tool is disposed; the desktop shortcut starts the
			// launcher with product 100 and game 1.
			Assert.Contains("ZenleFenLauncher.exe\" product=100 game=1", File.ReadAllText(desktop));
			Assert.True(File.Exists(programs));
		}

		[Fact]
		public void LaunchStartsTheLauncherAndCloses()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[] { "Development=True" }))
			{
				tool.WaitForGood(1);
				tool.Click("btnLaunch");
				Assert.True(tool.Closed(20));
				Tool.WaitForLauncher("product=100 game=1");
			}
		}

		[Fact]
		public void OptionsAreSavedByTheService()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				tool.Set(tool.Form, "cbBackground", false);
				// Each change is polled until the service has stored it, before the next control
				// is touched.
				Tool.Eventually("background off", 10, delegate { return Tool.Setting("BackgroundAllowed") == "False"; });
				tool.Set(tool.Form, "cbThrottle", true);
				Tool.Eventually("throttle on", 10, delegate { return Tool.Setting("ThrottleBandwidth") == "True"; });
				// The new folder is typed into tbDefaultDir and takes effect only when
				// btnChangeGamesDir is clicked.
				tool.TypeAndClick("tbDefaultDir", "/tmp/zenlefen-games", "btnChangeGamesDir");
				Tool.Eventually("the games folder", 10, delegate { return Tool.Setting("InstallDirectory") == "/tmp/zenlefen-games"; });
			}
		}

		[Fact]
		public void QuickInstallPanelOpensWithF10F11AndInstallsTheProduct()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.NotInstalled }, None))
			{
				tool.WaitForGood(1);
				// The quick-install panel is hidden until the key sequence is pressed.
				Assert.False(tool.Ui(delegate { return tool.C("panelQuickInstall").Visible; }));
				tool.Ui(delegate
				{
					// Both keys are raised in one UI-thread call, F10 before F11, through the text
					// box's protected handler.
					Tool.Raise(tool.C("tbDefaultDir"), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.F10));
					Tool.Raise(tool.C("tbDefaultDir"), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.F11));
					return true;
				});
				tool.WaitFor("the quick install panel", 5, delegate { return tool.C("panelQuickInstall").Visible; });
				// Product 400 is the NotInstalled row, Game D.
				tool.Set(tool.Form, "tbQuickInstall", "400");
				tool.Click("btnQuickInstall");
				tool.WaitFor("the new game", 10, delegate { return tool.Games().Length == 2; });
				// Game D is appended after Game A as a new download: 0.0% complete with 800 MB
				// remaining.
				Assert.Equal("Game D 1.2.0 is downloading, 0.0% complete - 800 MB remaining", tool.Games()[1]);
			}
		}

		[Fact]
		public void FixModeSelectsTheGameAndStartsTheLauncherOnClose()
		{
			// fix=200 names Game B's product, which must end up selected at index 1.
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB }, None, "fix=200"))
			{
				tool.WaitForGood(2);
				tool.WaitFor("Game B selected", 10, delegate { return ((ListBox)tool.C("lbGames")).SelectedIndex == 1; });
			}
			// The launcher is started only once the tool is disposed, with Game B's product 200
			// and game 2.
			Tool.WaitForLauncher("product=200 game=2");
		}

		[Fact]
		public void UninstallModeUninstallsTheGameAndCloses()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB }, None, "uninstall=100"))
			{
				// In uninstall mode the question comes straight away, with no wait for the good
				// state.
				Assert.Equal("Do you want to uninstall Game A?", tool.Answer(DialogResult.Yes));
				Assert.Equal("Game A has been uninstalled", tool.Answer(DialogResult.OK));
				Assert.True(tool.Closed(20));
				Assert.Equal("200", Tool.Setting("SubscribedProducts"));
			}
		}

		[Fact]
		public void UninstallAllUnsubscribesEverythingAndRunsTheCompleteUninstall()
		{
			// The complete-uninstall entry points at the launcher with the argument all; finally
			// clears it with null so later tests do not inherit it.
			Tool.CompleteUninstallEntry("\"" + Path.Combine(Tool.Bin, "ZenleFenLauncher.exe") + "\" all");
			try
			{
				using (Tool tool = new Tool(new string[] { Tool.GameA, Tool.GameB }, None, "uninstall=all"))
				{
					Assert.Equal("Do you want to completely uninstall all ZenleFen Games and software from your system?", tool.Answer(DialogResult.Yes));
					Assert.True(tool.Closed(20));
					Tool.WaitForLauncher("all");
					// After uninstall=all no product stays subscribed, so the setting is an empty
					// string.
					Assert.Equal("", Tool.Setting("SubscribedProducts"));
				}
			}
			finally
			{
				Tool.CompleteUninstallEntry(null);
			}
		}

		[Fact]
		public void SteamModePassesSteamToTheLauncher()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[] { "Development=True" }, "steam"))
			{
				tool.WaitForGood(1);
				tool.Click("btnLaunch");
				// In steam mode the launcher gets steam after the product and game numbers.
				Tool.WaitForLauncher("product=100 game=1 steam");
			}
		}

		[Fact]
		public void InterfaceIsTranslatedByTheLanguageOfTheLastInstall()
		{
			// Each table line maps an English text to its translation, separated by a tab.
			string table = Path.Combine(Path.Combine(Tool.Bin, "Languages"), "Pseudo.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(table));
			File.WriteAllLines(table, new string[] { "Create Support Case\t[Create Support Case]", "Installed Games\t[Installed Games]", "Validate\t[Validate]", "Repair\t[Repair]" });
			try
			{
				// Product 200's language comes before product 100's.
				using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[] { "Language200=Pseudo", "Language100=Other" }))
				{
					tool.WaitForGood(1);
					Assert.Equal("[Create Support Case]", tool.Ui(delegate { return ((ImageButton)tool.C("btnSupport")).Caption; }));
					// The Validate button's caption joins two translated entries with a slash.
					Assert.Equal("[Validate]/[Repair]", tool.Ui(delegate { return ((ImageButton)tool.C("btnValidate")).Caption; }));
					// label2 shows the translated text in upper case.
					Assert.Equal("[INSTALLED GAMES]", tool.Text("label2"));
				}
			}
			finally
			{
				// The table is deleted in finally, so the pseudo language does not leak into other
				// tests.
				File.Delete(table);
			}
		}

		[Fact]
		public void QuitFromTheServiceClosesTheTool()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
			{
				tool.WaitForGood(1);
				// quit is written to the service's standard input, and the tool must then close.
				tool.Service.StandardInput.WriteLine("quit");
				Assert.True(tool.Closed(20));
			}
			// Quit while the service checks for updates right after the tool has connected.
			Tool.HoldAsksAfter = Tool.UpdateServerAsks + 1;
			try
			{
				using (Tool tool = new Tool(new string[] { Tool.GameA }, None))
				{
					// The tool is connected once the service logs its first update check.
					Tool.Eventually("the first check for updates", 20, delegate { return Tool.ServiceLog().Contains("Check for updates -2"); });
					tool.Service.StandardInput.WriteLine("quit");
					// The quit arrives while the update ask is still held; after a second the hold
					// is released and the tool must still close.
					Thread.Sleep(1000);
					Tool.HeldAsksReleased.Set();
					Assert.True(tool.Closed(20));
				}
			}
			finally
			{
				// Resetting the limit and setting the event stops later tests from being held.
				Tool.HoldAsksAfter = int.MaxValue;
				Tool.HeldAsksReleased.Set();
			}
		}
	}
}
