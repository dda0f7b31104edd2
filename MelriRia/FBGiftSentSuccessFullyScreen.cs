using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Tells the player that the gift went to the chosen friends; its button closes it.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FBGiftSentSuccessFullyScreen : MonoBehaviour
	{
		public tk2dTextMesh messageText;
		public tk2dUIItem closeButton;

		public void Setup(FBGiftsService.GIFT_TYPE giftType)
		{
			if (messageText != null)
			{
				messageText.text = giftType == FBGiftsService.GIFT_TYPE.FREESPINS ? "Your free spins were sent!" : "Your coins were sent!";
			}
		}

		void Start()
		{
			if (closeButton != null)
			{
				closeButton.OnClick += () => GetComponent<Screen>().Close();
			}
		}
	}
}
