// Stands in for the asset-bundle host that DownLoadAssetBundle names (http://assets.example/): the server stand-in
// (GameServer, which answers each GET with the file of that path under its folder, 404 when there is none) on the
// asset folder, the named address pointed at it through EngineHost.UrlRewrites. The bundles' content is art, not in
// the project: the files are blank placeholders.
using UnityEngine;

public static class AssetHost
{
	public const string Address = "http://assets.example/";

	// Serves folder on a free loopback port and points Address at it.
	public static GameServer Start(string folder)
	{
		GameServer host = GameServer.Start(folder);
		host.Name = "assets";
		EngineHost.UrlRewrites[Address] = host.Url;
		return host;
	}
}
