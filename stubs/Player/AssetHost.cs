// Stands in for the asset-bundle host that DownLoadAssetBundle names (http://assets.example/): a file server on
// loopback that answers each GET with the file of that path under its folder (404 when there is none). The host
// points the named address at it through EngineHost.UrlRewrites. The bundles' content is art, not in the project:
// the files are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class AssetHost
{
	public const string Address = "http://assets.example/";
	public string Url;
	public List<string> Requests = new List<string>();
	public Action<string> Log = Console.WriteLine;

	HttpListener listener;
	string folder;

	// Serves folder on a free loopback port and points Address at it.
	public static AssetHost Start(string folder)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		AssetHost host = new AssetHost();
		host.folder = folder;
		host.Url = "http://127.0.0.1:" + port + "/";
		host.listener = new HttpListener();
		host.listener.Prefixes.Add(host.Url);
		host.listener.Start();
		new Thread(host.Serve) { IsBackground = true }.Start();
		EngineHost.UrlRewrites[Address] = host.Url;
		return host;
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
			string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
			lock (Requests) Requests.Add(path);
			Log("assets: GET " + path);
			string file = Path.GetFullPath(Path.Combine(folder, path));
			if (!file.StartsWith(Path.GetFullPath(folder)) || !File.Exists(file)) {
				context.Response.StatusCode = 404;
			} else {
				byte[] data = File.ReadAllBytes(file);
				context.Response.OutputStream.Write(data, 0, data.Length);
			}
			context.Response.Close();
		}
	}
}
