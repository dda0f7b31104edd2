using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The game's own GoKit shortcuts. Each builds a tween without starting it: the caller adds it
	/// to Go or puts it in a chain or flow.
	/// </summary>
	public static class GoKitExtensions
	{
		/// <summary>Tweens the sprite's alpha to alpha over duration, keeping its present tint.</summary>
		public static GoTween Fade(this tk2dBaseSprite sprite, float duration, float alpha)
		{
			return fadeColor(sprite, sprite.color, duration, alpha);
		}

		/// <summary>Tweens the renderer's alpha to alpha over duration, keeping its present tint.</summary>
		public static GoTween Fade(this SpriteRenderer spriteRenderer, float duration, float alpha)
		{
			return fadeColor(spriteRenderer, spriteRenderer.color, duration, alpha);
		}

		/// <summary>Tweens the text's alpha to alpha over duration, keeping its present colour.</summary>
		public static GoTween Fade(this TMPro.TextMeshPro text, float duration, float alpha)
		{
			return fadeColor(text, text.color, duration, alpha);
		}

		/// <summary>
		/// Fades a sprite whose shader draws with its material's "_Color" tint rather than the
		/// renderer's colour, by tweening that material colour's alpha.
		/// </summary>
		public static GoTween FadeUUShader(this SpriteRenderer spriteRenderer, float duration, float alpha)
		{
			Material material = spriteRenderer.material;
			Color color = material.GetColor("_Color");
			GoTweenConfig config = new GoTweenConfig().materialColor(new Color(color.r, color.g, color.b, alpha), "_Color");
			return new GoTween(material, duration, config);
		}

		/// <summary>Moves the transform along the spline over duration.</summary>
		public static GoTween FollowPath(this Transform transform, float duration, GoSpline path)
		{
			return new GoTween(transform, duration, new GoTweenConfig().positionPath(path));
		}

		/// <summary>
		/// Counts the target's int property (or field) named propertyName to endValue over
		/// duration; its setter runs on every step.
		/// </summary>
		public static GoTween IntTWeenProperty(object target, float duration, string propertyName, int endValue)
		{
			GoTweenConfig config = new GoTweenConfig().addTweenProperty(new IntTweenProperty(propertyName, endValue));
			return new GoTween(target, duration, config);
		}

		private static GoTween fadeColor(object target, Color current, float duration, float alpha)
		{
			GoTweenConfig config = new GoTweenConfig().colorProp("color", new Color(current.r, current.g, current.b, alpha));
			return new GoTween(target, duration, config);
		}
	}
}
