// Stand-in for the maker's Zenlefen.Patcher library (the remoting client of the patch service),
// which can't be had. The channel is TCP on 127.0.0.1; the port is the RemotingPort setting of the
// service's settings file.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Zenlefen.Utilities;

namespace Zenlefen.Patcher
{
	/// <summary>
	/// What the ZenleFen patch service offers its windows over remoting.
	/// </summary>
	public interface IPatcherGUIAPI
	{
		void ReportOSInfo(string info);
		void ReportStartup(int productID, bool steam, string args);
		void ReportClose(int productID, bool launched, bool steam);
		void LogMessage(int productID, string message);
		void LogException(int productID, Exception ex);
		string ActiveServerURL { get; }
		bool IsTestClient { get; }
		string VersionString { get; }
		bool IsZenleFenDevelopment { get; }
		bool IsRemotingConnected { get; }
		List<Data.Product> GetAllProducts();
		void CheckForUpdatesNow(int productID);
		bool BackgroundAllowed { get; set; }
		bool ThrottleBandwidth { get; set; }
		string InstallDirectory { get; set; }
		int GetPollMinutes();
		void SetPollMinutes(int minutes);
		bool SetSubscribe(int productID, bool subscribe, string reason, bool removeFiles);
		void CreateShortcut(string launcherPath, string folder, int productID, string iconPath);
		bool AreAnyPrereqsPending { get; }
		void ReRunPreReqs(int productID);
		void StartValidation(int productID);
		PatchNetworkClient.UIStatus GetStatus(ulong sequence, int productID);
		DateTime TimeOfLastDispatchCheck { get; }
		Data.Product GetSingleProduct(int productID, ref Data.Product.SERVER_STATUS serverStatus, ref string serverMessage);
		int CurrentDiagError { get; }
		int CurrentDiagErrorProductID { get; }
	}

	/// <summary>
	/// Remoting client connected to the ZenleFen service.
	/// </summary>
	public class PatcherGUIRemotingClient
	{
		/// <summary>Name of the service, which names its settings folder.</summary>
		public const string SERVICE_NAME = "HiPatchService";
		/// <summary>Name the service publishes its API object under.</summary>
		public const string OBJECT_URI = "PatcherGUIAPI";
		/// <summary>Port when the settings name none.</summary>
		public const int DEFAULT_PORT = 47290;

		/// <summary>Thrown by Connect when no service answers.</summary>
		public class ServiceNotFoundException : Exception
		{
			public ServiceNotFoundException(Exception inner) : base("The ZenleFen service does not answer", inner)
			{
			}
		}

		private static bool ChannelRegistered = false;

		/// <summary>The remote service object.</summary>
		public IPatcherGUIAPI API;

		/// <summary>The remoting port from the service's settings.</summary>
		public static int Port
		{
			get
			{
				object port = ZenlefenConfigSettings.ReadSetting(ZenlefenConfigSettings.GetConfigFilePath(SERVICE_NAME), "RemotingPort");
				return port == null ? DEFAULT_PORT : Int32.Parse(port.ToString());
			}
		}

		/// <summary>Connects to the service.</summary>
		/// <exception cref="ServiceNotFoundException">Nothing answers.</exception>
		public static PatcherGUIRemotingClient Connect()
		{
			PatcherGUIRemotingClient client = new PatcherGUIRemotingClient();
			try
			{
				lock (typeof(PatcherGUIRemotingClient))
				{
					if (ChannelRegistered == false)
					{
						ChannelServices.RegisterChannel(new TcpClientChannel(), false);
						ChannelRegistered = true;
					}
				}
				client.API = (IPatcherGUIAPI)Activator.GetObject(typeof(IPatcherGUIAPI), "tcp://127.0.0.1:" + Port + "/" + OBJECT_URI);
				string version = client.API.VersionString;
			}
			catch (Exception ex)
			{
				throw new ServiceNotFoundException(ex);
			}
			return client;
		}
	}
}
