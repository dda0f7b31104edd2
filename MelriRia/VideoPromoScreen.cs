namespace MelriRia
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Offers coins and gems for watching a video: the watch button hands the screen and its
	/// rewards to onClick. The stage then plays the ad and closes the screen when the video ends
	/// (paying on success), so the screen stays until then; with no handler it closes at once.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class VideoPromoScreen : MonoBehaviour, IPromotionScreen
	{
		public GameObject backgroundObject;
		public tk2dUIItem watchButton;
		public tk2dUIItem closeButton;

		public long coinsReward;
		public int gemsReward;

		public Action<VideoPromoScreen, long, int> onClick;

		private Screen myScreen;

		void Awake()
		{
			myScreen = GetComponent<Screen>();
		}

		void Start()
		{
			watchButton.OnClick += onWatchPress;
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
			coinsReward = ((VideoPromoData)promotionData).coinsReward;
			gemsReward = ((VideoPromoData)promotionData).gemsReward;
		}

		void onWatchPress()
		{
			watchButton.OnClick -= onWatchPress;
			if (onClick != null)
			{
				onClick(this, coinsReward, gemsReward);
			}
			else
			{
				Close();
			}
		}

		public void Close()
		{
			myScreen.Close();
		}
	}
}
