// Stand-in for the maker's Zenlefen.Patcher library (its product data types), which can't be had.
using System;
using System.Collections.Generic;

namespace Zenlefen.Patcher.Data
{
	/// <summary>
	/// A product (game) the service knows.
	/// </summary>
	[Serializable]
	public class Product
	{
		/// <summary>State of the local install.</summary>
		public enum LOCAL_STATUS
		{
			NOT_INSTALLED,
			DOWNLOADING,
			VALIDATING,
			PREREQS_PENDING,
			READY,
			PLAY_GRACE,
			RUNNING
		}
		/// <summary>State of the game servers.</summary>
		public enum SERVER_STATUS
		{
			UNKNOWN,
			UP,
			DOWN,
			MAINTENANCE
		}

		public int ProductID;
		public int GameID;
		public string Name;
		public bool Subscribed;
		public bool IsSteam;
		/// <summary>The installed version, null when not installed.</summary>
		public VersionInfo InstalledVersion;

		/// <summary>Finds a product by ID.</summary>
		/// <returns>The product, or null for a missing id or list.</returns>
		public static Product FindByID(int id, List<Product> list)
		{
			return list == null ? null : list.Find(delegate(Product p) { return p.ProductID == id; });
		}
	}

	/// <summary>
	/// An installed version of a product.
	/// </summary>
	[Serializable]
	public class VersionInfo
	{
		public string VersionString;
		public string LocalInstallDirectory;
	}
}
