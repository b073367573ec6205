// Stand-in for the game's web server: the four pages the scripts post their forms to, answered
// for any host name on 127.0.0.1, so the game's posts reach it through the standard proxy setting
// (http_proxy=http://127.0.0.1:PORT). What is posted is kept in memory while it runs.
//   addscore.php        name, score, shipcode  -> stores the score
//   recordlandford.php  shipcode               -> that ship's scores, highest first, "name score" a line
//   redessociais.php                           -> the follower counts "face_twit" of --face and --twit
//   addplayerdeath.php  killer, time, shipcode -> stores the death
// Start: dotnet run --project stubs/ScoreServer -- --port 8089 --face 700 --twit 300 (port 0: any free
// port). It prints "listening on 127.0.0.1:PORT", then each post it gets, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ScoreServer
{
	public class Program
	{
		private static readonly List<Dictionary<string, string>> scores = new List<Dictionary<string, string>>();
		private static readonly List<Dictionary<string, string>> deaths = new List<Dictionary<string, string>>();
		private static string face = "0", twit = "0";

		public static void Main(string[] args)
		{
			int port = 8089;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--face") face = args[i + 1];
				else if (args[i] == "--twit") twit = args[i + 1];
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					try { Serve(client.GetStream()); }
					catch (Exception e) { Console.Error.WriteLine(e.Message); }
				}
			}
		}

		// One request a connection. Through the proxy setting the request line holds the whole URL
		// ("POST http://www.scores.example/addscore.php HTTP/1.1"); the page is its last part.
		private static void Serve(NetworkStream stream)
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string target = reader.ReadLine().Split(' ')[1];
			string page = target.Substring(target.LastIndexOf('/') + 1);
			int length = 0;
			for (string line = reader.ReadLine(); line != ""; line = reader.ReadLine())
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
			char[] body = new char[length];
			reader.ReadBlock(body, 0, length);
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in new string(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
				form[WebUtility.UrlDecode(pair.Split('=')[0])] = WebUtility.UrlDecode(pair.Substring(pair.IndexOf('=') + 1));
			Console.WriteLine(page + " " + string.Join(" ", form.Select(f => f.Key + "=" + f.Value)));

			string status = "200 OK", reply = "ok";
			if (page == "addscore.php") scores.Add(form);
			else if (page == "addplayerdeath.php") deaths.Add(form);
			else if (page == "redessociais.php") reply = face + "_" + twit;
			else if (page == "recordlandford.php")
				reply = string.Join("\n", scores.Where(s => s["shipcode"] == form["shipcode"])
					.OrderByDescending(s => long.Parse(s["score"])).Select(s => s["name"] + " " + s["score"]));
			else { status = "404 Not Found"; reply = "no page " + page; }

			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
				+ bytes.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(bytes);
		}
	}
}
