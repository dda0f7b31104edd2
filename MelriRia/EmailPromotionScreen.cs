namespace MelriRia
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using UnityEngine;

	/// <summary>
	/// Offers the email promotion's coins and premium coins for the player's email address. A
	/// valid address is reported and the reward is passed to onSubmittedEmail before the screen
	/// closes; an invalid one is cleared and the instructions light up.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class EmailPromotionScreen : MonoBehaviour, IPromotionScreen
	{
		public GameObject backgroundObject;
		public tk2dUITextInput emailInput;
		public tk2dUIItem submitButton;
		public tk2dUIItem closeButton;
		public GameObject invalidEmailInstructions;

		/// <summary>
		/// Coins and premium coins of the promotion, once the email was submitted.
		/// </summary>
		public Action<long, long> onSubmittedEmail;

		private Screen myScreen;
		private EmailPromotionData data;
		private string placement;

		void Awake()
		{
			myScreen = GetComponent<Screen>();
		}

		void Start()
		{
			submitButton.OnClick += onSubmit;
			if (closeButton != null)
			{
				closeButton.OnClick += Close;
			}
			if (invalidEmailInstructions != null)
			{
				invalidEmailInstructions.SetActive(false);
			}
		}

		/// <summary>
		/// promotionData must be an EmailPromotionData.
		/// </summary>
		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, string placement, Player player)
		{
			data = promotionData as EmailPromotionData;
			this.placement = placement;
			if (backgroundObject != null && backgroundImage != null)
			{
				SpriteRenderer background = backgroundObject.GetComponent<SpriteRenderer>();
				background.sprite = Sprite.Create(backgroundImage, new Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f));
			}
		}

		public static bool isValidEmail(string email)
		{
			return !string.IsNullOrEmpty(email) && Regex.Match(email, @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", RegexOptions.IgnoreCase).Success;
		}

		void onSubmit()
		{
			string email = emailInput.Text;
			if (!isValidEmail(email))
			{
				emailInput.Text = string.Empty;
				if (invalidEmailInstructions != null)
				{
					invalidEmailInstructions.SetActive(true);
				}
				return;
			}

			// Pressing again while the screen closes must not grant the reward twice.
			submitButton.OnClick -= onSubmit;
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("EMAIL_PROMOTION_SUBMITTED", new Dictionary<string, string>
			{
				{ "email", email },
				{ "placement", placement ?? string.Empty },
				{ "promoid", data != null ? data.promoid : "N/A" }
			});

			if (onSubmittedEmail != null && data != null)
			{
				onSubmittedEmail(data.coins, data.Premiumcoins);
			}
			Close();
		}

		public void Close()
		{
			myScreen.Close();
		}
	}
}
