namespace MelriRia
{
	using System;
	using UnityEngine;

	/// <summary>
	/// A promotion image that opens a web page: pressing it hands the screen's url to onPress and
	/// closes the screen.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class URLPromotionScreen : MonoBehaviour, IPromotionScreen
	{
		public GameObject backgroundObject;
		public tk2dUIItem button;
		public tk2dUIItem closeButton;

		/// <summary>
		/// The page the promotion leads to.
		/// </summary>
		public string url;

		public Action<string> onPress;

		private Screen myScreen;

		void Awake()
		{
			myScreen = GetComponent<Screen>();
		}

		void Start()
		{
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
				background.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));
			}
			url = ((URLPromotionData)promotionData).url;
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("URL_PROMOTION_DISPLAYED");
		}

		void onButtonPress()
		{
			if (onPress != null && !string.IsNullOrEmpty(url))
			{
				onPress(url);
			}
			Close();
		}

		public void Close()
		{
			myScreen.Close();
		}
	}
}
