// Stand-in for the game's web server (score, follower and death pages), written for local runs
// and tests. A minimal HTTP/1.1 server on 127.0.0.1 that answers any host name, so the game's
// posts reach it through the standard proxy setting (http_proxy=http://127.0.0.1:PORT).
// Start: dotnet run -- --port 8089 --face 700 --twit 300   (port 0 picks a free port)
// The first stdout line is "listening on 127.0.0.1:PORT"; nothing else is written to stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ScoreServer
{
	public class Program
	{
		private const int MaxHeaderBytes = 64 * 1024;
		private const int MaxBodyBytes = 1024 * 1024;

		public static int Main(string[] args)
		{
			int port = 8089, face = 0, twit = 0;
			for (int i = 0; i < args.Length; i += 2)
			{
				int value;
				string opt = args[i];
				if (i + 1 >= args.Length || !int.TryParse(args[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out value)
					|| (opt != "--port" && opt != "--face" && opt != "--twit") || (opt == "--port" && value > 65535))
				{
					Console.Error.WriteLine("usage: ScoreServer [--port N (0 = any free port, default 8089)] [--face N] [--twit N]");
					return 2;
				}
				if (opt == "--port") port = value;
				else if (opt == "--face") face = value;
				else twit = value;
			}

			Pages pages = new Pages(face, twit);
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true; // end Main normally: stopping the listener ends the accept loop
				listener.Stop();
			};
			Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			Console.Out.Flush();

			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
				{
					return 0; // listener stopped by Ctrl+C
				}
				Task.Run(() => Serve(client, pages));
			}
		}

		// One request per connection, answered with Connection: close.
		private static void Serve(TcpClient client, Pages pages)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					client.SendTimeout = 10000;
					NetworkStream stream = client.GetStream();
					int status;
					string reply;
					try
					{
						Handle(stream, pages, out status, out reply);
					}
					catch (Exception e) when (!(e is IOException))
					{
						status = 500;
						reply = "server error: " + e.Message;
					}
					Send(stream, status, reply);
				}
				catch (IOException)
				{
					// client went away or timed out: nothing to answer
				}
			}
		}

		private static void Handle(NetworkStream stream, Pages pages, out int status, out string reply)
		{
			// Header block, read byte by byte up to the blank line so the body stays in the stream.
			List<byte> head = new List<byte>();
			while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
			{
				int b = stream.ReadByte();
				if (b < 0) throw new IOException("connection closed in headers");
				if (head.Count >= MaxHeaderBytes) { status = 431; reply = "headers too large"; return; }
				head.Add((byte)b);
			}
			string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			string[] requestLine = lines.Length > 0 ? lines[0].Split(' ') : new string[0];
			if (requestLine.Length != 3 || !requestLine[2].StartsWith("HTTP/1.", StringComparison.Ordinal))
			{
				status = 400; reply = "bad request line"; return;
			}
			Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon > 0) headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
			}

			byte[] body = new byte[0];
			string text;
			if (headers.TryGetValue("Content-Length", out text))
			{
				int length;
				if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out length)) { status = 400; reply = "bad Content-Length"; return; }
				if (length > MaxBodyBytes) { status = 413; reply = "body too large"; return; }
				if (headers.TryGetValue("Expect", out text) && text.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
				body = new byte[length];
				stream.ReadExactly(body, 0, length);
			}
			else if (headers.ContainsKey("Transfer-Encoding"))
			{
				status = 411; reply = "Content-Length required"; return;
			}

			// Through a proxy the target is an absolute URI ("http://host/a/b.php"), else a path;
			// only the last path segment counts.
			string path = requestLine[1];
			int scheme = path.IndexOf("://", StringComparison.Ordinal);
			if (scheme > 0)
			{
				int slash = path.IndexOf('/', scheme + 3);
				path = slash < 0 ? "/" : path.Substring(slash);
			}
			string query = string.Empty;
			int mark = path.IndexOfAny(new[] { '?', '#' });
			if (mark >= 0)
			{
				if (path[mark] == '?') query = path.Substring(mark + 1).Split('#')[0];
				path = path.Substring(0, mark);
			}
			string page = WebUtility.UrlDecode(path.Substring(path.LastIndexOf('/') + 1));

			Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.Ordinal);
			ParseUrlEncoded(query, fields);
			headers.TryGetValue("Content-Type", out text);
			if (text != null && text.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
				ParseMultipart(Encoding.UTF8.GetString(body), text, fields);
			else
				ParseUrlEncoded(Encoding.UTF8.GetString(body), fields);

			pages.Answer(page, fields, out status, out reply);
		}

		private static void ParseUrlEncoded(string text, Dictionary<string, string> fields)
		{
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				fields[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
		}

		// Text fields only: each part's name="..." and the value after its blank line.
		private static void ParseMultipart(string text, string contentType, Dictionary<string, string> fields)
		{
			int at = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (at < 0) return;
			string boundary = contentType.Substring(at + 9).Split(';')[0].Trim().Trim('"');
			foreach (string part in text.Split("--" + boundary))
			{
				int blank = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				int name = part.IndexOf("name=\"", StringComparison.OrdinalIgnoreCase);
				if (blank < 0 || name < 0 || name > blank) continue;
				int nameEnd = part.IndexOf('"', name + 6);
				string value = part.Substring(blank + 4);
				if (value.EndsWith("\r\n", StringComparison.Ordinal)) value = value.Substring(0, value.Length - 2);
				fields[part.Substring(name + 6, nameEnd - name - 6)] = value;
			}
		}

		private static void Send(NetworkStream stream, int status, string reply)
		{
			string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : status == 411 ? "Length Required"
				: status == 413 ? "Content Too Large" : status == 431 ? "Request Header Fields Too Large"
				: status == 500 ? "Internal Server Error" : "Bad Request";
			byte[] body = Encoding.UTF8.GetBytes(reply);
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + reason + "\r\n"
				+ "Content-Type: text/plain; charset=utf-8\r\n"
				+ "Content-Length: " + body.Length + "\r\n"
				+ "Connection: close\r\n\r\n"));
			stream.Write(body);
			stream.Flush();
		}
	}
}
