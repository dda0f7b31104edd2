// Stand-in for 2D Toolkit's tk2dTextMesh (plug-in not shipped): a text label that keeps its text and colours (top and,
// for a gradient, bottom); no glyph mesh is built, so Commit has nothing to rebuild. It is one of the game's
// ITextComponent labels.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour, ITextComponent
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] Color _color2 = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	// Bottom colour of the gradient.
	public Color color2
	{
		get { return _color2; }
		set { _color2 = value; }
	}

	public void Commit()
	{
	}
}
