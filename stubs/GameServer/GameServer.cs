// Stand-in for the ACECASINO game server (not rebuilt): an HTTP server on loopback that answers each POST to
// /<page>.php with the XML file <data>/<page>.xml, or, where <data>/<page>/ is a folder, with its files in name
// order, one a POST, over again from the first after the last; a page <page>_nf with no file of its own answers as
// <page>. The answer is gzipped when the form says zip=1. A page with no file answers 404. A GET of /<path> answers
// the file <data>/<path> as it is (404 when there is none): so the Player's asset host serves its bundles. Each page
// or path asked is logged (with its form) and kept in Requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer
{
	public string Url;
	public string DataDir;
	public string Name = "server";   // the log lines' prefix
	public Action<string> Log = Console.WriteLine;
	public List<KeyValuePair<string, Dictionary<string, string>>> Requests = new List<KeyValuePair<string, Dictionary<string, string>>>();

	HttpListener listener;
	Dictionary<string, int> turns = new Dictionary<string, int>();

	public static GameServer Start(string dataDir)
	{
		for (int tries = 0; ; tries++) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			GameServer server = new GameServer();
			server.DataDir = dataDir;
			server.Url = "http://127.0.0.1:" + port + "/";
			server.listener = new HttpListener();
			server.listener.Prefixes.Add(server.Url);
			try {
				server.listener.Start();
			} catch (HttpListenerException) {
				if (tries < 5) continue;
				throw;
			}
			new Thread(server.Serve) { IsBackground = true }.Start();
			return server;
		}
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return;
			}
			try {
				Answer(context);
			} catch (Exception e) {
				Log(Name + ": " + e.Message);
			}
		}
	}

	void Answer(HttpListenerContext context)
	{
		if (context.Request.HttpMethod == "GET") {
			string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
			lock (Requests) Requests.Add(new KeyValuePair<string, Dictionary<string, string>>(path, new Dictionary<string, string>()));
			Log(Name + ": GET " + path);
			string asked = Path.GetFullPath(Path.Combine(DataDir, path));
			if (!asked.StartsWith(Path.GetFullPath(DataDir)) || !File.Exists(asked)) {
				context.Response.StatusCode = 404;
			} else {
				byte[] bytes = File.ReadAllBytes(asked);
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			context.Response.Close();
			return;
		}
		string page = context.Request.Url.AbsolutePath.Trim('/');
		if (page.EndsWith(".php")) page = page.Substring(0, page.Length - 4);
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split('=', 2);
			form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		lock (Requests) Requests.Add(new KeyValuePair<string, Dictionary<string, string>>(page, form));
		Log(Name + ": " + page + " " + string.Join(" ", form.Select(kv => kv.Key + "=" + kv.Value)));

		string file = FileFor(page) ?? (page.EndsWith("_nf") ? FileFor(page.Substring(0, page.Length - 3)) : null);
		if (file == null) {
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}
		byte[] data = File.ReadAllBytes(file);
		if (form.TryGetValue("zip", out string zip) && zip == "1") {
			MemoryStream packed = new MemoryStream();
			using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress)) gzip.Write(data, 0, data.Length);
			data = packed.ToArray();
		}
		context.Response.ContentType = "text/xml";
		context.Response.OutputStream.Write(data, 0, data.Length);
		context.Response.Close();
	}

	string FileFor(string page)
	{
		string file = Path.Combine(DataDir, page + ".xml");
		if (File.Exists(file)) return file;
		string folder = Path.Combine(DataDir, page);
		if (!Directory.Exists(folder)) return null;
		string[] files = Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal).ToArray();
		if (files.Length == 0) return null;
		lock (turns) {
			turns.TryGetValue(page, out int turn);
			turns[page] = turn + 1;
			return files[turn % files.Length];
		}
	}
}
