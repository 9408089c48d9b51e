// Stand-in for the support-ticket server, which can't be had. Start: TicketServer.exe PREFIX FOLDER,
// PREFIX such as http://127.0.0.1:8090/tickets/. It stores the body of every POST as one file a
// ticket in FOLDER and answers 201 with the ticket's number.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Zenlefen.TicketServer
{
	/// <summary>
	/// Takes support tickets.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Directory.CreateDirectory(args[1]);
			int number = Directory.GetFiles(args[1]).Length;
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(args[0]);
			listener.Start();
			Console.WriteLine("Taking tickets on " + args[0]);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				if (context.Request.HttpMethod == "POST")
				{
					number++;
					using (FileStream file = File.Create(Path.Combine(args[1], "ticket" + number + ".txt")))
					{
						context.Request.InputStream.CopyTo(file);
					}
					byte[] answer = Encoding.UTF8.GetBytes(number.ToString());
					context.Response.StatusCode = 201;
					context.Response.OutputStream.Write(answer, 0, answer.Length);
				}
				else
				{
					context.Response.StatusCode = 405;
				}
				context.Response.Close();
			}
		}
	}
}
