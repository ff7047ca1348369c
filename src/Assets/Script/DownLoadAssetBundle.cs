/*
 * Downloads a bundle through Unity's cache, shows its contents, then fetches a scene bundle and
 * loads TestScene2 from it. Start overwrites both URLs, so inspector values for them are not used.
 * With an empty AssetName, a new plane is textured and MoveToScene starts. Otherwise three prefabs
 * are instantiated and no scene is loaded.
 */
using UnityEngine;
using System.Collections;

public class DownLoadAssetBundle : MonoBehaviour 
{
	public string BundleURL;
	public string BundleSceneURL;
	public string AssetName;
	private bool isUnloadComplete;
	
	[HideInInspector]
	private int version = 2;
	private int sceneversion = 4;
	
	void Start () 
	{
		BundleSceneURL = "http://assets.example/bundles/TestScene2_bundles.unity3d";
		BundleURL = "http://assets.example/bundles/UnityLogo_1.unity3d";
		StartCoroutine(DownloadAndCache());
	}

    IEnumerator DownloadAndCache()
    {
		while (!Caching.ready){
            yield return null;
		}
				
		using(WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version)){
			
            yield return www;
			
            if (www.error != null){
                throw new System.Exception("WWW download had an error:" + www.error);
			}
			
            AssetBundle bundle = www.assetBundle;
			
			if(AssetName == string.Empty){
				
				GameObject planeOjbect = GameObject.CreatePrimitive(PrimitiveType.Plane);
				planeOjbect.transform.rotation = Quaternion.Euler(new Vector3(90,180,0));
				planeOjbect.renderer.material.mainTexture = bundle.Load("UnityLogo") as Texture2D;	
				// MoveToScene is started before isUnloadComplete is set below, so it polls that
				// flag before beginning its own download.
				StartCoroutine(MoveToScene());
			}else{				
				Instantiate(bundle.Load("TestCube"));
				Instantiate(bundle.Load("TestPlane"));
				Instantiate(bundle.Load("TestSphere"));
			}
			
			
			// Unload(false) keeps the texture and the instances already taken from the bundle.
			bundle.Unload(false);
			isUnloadComplete = true;
            www.Dispose();
		}
    }
	
	private IEnumerator MoveToScene(){
		
		while (!Caching.ready){
            yield return null;
		}
		
		while(!isUnloadComplete){
			yield return new WaitForSeconds(0.1f);
		}
		
		using(WWW www = WWW.LoadFromCacheOrDownload(BundleSceneURL, sceneversion)){
			
			StartCoroutine(CheckProgress(www));
			
            yield return www;
			
            if (www.error != null){
                throw new System.Exception("WWW download had an error:" + www.error);
			}
			
            // Reading assetBundle loads the scene bundle, which must be loaded for LoadLevel to
            // find its scene.
            AssetBundle bundle = www.assetBundle;
			
			yield return new WaitForSeconds(2f);
			
			Application.LoadLevel("TestScene2");
		}
	}
	
	private IEnumerator CheckProgress(WWW www){
		while(! www.isDone){
            yield return null;
		}
	}
}
