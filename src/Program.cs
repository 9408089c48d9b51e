using System;
using System.Windows.Forms;

namespace Zenlefen.DiagUI
{
	/// <summary>
	/// Start of the diagnostic utility.
	/// </summary>
	public static class Program
	{
		/// <summary>Runs the main form.</summary>
		/// <param name="args">Command line</param>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.Run(new MainForm(args));
		}
	}
}
