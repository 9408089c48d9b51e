// Stand-in for the ZenleFen patch service (a Windows service), which can't be had. A plain console
// program that publishes the remoting API the diagnostic utility calls, on 127.0.0.1 at the
// RemotingPort setting, and keeps real state: its settings in the service's settings file, its
// products in a catalogue file (products.txt beside it, or the file named on its command line), its
// log in the service folder's log folder. It downloads nothing, and only asks the update server. It serves until killed; a "quit"
// line on its console makes every call throw QuitNowException for a few seconds, then it exits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Zenlefen.Patcher;
using Zenlefen.Patcher.Data;
using Zenlefen.Utilities;

namespace Zenlefen.PatchService
{
	/// <summary>
	/// Starts the service stand-in.
	/// </summary>
	public static class Program
	{
		private static Timer Retry;

		public static void Main(string[] args)
		{
			PatcherService service = new PatcherService(args.Length > 0 ? args[0] : Path.Combine(ZenlefenUtils.GetExecutingPath(), "products.txt"));
			BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
			provider.TypeFilterLevel = TypeFilterLevel.Full;
			Hashtable properties = new Hashtable();
			properties["port"] = PatcherGUIRemotingClient.Port;
			properties["bindTo"] = "127.0.0.1";
			ChannelServices.RegisterChannel(new TcpServerChannel(properties, provider), false);
			RemotingServices.Marshal(service, PatcherGUIRemotingClient.OBJECT_URI);
			// The update server is asked at once, then again every 10 s while it does not answer.
			Retry = new Timer(delegate { service.RetryUpdateServer(); }, null, 0, 10000);
			Console.WriteLine("Serving on port " + PatcherGUIRemotingClient.Port);

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit")
				{
					service.Quitting = true;
					Thread.Sleep(5000);
					return;
				}
			}
			Thread.Sleep(Timeout.Infinite);
		}
	}

	/// <summary>
	/// State of one product of the catalogue.
	/// </summary>
	public class ProductState
	{
		public Product Product = new Product();
		public string Version;
		public Product.LOCAL_STATUS LocalStatus;
		public Product.SERVER_STATUS ServerStatus;
		public double Progress;
		public long Size;
		public bool Paused;
		public PATCHER_DIAG_ERROR DiagError;
	}

	/// <summary>
	/// The API object of the service.
	/// </summary>
	public class PatcherService : MarshalByRefObject, IPatcherGUIAPI
	{
		/// <summary>Set by a "quit" line: every call throws QuitNowException.</summary>
		public volatile bool Quitting = false;
		private string SettingsFile = ZenlefenConfigSettings.GetConfigFilePath(PatcherGUIRemotingClient.SERVICE_NAME);
		private string LogFile;
		private List<ProductState> Products = new List<ProductState>();
		private bool LastAskAnswered = false;
		private DateTime LastAnswer = DateTime.MinValue;

		public PatcherService(string catalogue)
		{
			string logFolder = Path.Combine(ZenlefenConfigSettings.GetAppDataPath(PatcherGUIRemotingClient.SERVICE_NAME), "log");
			Directory.CreateDirectory(logFolder);
			LogFile = Path.Combine(logFolder, "service.log");
			// Without a saved list, every product of the catalogue that is installed is subscribed.
			string saved = Setting("SubscribedProducts", null);
			List<string> subscribed = new List<string>(saved == null ? new string[0] : saved.Split(','));
			foreach (string line in File.ReadAllLines(catalogue))
			{
				string[] f = line.Split('\t');
				if (line.StartsWith("#") || f.Length < 11)
				{
					continue;
				}
				ProductState p = new ProductState();
				p.Product.ProductID = Int32.Parse(f[0]);
				p.Product.GameID = Int32.Parse(f[1]);
				p.Product.Name = f[2];
				p.Version = f[3];
				p.Product.IsSteam = Boolean.Parse(f[4]);
				p.LocalStatus = (Product.LOCAL_STATUS)Enum.Parse(typeof(Product.LOCAL_STATUS), f[5]);
				p.ServerStatus = (Product.SERVER_STATUS)Enum.Parse(typeof(Product.SERVER_STATUS), f[6]);
				p.Progress = Double.Parse(f[7]);
				p.Size = Int64.Parse(f[8]);
				p.Paused = Boolean.Parse(f[9]);
				p.DiagError = (PATCHER_DIAG_ERROR)Enum.Parse(typeof(PATCHER_DIAG_ERROR), f[10]);
				p.Product.Subscribed = saved == null ? p.LocalStatus != Product.LOCAL_STATUS.NOT_INSTALLED : subscribed.Contains(f[0]);
				Products.Add(p);
			}
		}

		/// <summary>Served for as long as the program runs.</summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		private string Setting(string key, string defaultValue)
		{
			object value = ZenlefenConfigSettings.ReadSetting(SettingsFile, key);
			return value == null ? defaultValue : value.ToString();
		}

		/// <summary>Throws while quitting; every call starts here.</summary>
		private void Check()
		{
			if (Quitting)
			{
				throw new QuitNowException();
			}
		}

		private void Log(string text)
		{
			lock (LogFile)
			{
				File.AppendAllText(LogFile, DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
			}
		}

		private ProductState Find(int productID)
		{
			return Products.Find(delegate(ProductState p) { return p.Product.ProductID == productID; });
		}

		/// <summary>Asks the update server; connected while the last ask was answered.</summary>
		public void AskUpdateServer()
		{
			bool answered;
			try
			{
				WebRequest request = WebRequest.Create(ActiveServerURL);
				request.Timeout = 5000;
				request.GetResponse().Close();
				answered = true;
			}
			catch (WebException ex)
			{
				answered = ex.Response != null;
			}
			catch (Exception)
			{
				answered = false;
			}
			LastAskAnswered = answered;
			if (answered)
			{
				LastAnswer = DateTime.Now;
			}
			Log("Update server " + ActiveServerURL + (answered ? " answered" : " did not answer"));
		}

		/// <summary>Asks the update server again when the last ask was not answered.</summary>
		public void RetryUpdateServer()
		{
			if (LastAskAnswered == false && Quitting == false)
			{
				AskUpdateServer();
			}
		}

		/// <summary>True if a folder name repeats in the path, as in c:\aaa\bbb\ccc\bbb.</summary>
		private static bool HasRepeatedFolder(string path)
		{
			List<string> seen = new List<string>();
			foreach (string part in path.ToLower().Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (seen.Contains(part))
				{
					return true;
				}
				seen.Add(part);
			}
			return false;
		}

		public void ReportOSInfo(string info) { Check(); Log("OS info" + info); }
		public void ReportStartup(int productID, bool steam, string args) { Check(); Log("Startup " + productID + " steam=" + steam); }
		public void ReportClose(int productID, bool launched, bool steam) { Check(); Log("Close " + productID); }
		public void LogMessage(int productID, string message) { Check(); Log(message); }
		public void LogException(int productID, Exception ex) { Check(); Log(ex.ToString()); }

		public string ActiveServerURL { get { Check(); return Setting("UpdateServerURL", "http://127.0.0.1:8000/"); } }
		public bool IsTestClient { get { Check(); return Boolean.Parse(Setting("TestClient", "False")); } }
		public string VersionString { get { Check(); return "1.0.0"; } }
		public bool IsZenleFenDevelopment { get { Check(); return Boolean.Parse(Setting("Development", "False")); } }
		public bool IsRemotingConnected { get { Check(); return LastAskAnswered; } }
		public DateTime TimeOfLastDispatchCheck { get { Check(); return LastAnswer; } }

		public bool BackgroundAllowed
		{
			get { Check(); return Boolean.Parse(Setting("BackgroundAllowed", "True")); }
			set { Check(); ZenlefenConfigSettings.WriteSetting(SettingsFile, "BackgroundAllowed", value); }
		}

		public bool ThrottleBandwidth
		{
			get { Check(); return Boolean.Parse(Setting("ThrottleBandwidth", "False")); }
			set { Check(); ZenlefenConfigSettings.WriteSetting(SettingsFile, "ThrottleBandwidth", value); }
		}

		/// <summary>Games folder. A path with a repeated folder name is refused, and so is any change while a product downloads.</summary>
		public string InstallDirectory
		{
			get { Check(); return Setting("InstallDirectory", Path.Combine(ZenlefenConfigSettings.GetAppDataPath(PatcherGUIRemotingClient.SERVICE_NAME), "Games")); }
			set
			{
				Check();
				if (HasRepeatedFolder(value))
				{
					throw new ArgumentException("Repeated folder name", "value");
				}
				lock (this)
				{
					if (Products.Exists(delegate(ProductState p) { return p.Product.Subscribed && p.LocalStatus == Product.LOCAL_STATUS.DOWNLOADING; }))
					{
						throw new InvalidOperationException("Downloads in progress");
					}
				}
				ZenlefenConfigSettings.WriteSetting(SettingsFile, "InstallDirectory", value);
			}
		}

		public int GetPollMinutes() { Check(); return Int32.Parse(Setting("PollMinutes", "60")); }
		public void SetPollMinutes(int minutes) { Check(); ZenlefenConfigSettings.WriteSetting(SettingsFile, "PollMinutes", minutes); }

		public List<Product> GetAllProducts()
		{
			Check();
			List<Product> all = new List<Product>();
			lock (this)
			{
				foreach (ProductState p in Products)
				{
					all.Add(ToProduct(p));
				}
			}
			return all;
		}

		/// <summary>A copy of the product, with its installed version unless it is not installed.</summary>
		private Product ToProduct(ProductState p)
		{
			Product copy = new Product();
			copy.ProductID = p.Product.ProductID;
			copy.GameID = p.Product.GameID;
			copy.Name = p.Product.Name;
			copy.Subscribed = p.Product.Subscribed;
			copy.IsSteam = p.Product.IsSteam;
			if (p.LocalStatus != Product.LOCAL_STATUS.NOT_INSTALLED)
			{
				copy.InstalledVersion = new VersionInfo();
				copy.InstalledVersion.VersionString = p.Version;
				copy.InstalledVersion.LocalInstallDirectory = Path.Combine(InstallDirectory, p.Product.Name);
			}
			return copy;
		}

		public Product GetSingleProduct(int productID, ref Product.SERVER_STATUS serverStatus, ref string serverMessage)
		{
			Check();
			lock (this)
			{
				ProductState p = Find(productID);
				if (p == null)
				{
					return null;
				}
				serverStatus = p.ServerStatus;
				serverMessage = p.ServerStatus.ToString();
				return ToProduct(p);
			}
		}

		/// <summary>Asks the update server; a product that is subscribed but not installed starts downloading when its id, or an id of 0 or below, is asked for.</summary>
		public void CheckForUpdatesNow(int productID)
		{
			Check();
			Log("Check for updates " + productID);
			AskUpdateServer();
			lock (this)
			{
				// An id of 0 or below asks for every product
				foreach (ProductState p in Products)
				{
					if ((productID <= 0 || p.Product.ProductID == productID) && p.Product.Subscribed && p.LocalStatus == Product.LOCAL_STATUS.NOT_INSTALLED)
					{
						p.LocalStatus = Product.LOCAL_STATUS.DOWNLOADING;
						p.Progress = 0;
					}
				}
			}
		}

		/// <summary>Subscribes or unsubscribes and saves; refused while that game runs.</summary>
		public bool SetSubscribe(int productID, bool subscribe, string reason, bool removeFiles)
		{
			Check();
			Log("Subscribe " + productID + " = " + subscribe + (reason == null ? "" : " (" + reason + ")"));
			lock (this)
			{
				List<ProductState> targets = productID == PatcherConstants.UNINSTALL_ALL ? Products : Products.FindAll(delegate(ProductState p) { return p.Product.ProductID == productID; });
				if (targets.Count == 0 || targets.Exists(delegate(ProductState p) { return subscribe == false && p.LocalStatus == Product.LOCAL_STATUS.RUNNING; }))
				{
					return false;
				}
				List<string> subscribed = new List<string>();
				foreach (ProductState p in Products)
				{
					if (targets.Contains(p))
					{
						p.Product.Subscribed = subscribe;
						p.LocalStatus = Product.LOCAL_STATUS.NOT_INSTALLED;
						p.Progress = 0;
						p.Paused = false;
					}
					if (p.Product.Subscribed)
					{
						subscribed.Add(p.Product.ProductID.ToString());
					}
				}
				ZenlefenConfigSettings.WriteSetting(SettingsFile, "SubscribedProducts", string.Join(",", subscribed.ToArray()));
			}
			return true;
		}

		/// <summary>Writes a desktop-entry shortcut for the product in the folder.</summary>
		public void CreateShortcut(string launcherPath, string folder, int productID, string iconPath)
		{
			Check();
			ProductState p = Find(productID);
			Directory.CreateDirectory(folder);
			File.WriteAllLines(Path.Combine(folder, p.Product.Name + ".desktop"), new string[] {
				"[Desktop Entry]",
				"Type=Application",
				"Name=" + p.Product.Name,
				"Exec=mono \"" + launcherPath + "\" product=" + productID + " game=" + p.Product.GameID,
				"Icon=" + iconPath });
		}

		public bool AreAnyPrereqsPending
		{
			get
			{
				Check();
				lock (this)
				{
					return Products.Exists(delegate(ProductState p) { return p.LocalStatus == Product.LOCAL_STATUS.PREREQS_PENDING; });
				}
			}
		}

		public void ReRunPreReqs(int productID)
		{
			Check();
			Log("Prereqs " + productID);
			lock (this)
			{
				Find(productID).LocalStatus = Product.LOCAL_STATUS.PREREQS_PENDING;
			}
		}

		public void StartValidation(int productID)
		{
			Check();
			Log("Validate " + productID);
			lock (this)
			{
				ProductState p = Find(productID);
				p.LocalStatus = Product.LOCAL_STATUS.VALIDATING;
				p.Progress = 0;
			}
		}

		/// <summary>Status of every product; a download shows progress and the bytes still to come.</summary>
		public PatchNetworkClient.UIStatus GetStatus(ulong sequence, int productID)
		{
			Check();
			PatchNetworkClient.UIStatus status = new PatchNetworkClient.UIStatus();
			lock (this)
			{
				foreach (ProductState p in Products)
				{
					bool downloading = p.LocalStatus == Product.LOCAL_STATUS.DOWNLOADING;
					PatchNetworkClient.UIProductStatus ps = new PatchNetworkClient.UIProductStatus();
					ps.LocalStatus = p.LocalStatus;
					ps.Message = p.LocalStatus.ToString().ToLower().Replace('_', ' ');
					ps.WorkMessage = p.LocalStatus == Product.LOCAL_STATUS.VALIDATING ? "Validating " + p.Product.Name : null;
					ps.ShowPauseButton = downloading;
					ps.ShowDownloadPanel = downloading;
					ps.IsPaused = p.Paused;
					ps.Progress = downloading ? p.Progress : 0;
					ps.BytesRemaining = downloading ? (long)(p.Size * (100 - p.Progress) / 100) : 0;
					status.ProductStatus[p.Product.ProductID] = ps;
				}
			}
			return status;
		}

		/// <summary>A repeated folder name in the games folder, else the first subscribed product's own code.</summary>
		public int CurrentDiagError
		{
			get
			{
				Check();
				if (HasRepeatedFolder(InstallDirectory))
				{
					return (int)PATCHER_DIAG_ERROR.INSTALLDIR_SUBDIR_DUPLICATES;
				}
				ProductState p = FirstWithDiagError();
				return (int)(p == null ? PATCHER_DIAG_ERROR.NO_ERROR : p.DiagError);
			}
		}

		public int CurrentDiagErrorProductID
		{
			get
			{
				Check();
				ProductState p = HasRepeatedFolder(InstallDirectory) ? null : FirstWithDiagError();
				return p == null ? 0 : p.Product.ProductID;
			}
		}

		private ProductState FirstWithDiagError()
		{
			lock (this)
			{
				return Products.Find(delegate(ProductState p) { return p.Product.Subscribed && p.DiagError != PATCHER_DIAG_ERROR.NO_ERROR; });
			}
		}
	}
}
