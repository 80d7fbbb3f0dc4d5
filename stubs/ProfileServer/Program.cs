// Stand-in for the game's profile server (what ZaltevikAccountDataManager talks to). Serves on
// 127.0.0.1:PORT, kept in memory, one printed line per request:
//   GET /heavenhell/update/profile?udid=U&update=W,L,S   stores S stars for level L of world W of device U
//                                                        (creating the device) -> {"code":200}
//   GET /heavenhell/profile?udid=U                       -> {"code":200,"world1":"s1,...,s20",...,"world4":"..."}
//                                                           (0 where nothing is stored), {"code":401} for an unknown U
// Answers are HTTP 200 with the code in the body (the client reads it there); another path gets 404.
// The game keeps its own URLs and reaches this through HTTP_PROXY=http://127.0.0.1:PORT, so requests come in proxy
// form (absolute URI in the request line) and are routed by path and query whatever the host.
// Usage: dotnet run --project stubs/ProfileServer -- PORT   (0 picks a free port; the first line printed gives it)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public static class Program {

	const int NB_WORLD = 4;
	const int NB_LEVEL_PER_WORLD = 20;

	// udid -> (world, level) -> stars
	static readonly Dictionary<string, Dictionary<(int, int), int>> devices = new Dictionary<string, Dictionary<(int, int), int>>();

	public static void Main(string[] args) {
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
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
				while (!string.IsNullOrEmpty(reader.ReadLine())) {
				}

				int status;
				string body = answer(requestLine.Split(' ')[1], out status);
				Console.WriteLine(requestLine + " -> " + status + " " + body);

				byte[] content = Encoding.UTF8.GetBytes(body);
				string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : "Not Found") + "\r\n"
					+ "Content-Type: application/json\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(content, 0, content.Length);
			} catch (IOException) {
			}
		}
	}

	static string answer(string target, out int status) {
		Uri uri = new Uri(new Uri("http://localhost"), target);
		NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
		string udid = query["udid"];

		lock (devices) {
			switch (uri.AbsolutePath) {
			case "/heavenhell/update/profile": {
				string[] values = query["update"].Split(',');
				if (!devices.ContainsKey(udid)) {
					devices[udid] = new Dictionary<(int, int), int>();
				}
				devices[udid][(int.Parse(values[0]), int.Parse(values[1]))] = int.Parse(values[2]);
				status = 200;
				return "{\"code\":200}";
			}
			case "/heavenhell/profile": {
				status = 200;
				Dictionary<(int, int), int> device;
				if (!devices.TryGetValue(udid, out device)) {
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
