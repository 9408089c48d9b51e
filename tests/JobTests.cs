using System;
using System.Windows.Forms;
using Xunit;

namespace Zenlefen.DiagUI.Tests
{
	/// <summary>
	/// One test a job of JOBS.md, through the tool as its users start it.
	/// </summary>
	public class JobTests
	{
		[Fact]
		public void StartOpensTheWindowAndReachesTheService()
		{
			using (Tool tool = new Tool(new string[] { Tool.GameA }, new string[0]))
			{
				tool.WaitForGood(1);
				Assert.Equal("ZenleFen Studios Game Support and Diagnostic Utility", tool.Ui(delegate { return tool.Form.Text; }));
				Assert.Equal("Options:", tool.Text("label4"));
			}
		}
	}
}
