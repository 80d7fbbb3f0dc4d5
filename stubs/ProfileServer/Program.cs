// Stand-in for the game's profile server (what ZaltevikAccountDataManager talks to). Serves on
// 127.0.0.1:PORT, kept in memory, one printed line per request:
//   GET /heavenhell/update/profile?udid=U&update=W,L,S   stores S stars for level L of world W of device U
//                                                        (creating the device) -> {"code":200}
//   GET /heavenhell/profile?udid=U                       -> {"code":200,"world1":"s1,...,s20",...,"world4":"..."}
//                                                           (0 where nothing is stored), {"code":401} for an unknown U
// Answers are HTTP 200 with the code in the body (the client reads it there); a malformed request gets 400, another path 404.
// The game keeps its own URLs and reaches this through HTTP_PROXY=http://127.0.0.1:PORT, so requests come in proxy
// form (absolute URI in the request line) and are routed by path and query whatever the host.
// Usage: dotnet run --project stubs/ProfileServer -- PORT   (0 picks a free port; the first line printed gives it)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class Program {

	const int NB_WORLD = 4;
	const int NB_LEVEL_PER_WORLD = 20;

	// udid -> (world, level) -> stars
	static readonly Dictionary<string, Dictionary<(int, int), int>> devices = new Dictionary<string, Dictionary<(int, int), int>>();

	public static int Main(string[] args) {
		int port;
		if (args.Length != 1 || !int.TryParse(args[0], out port) || port < 0 || port > 65535) {
			Console.Error.WriteLine("usage: ProfileServer PORT");
			return 2;
		}
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("profile server stand-in on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
		while (true) {
			TcpClient client = listener.AcceptTcpClient();
			Task.Run(() => serve(client));
		}
	}

	static void serve(TcpClient client) {
		using (client) {
			try {
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine();
				if (string.IsNullOrEmpty(requestLine))
					return;
				string line;
				while (!string.IsNullOrEmpty(line = reader.ReadLine())) {
				}

				string[] parts = requestLine.Split(' ');
				int status;
				string body;
				if (parts.Length != 3) {
					status = 400;
					body = "{\"code\":400}";
				} else {
					body = answer(parts[1], out status);
				}
				Console.WriteLine(requestLine + " -> " + status + " " + body);

				byte[] content = Encoding.UTF8.GetBytes(body);
				string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Request") + "\r\n"
					+ "Content-Type: application/json\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(content, 0, content.Length);
			} catch (IOException) {
			}
		}
	}

	static string answer(string target, out int status) {
		Uri uri;
		if (!Uri.TryCreate(target.StartsWith("/") ? "http://localhost" + target : target, UriKind.Absolute, out uri)) {
			status = 400;
			return "{\"code\":400}";
		}
		Dictionary<string, string> query = new Dictionary<string, string>();
		foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			int eq = pair.IndexOf('=');
			string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
			query[key] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
		}
		string udid;
		query.TryGetValue("udid", out udid);

		lock (devices) {
			switch (uri.AbsolutePath) {
			case "/heavenhell/update/profile": {
				string update;
				string[] values = query.TryGetValue("update", out update) ? update.Split(',') : new string[0];
				int world, level, stars;
				if (string.IsNullOrEmpty(udid) || values.Length != 3 || !int.TryParse(values[0], out world) || !int.TryParse(values[1], out level)
					|| !int.TryParse(values[2], out stars) || world < 1 || level < 1 || level > NB_LEVEL_PER_WORLD) {
					status = 400;
					return "{\"code\":400}";
				}
				if (!devices.ContainsKey(udid)) {
					devices[udid] = new Dictionary<(int, int), int>();
				}
				devices[udid][(world, level)] = stars;
				status = 200;
				return "{\"code\":200}";
			}
			case "/heavenhell/profile": {
				status = 200;
				Dictionary<(int, int), int> device;
				if (string.IsNullOrEmpty(udid) || !devices.TryGetValue(udid, out device)) {
					return "{\"code\":401}";
				}
				StringBuilder json = new StringBuilder("{\"code\":200");
				for (int world = 1; world <= NB_WORLD; world++) {
					string[] stars = new string[NB_LEVEL_PER_WORLD];
					for (int level = 1; level <= NB_LEVEL_PER_WORLD; level++) {
						int value;
						stars[level - 1] = device.TryGetValue((world, level), out value) ? value.ToString() : "0";
					}
					json.Append(",\"world" + world + "\":\"" + string.Join(",", stars) + "\"");
				}
				return json.Append("}").ToString();
			}
			default:
				status = 404;
				return "{\"code\":404}";
			}
		}
	}
}
