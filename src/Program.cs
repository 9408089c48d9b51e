using System;
using System.Threading;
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
			// Mono's paint errors are passed, as the Continue of the Windows Forms error dialog does
			Application.ThreadException -= PassUIException;
			Application.ThreadException += PassUIException;
			Application.Run(new MainForm(args));
		}

		/// <summary>Writes an exception of the UI thread to standard error and goes on.</summary>
		private static void PassUIException(object sender, ThreadExceptionEventArgs e)
		{
			Console.Error.WriteLine("UI exception passed: " + e.Exception);
		}
	}
}
