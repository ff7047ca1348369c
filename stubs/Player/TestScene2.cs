// Stands in for the scene "TestScene2" that DownLoadAssetBundle loads after fetching its scene bundle: the bundle's
// content is art not in the project, so the scene is empty.
public static class TestScene2
{
	public static void Build()
	{
	}
}
