/*
 * Shows an inbox promotion: Construct puts the loaded image on the background sprite, and the main
 * button closes the screen through the Screen component beside it before running onInboxClicked.
 */
namespace MelriRia
{
	using System;
	using UnityEngine;

	/// <summary>
	/// A promotion that points the player to the inbox: pressing it closes the screen and runs
	/// onInboxClicked.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class InboxPromotionScreen : MonoBehaviour, IPromotionScreen
	{
		public GameObject backgroundObject;
		public tk2dUIItem button;
		public tk2dUIItem closeButton;

		public Action onInboxClicked;

		private Screen myScreen;

		void Awake()
		{
			myScreen = GetComponent<Screen>();
		}

		void Start()
		{
			// The main button must be set; the close button is optional.
			button.OnClick += onButtonPress;
			if (closeButton != null)
			{
				closeButton.OnClick += Close;
			}
		}

		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, string placement, Player player)
		{
			if (backgroundObject != null && backgroundImage != null)
			{
				SpriteRenderer background = backgroundObject.GetComponent<SpriteRenderer>();
				// The sprite covers the whole texture, pivoted at its centre; with no background
				// object or no image the prefab's own sprite stays.
				background.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));
			}
		}

		void onButtonPress()
		{
			Close();
			if (onInboxClicked != null)
			{
				onInboxClicked();
			}
		}

		public void Close()
		{
			myScreen.Close();
		}
	}
}
