// Stand-in for TextMeshPro's TMPro.TextMeshPro, TextContainer and VertexGradient (plug-in not shipped): a 3D text
// label that keeps its text, colour, gradient, outline colour, font size and layout box; no glyph mesh is built.
// It is one of the game's ITextComponent labels.
using System;
using UnityEngine;

namespace TMPro
{
	[Serializable]
	public struct VertexGradient
	{
		public Color topLeft;
		public Color topRight;
		public Color bottomLeft;
		public Color bottomRight;

		public VertexGradient(Color color)
		{
			topLeft = color;
			topRight = color;
			bottomLeft = color;
			bottomRight = color;
		}
	}

	// Box the text is laid out in, in local units.
	[Serializable]
	public class TextContainer
	{
		public float width = 20;
		public float height = 5;
	}

	public class TextMeshPro : MonoBehaviour, ITextComponent
	{
		[SerializeField] string m_text = "";
		[SerializeField] Color m_fontColor = Color.white;
		[SerializeField] VertexGradient m_fontColorGradient = new VertexGradient(Color.white);
		[SerializeField] Color m_outlineColor = Color.black;
		[SerializeField] float m_fontSize = 36;
		[SerializeField] TextContainer m_textContainer = new TextContainer();

		public string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public Color color
		{
			get { return m_fontColor; }
			set { m_fontColor = value; }
		}

		public VertexGradient colorGradient
		{
			get { return m_fontColorGradient; }
			set { m_fontColorGradient = value; }
		}

		public Color outlineColor
		{
			get { return m_outlineColor; }
			set { m_outlineColor = value; }
		}

		public float fontSize
		{
			get { return m_fontSize; }
			set { m_fontSize = value; }
		}

		public TextContainer textContainer { get { return m_textContainer; } }
	}
}
