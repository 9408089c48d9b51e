namespace Zenlefen.DiagUI.Properties
{
	/// <summary>
	/// Strongly-typed resource class for Resources.resx.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		/// <summary>The cached ResourceManager of this class.</summary>
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new global::System.Resources.ResourceManager("Zenlefen.DiagUI.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>Overrides the current thread's CurrentUICulture for lookups.</summary>
		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Bitmap Button_PlayNow_Disabled { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Button_PlayNow_Disabled", resourceCulture); } }
		internal static System.Drawing.Bitmap Button_PlayNow_Mouseover { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Button_PlayNow_Mouseover", resourceCulture); } }
		internal static System.Drawing.Bitmap Button_PlayNow_normal { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Button_PlayNow_normal", resourceCulture); } }
		internal static System.Drawing.Bitmap Button_PlayNow_PRESSED { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Button_PlayNow_PRESSED", resourceCulture); } }
		internal static System.Drawing.Bitmap Progress_bar_filled { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Progress_bar_filled", resourceCulture); } }
		internal static System.Drawing.Bitmap Progress_bar_unfilled { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Progress_bar_unfilled", resourceCulture); } }
		internal static byte[] OpenSans_Bold { get { return (byte[])ResourceManager.GetObject("OpenSans_Bold", resourceCulture); } }
		internal static byte[] OpenSans_Regular { get { return (byte[])ResourceManager.GetObject("OpenSans_Regular", resourceCulture); } }
	}
}
