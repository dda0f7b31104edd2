// Stand-in for 2D Toolkit's tk2dSpriteCollectionData and tk2dSpriteDefinition (plug-in not shipped): a sprite atlas
// reduced to its list of named sprite definitions. The atlas assets are not loaded here, so a name asked for through
// GetSpriteIdByName is taken as a sprite of the collection (added at the end) and keeps its id from then on.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;
	// [0] centre, [1] size, in local sprite units.
	public Vector3[] boundsData = new Vector3[2];
	public Vector3[] untrimmedBoundsData = new Vector3[2];
	// Atlas uvs of the four corners: bottom-left, bottom-right, top-left, top-right.
	public Vector2[] uvs = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public bool spriteExists(string name)
	{
		return FindSprite(name) >= 0;
	}

	public int GetSpriteIdByName(string name)
	{
		int id = FindSprite(name);
		if (id >= 0) return id;
		tk2dSpriteDefinition definition = new tk2dSpriteDefinition();
		definition.name = name;
		Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
		spriteDefinitions[spriteDefinitions.Length - 1] = definition;
		return spriteDefinitions.Length - 1;
	}

	public tk2dSpriteDefinition GetSpriteDefinition(string name)
	{
		int id = FindSprite(name);
		return id >= 0 ? spriteDefinitions[id] : null;
	}

	int FindSprite(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		}
		return -1;
	}
}
