// Stand-in for 2D Toolkit's sprite renderers tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite and tk2dClippedSprite
// (plug-in not shipped): a sprite keeps its collection, sprite id, colour, scale, flip and clip rectangle; bounds come
// from the current sprite definition. No mesh is built.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		LowerLeft, LowerCenter, LowerRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		UpperLeft, UpperCenter, UpperRight,
	}

	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;

	// A sprite always draws from a collection; one made without it gets its own (see tk2dSpriteCollectionData).
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null) collection = gameObject.AddComponent<tk2dSpriteCollectionData>();
			return collection;
		}
		set { collection = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public bool FlipX
	{
		get { return _scale.x < 0; }
		set { if (value != FlipX) _scale.x = -_scale.x; }
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}

	public bool SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
		return true;
	}

	public bool SetSprite(string spriteName)
	{
		return SetSprite(GetSpriteIdByName(spriteName));
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		return SetSprite(newSpriteId);
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		Collection = newCollection;
		return SetSprite(spriteName);
	}

	public tk2dSpriteDefinition CurrentSprite { get { return GetCurrentSpriteDef(); } }

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		tk2dSpriteDefinition[] definitions = Collection.spriteDefinitions;
		return spriteId >= 0 && spriteId < definitions.Length ? definitions[spriteId] : null;
	}

	// Local bounds of the drawn sprite (trimmed to its pixels), scaled like the mesh.
	public Bounds GetBounds()
	{
		tk2dSpriteDefinition definition = GetCurrentSpriteDef();
		return definition == null ? new Bounds(Vector3.zero, Vector3.zero) : ScaledBounds(definition.boundsData);
	}

	// Local bounds of the whole sprite frame, including trimmed transparent borders.
	public Bounds GetUntrimmedBounds()
	{
		tk2dSpriteDefinition definition = GetCurrentSpriteDef();
		return definition == null ? new Bounds(Vector3.zero, Vector3.zero) : ScaledBounds(definition.untrimmedBoundsData);
	}

	Bounds ScaledBounds(Vector3[] data)
	{
		Vector3 center = Vector3.Scale(data[0], _scale);
		Vector3 size = Vector3.Scale(data[1], _scale);
		size = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z));
		return new Bounds(center, size);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
	public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.SetSprite(spriteCollection, spriteId);
		return sprite;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	// Visible part of the sprite, as fractions of its width and height.
	[SerializeField] Rect _clipRect = new Rect(0, 0, 1, 1);

	public Rect ClipRect
	{
		get { return _clipRect; }
		set { _clipRect = value; }
	}
}
