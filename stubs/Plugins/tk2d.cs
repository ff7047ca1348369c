// Stand-in for 2D Toolkit (tk2d): the sprite, sliced sprite, sprite animator, text mesh and UI components the scripts use.
// Nothing is drawn: each component stores what the scripts set (sprite name, scale, sorting order, text, colour,
// bounds, content length) so that it can be read back, as the game identifies symbols by their sprite name.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
	string spriteName = "";
	Vector3 spriteScale = new Vector3(1f, 1f, 1f);
	int sortingOrder;

	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			tk2dSpriteDefinition definition = new tk2dSpriteDefinition();
			definition.name = spriteName;
			return definition;
		}
	}

	public void SetSprite(string name)
	{
		spriteName = name;
	}

	public Vector3 scale
	{
		get { return spriteScale; }
		set { spriteScale = value; }
	}

	public int SortingOrder
	{
		get { return sortingOrder; }
		set { sortingOrder = value; }
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	// Plays the default clip; there are no clips here.
	public void Play()
	{
	}

	public void Stop()
	{
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	string textValue = "";
	Color colorValue = new Color(1f, 1f, 1f);

	public string text
	{
		get { return textValue; }
		set { textValue = value; }
	}

	public Color color
	{
		get { return colorValue; }
		set { colorValue = value; }
	}
}

// A button. The host (the Player's `click OBJECT METHOD`) sends its message, as the button's configured target would.
public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dUIUpDownButton : MonoBehaviour
{
	public GameObject upStateGO;
	public GameObject downStateGO;
}

public class tk2dUILayout : MonoBehaviour
{
	public Vector3 bMin = new Vector3(0f, -1f, 0f);
	public Vector3 bMax = new Vector3(1f, 0f, 0f);

	public Vector3 GetMinBounds()
	{
		return new Vector3(System.Math.Min(bMin.x, bMax.x), System.Math.Min(bMin.y, bMax.y), System.Math.Min(bMin.z, bMax.z));
	}

	public Vector3 GetMaxBounds()
	{
		return new Vector3(System.Math.Max(bMin.x, bMax.x), System.Math.Max(bMin.y, bMax.y), System.Math.Max(bMin.z, bMax.z));
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	float contentLength;

	public float ContentLength
	{
		get { return contentLength; }
		set { contentLength = value; }
	}
}
