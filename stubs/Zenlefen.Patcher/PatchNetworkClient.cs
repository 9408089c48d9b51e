// Stand-in for the maker's Zenlefen.Patcher library (the status types of the patch client), which
// can't be had.
using System;
using System.Collections.Generic;
using Zenlefen.Utilities;

namespace Zenlefen.Patcher
{
	/// <summary>
	/// Status of the patch client, as the service reports it.
	/// </summary>
	public class PatchNetworkClient
	{
		/// <summary>Status of every product.</summary>
		[Serializable]
		public class UIStatus
		{
			public Dictionary<int, UIProductStatus> ProductStatus = new Dictionary<int, UIProductStatus>();
		}

		/// <summary>Status of one product.</summary>
		[Serializable]
		public class UIProductStatus
		{
			public string WorkMessage;
			public string Message;
			public bool ShowPauseButton;
			public bool IsPaused;
			public double Progress;
			public bool ShowDownloadPanel;
			public long BytesRemaining;
			public Data.Product.LOCAL_STATUS LocalStatus;
		}

		/// <summary>The language a product was last installed in, from the service's settings.</summary>
		/// <returns>The language, "English" when none is set.</returns>
		public static string StaticGetGameLanguage(int productID)
		{
			object language = ZenlefenConfigSettings.ReadSetting(ZenlefenConfigSettings.GetConfigFilePath(PatcherGUIRemotingClient.SERVICE_NAME), "Language" + productID);
			return language == null ? "English" : language.ToString();
		}
	}
}
