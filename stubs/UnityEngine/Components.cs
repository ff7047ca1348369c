// Stands in for Unity's UnityEngine components and assets that only store what is set: renderers, colliders,
// Animator, Material, Texture2D, AssetBundle (no drawing, physics or animation clips here).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public byte[] encoded { get; private set; }

		// Keeps the bytes; true for a PNG (its size is read) or a JPEG, the formats Unity accepts.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 4) return false;
			bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
			bool jpeg = data[0] == 0xFF && data[1] == 0xD8;
			if (!png && !jpeg) return false;
			encoded = data;
			if (png)
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public int sortingOrder { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class MeshCollider : Collider { }

	// What OnCollisionEnter receives; only the host could deliver one.
	public class Collision
	{
		public Collider collider { get; set; }
	}

	// Stores what is asked; there are no clips to play.
	public class Animator : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play(int stateNameHash) { isPlaying = true; }
		public void StopPlayback() { isPlaying = false; }
	}

	// A downloaded bundle: its assets are not in the project, so Load answers a blank texture named after the asset.
	public class AssetBundle : Object
	{
		internal AssetBundle() { }
		public bool unloaded { get; private set; }
		public Object Load(string name) { return unloaded ? null : Resources.Load("AssetBundle/" + name, typeof(Texture2D)); }
		public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
	}
}
