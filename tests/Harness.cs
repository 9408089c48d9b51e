// What the job tests share: a small update server, the service stand-in (a fresh one a test, with
// its own settings and catalogue), and the tool started as Program.Main starts it, with noservice,
// on one UI thread for the whole run. Message boxes are read and answered from that thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Zenlefen.Patcher;
using Zenlefen.Utilities;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenlefen.DiagUI.Tests
{
	/// <summary>
	/// One run of the tool against its own service stand-in.
	/// </summary>
	public sealed class Tool : IDisposable
	{
		// Catalogue lines: ProductID GameID Name Version Steam LocalStatus ServerStatus Progress Size Paused DiagError
		public const string GameA = "100\t1\tGame A\t1.0.5\tfalse\tREADY\tUP\t0\t3000000000\tfalse\tNO_ERROR";
		public const string GameB = "200\t2\tGame B\t2.3.1\tfalse\tDOWNLOADING\tUP\t40\t2500000000\ttrue\tNO_ERROR";
		public const string SteamGame = "300\t3\tGame C\t4.0.2\ttrue\tPLAY_GRACE\tMAINTENANCE\t0\t1200000000\tfalse\tNO_ERROR";
		public const string NotInstalled = "400\t4\tGame D\t1.2.0\tfalse\tNOT_INSTALLED\tUP\t0\t800000000\tfalse\tNO_ERROR";
		public const string Running = "500\t5\tGame E\t3.1\tfalse\tRUNNING\tUP\t0\t900000000\tfalse\tNO_ERROR";

		public const string UpdateServerURL = "http://127.0.0.1:18000/";
		public static readonly string ServiceFolder = ZenlefenConfigSettings.GetAppDataPath(PatcherGUIRemotingClient.SERVICE_NAME);
		public static readonly string Desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		public static readonly string Bin = ZenlefenUtils.GetExecutingPath();
		/// <summary>How often the update server was asked.</summary>
		public static int UpdateServerAsks = 0;
		/// <summary>Asks past this count wait for HeldAsksReleased.</summary>
		public static int HoldAsksAfter = int.MaxValue;
		public static ManualResetEvent HeldAsksReleased = new ManualResetEvent(false);

		private static BlockingCollection<string[]> Starts = new BlockingCollection<string[]>();
		private static AutoResetEvent RunEnded = new AutoResetEvent(false);
		private static volatile MainForm Current = null;

		public Process Service = null;
		public MainForm Form = null;
		private bool Ended = false;

		static Tool()
		{
			Directory.CreateDirectory(Desktop);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(UpdateServerURL);
			listener.Start();
			Background(delegate
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					if (Interlocked.Increment(ref UpdateServerAsks) > HoldAsksAfter)
					{
						HeldAsksReleased.WaitOne();
					}
					context.Response.Close();
				}
			}).Start();

			Thread ui = Background(RunForms);
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
		}

		private static Thread Background(ThreadStart start)
		{
			Thread thread = new Thread(start);
			thread.IsBackground = true;
			return thread;
		}

		/// <summary>The UI thread: each start runs Program.Main until its window closes.</summary>
		private static void RunForms()
		{
			Application.Idle += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is MainForm && f.Visible && Current == null)
					{
						Current = (MainForm)f;
					}
				}
			};
			foreach (string[] args in Starts.GetConsumingEnumerable())
			{
				Program.Main(args);
				// The program's process ends when its window closes. Here the harness ends what
				// that would: the work thread, the UI timer and the single-copy mutex.
				MainForm form = Current;
				((Thread)Field(form, "WorkThread")).Abort();
				((System.Windows.Forms.Timer)Field(form, "UITimer")).Dispose();
				Mutex mutex = (Mutex)Field(form, "SingleLauncherMutex");
				mutex.ReleaseMutex();
				mutex.Dispose();
				Current = null;
				RunEnded.Set();
			}
		}

		public static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>Starts a service stand-in with these products (none: no service) and settings, then the tool.</summary>
		public Tool(string[] products, string[] settings, params string[] args)
		{
			List<string> lines = new List<string>();
			lines.Add("UpdateServerURL=" + UpdateServerURL);
			// A free port of its own a run: a killed service's port stays taken for a while.
			lines.Add("RemotingPort=" + FreePort());
			lines.AddRange(settings);
			File.WriteAllLines(ZenlefenConfigSettings.GetConfigFilePath(PatcherGUIRemotingClient.SERVICE_NAME), lines.ToArray());
			Directory.CreateDirectory(Path.Combine(ServiceFolder, "log"));
			foreach (string file in Directory.GetFiles(Path.Combine(ServiceFolder, "log")))
			{
				File.Delete(file);
			}
			if (products != null)
			{
				string catalogue = Path.Combine(ServiceFolder, "test-products.txt");
				File.WriteAllLines(catalogue, products);
				ProcessStartInfo start = new ProcessStartInfo(Path.Combine(Bin, "ZenleFenService.exe"), "\"" + catalogue + "\"");
				start.UseShellExecute = false;
				start.RedirectStandardInput = true;
				start.RedirectStandardOutput = true;
				Service = Process.Start(start);
				Assert.StartsWith("Serving", Service.StandardOutput.ReadLine());
			}
			List<string> all = new List<string>(args);
			all.Add("noservice");
			Starts.Add(all.ToArray());
			DateTime stop = DateTime.Now.AddSeconds(20);
			while ((Form = Current) == null || Form.IsHandleCreated == false)
			{
				Assert.True(DateTime.Now < stop, "the window did not open");
				Thread.Sleep(50);
			}
		}

		/// <summary>Closes what is still open, the window last, and stops the service.</summary>
		public void Dispose()
		{
			if (Closed(0) == false)
			{
				// Dialogs still open are closed first, then the window closes through its own queue.
				DateTime stop = DateTime.Now.AddSeconds(5);
				while (Ui(delegate { return OpenForms().Count; }) > 0 && DateTime.Now < stop)
				{
					Thread.Sleep(100);
				}
				Form.BeginInvoke((MethodInvoker)delegate
				{
					foreach (Form f in OpenForms())
					{
						f.Close();
					}
				});
				Thread.Sleep(200);
				Form.EnqueueGraphicsCommand(MainForm.GRAPHICS_CODE.CLOSE, null);
				Closed(20);
			}
			if (Service != null && Service.HasExited == false)
			{
				Service.Kill();
				Service.WaitForExit();
			}
		}

		private static List<Form> OpenForms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form f in Application.OpenForms)
			{
				if ((f is MainForm) == false)
				{
					forms.Add(f);
				}
			}
			return forms;
		}

		/// <summary>True once the window has closed and its run has ended.</summary>
		public bool Closed(int seconds)
		{
			Ended = Ended || RunEnded.WaitOne(TimeSpan.FromSeconds(seconds));
			return Ended;
		}

		/// <summary>Runs on the UI thread.</summary>
		public T Ui<T>(Func<T> f)
		{
			return (T)Form.Invoke(f);
		}

		/// <summary>A control of the window by name.</summary>
		public Control C(string name)
		{
			return C(Form, name);
		}

		/// <summary>A control of a window by name.</summary>
		public static Control C(Control owner, string name)
		{
			return owner.Controls.Find(name, true)[0];
		}

		public string Text(string name)
		{
			return Ui(delegate { return C(name).Text; });
		}

		/// <summary>Waits until the condition holds on the UI thread.</summary>
		public void WaitFor(string what, int seconds, Func<bool> condition)
		{
			DateTime stop = DateTime.Now.AddSeconds(seconds);
			while (Ui(condition) == false)
			{
				Assert.True(DateTime.Now < stop, "timed out waiting for " + what + "; status: " + Text("tbStatus") + "; recommendation: " + Text("tbRec"));
				Thread.Sleep(100);
			}
		}

		/// <summary>Waits until the condition holds.</summary>
		public static void Eventually(string what, int seconds, Func<bool> condition)
		{
			DateTime stop = DateTime.Now.AddSeconds(seconds);
			while (condition() == false)
			{
				Assert.True(DateTime.Now < stop, "timed out waiting for " + what);
				Thread.Sleep(100);
			}
		}

		/// <summary>A port on this machine that nothing listens on.</summary>
		public static int FreePort()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			return port;
		}

		/// <summary>The rows of the games list.</summary>
		public string[] Games()
		{
			return Ui(delegate
			{
				ListBox list = (ListBox)C("lbGames");
				string[] rows = new string[list.Items.Count];
				list.Items.CopyTo(rows, 0);
				return rows;
			});
		}

		/// <summary>Waits for the good state and the games list.</summary>
		public void WaitForGood(int games)
		{
			WaitFor("the good state", 20, delegate { return C("tbStatus").Text.Contains("working normally") && ((ListBox)C("lbGames")).Items.Count == games; });
		}

		/// <summary>Clicks a button the user can reach: its Click runs on the UI thread.</summary>
		public void Click(string name)
		{
			Click(Form, name);
		}

		/// <summary>Clicks a button of a window.</summary>
		public void Click(Control owner, string name)
		{
			Control button = Ui(delegate { return C(owner, name); });
			Assert.True(Ui(delegate { return button.Enabled && button.Visible; }), name + " can't be clicked");
			Form.BeginInvoke((MethodInvoker)delegate { Raise(button, "OnClick", EventArgs.Empty); });
		}

		/// <summary>
		/// Types into a box of the window and clicks a button in one step of the UI thread, so that a
		/// redraw of the window can't put the box's old text back in between.
		/// </summary>
		public void TypeAndClick(string box, string text, string button)
		{
			Ui(delegate
			{
				C(box).Text = text;
				Raise(C(button), "OnClick", EventArgs.Empty);
				return true;
			});
		}

		/// <summary>Raises a control's event through its protected On... method.</summary>
		public static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		/// <summary>Sets a control's text or check on the UI thread, as the user would.</summary>
		public void Set(Control owner, string name, object value)
		{
			Ui(delegate
			{
				Control c = C(owner, name);
				if (value is bool)
				{
					((CheckBox)c).Checked = (bool)value;
				}
				else
				{
					c.Text = (string)value;
				}
				return true;
			});
		}

		/// <summary>Waits for the open dialog of this type.</summary>
		public Form Dialog(Type type)
		{
			Form dialog = null;
			WaitFor(type.Name, 20, delegate
			{
				foreach (Form f in OpenForms())
				{
					if (f.GetType() == type && f.Visible)
					{
						dialog = f;
					}
				}
				return dialog != null;
			});
			return dialog;
		}

		/// <summary>Selects a row of the games list.</summary>
		public void Select(int row)
		{
			Ui(delegate { ((ListBox)C("lbGames")).SelectedIndex = row; return true; });
		}

		/// <summary>Waits for the next message box or dialog, answers it with the button of that result, and returns its text.</summary>
		public string Answer(DialogResult answer)
		{
			string text = null;
			DateTime stop = DateTime.Now.AddSeconds(20);
			while (text == null)
			{
				Assert.True(DateTime.Now < stop, "no message box came");
				Thread.Sleep(100);
				text = Ui(delegate
				{
					foreach (Form box in OpenForms())
					{
						FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						if (box.Visible && field != null)
						{
							box.DialogResult = answer;
							return (string)field.GetValue(box);
						}
					}
					return null;
				});
			}
			return text;
		}

		/// <summary>Waits until the launcher stand-in was started with these arguments.</summary>
		public static void WaitForLauncher(string args)
		{
			string log = Path.Combine(Path.Combine(ServiceFolder, "log"), "launcher.log");
			Eventually("the launcher started with " + args, 20, delegate { return File.Exists(log) && File.ReadAllText(log).Contains(" " + args + Environment.NewLine); });
		}

		/// <summary>The lines of the service's log.</summary>
		public static string ServiceLog()
		{
			return File.ReadAllText(Path.Combine(Path.Combine(ServiceFolder, "log"), "service.log"));
		}

		/// <summary>Puts the complete-uninstall command in the registry; null removes it.</summary>
		public static void CompleteUninstallEntry(string command)
		{
			string path = AppLibrary.COMPLETE_UNINSTALL_KEY;
			Registry.LocalMachine.DeleteSubKeyTree(path, false);
			if (command != null)
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
				{
					key.SetValue("UninstallString", command);
				}
			}
		}

		/// <summary>A setting the service saved.</summary>
		public static string Setting(string key)
		{
			return (string)ZenlefenConfigSettings.ReadSetting(ZenlefenConfigSettings.GetConfigFilePath(PatcherGUIRemotingClient.SERVICE_NAME), key);
		}
	}
}
