// Stand-in for 2D Toolkit's text mesh and sprite: there is no renderer, so they keep their text and
// sprite and show nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	// No mesh to rebuild.
	public void Commit()
	{
	}
}

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}
