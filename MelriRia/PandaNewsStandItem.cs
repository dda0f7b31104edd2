using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One item (page) of the lobby's news stand showing a promotion: its image, and its button,
	/// which runs the promotion's action. While lockOnSwipe is set (for example during the download
	/// its promotion started) the stand must not swipe away from it.
	/// </summary>
	public class PandaNewsStandItem : MonoBehaviour
	{
		public bool lockOnSwipe;
		public SpriteRenderer image;
		public tk2dUIItem button;

		/// <summary>A null action (a promotion without a call to action) leaves the press doing nothing.</summary>
		public void Show(Texture2D texture, Action onClick)
		{
			image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			button.OnClick += () =>
			{
				if (onClick != null)
				{
					onClick();
				}
			};
		}
	}
}
