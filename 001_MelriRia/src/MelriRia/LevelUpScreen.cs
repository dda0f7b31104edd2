using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's level-up screen: the new level and its bonus; the close button ends it, and
	/// while the machine spins automatically it closes itself after autoCloseDelay seconds.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class LevelUpScreen : AbstarctLevelUpScreen
	{
		public tk2dUIItem closeButton;
		public TMPro.TextMeshPro levelText;
		public TMPro.TextMeshPro bonusText;
		public float autoCloseDelay = 3f;

		private bool isClosing;

		protected virtual void Awake()
		{
			screen = GetComponent<Screen>();
			closeButton.OnClick += Close;
		}

		public override void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback)
		{
			this.newLevel = newLevel;
			this.bonusAmount = bonusAmount;
			this.onCloseCallback = onCloseCallback;
			if (levelText != null)
			{
				levelText.text = newLevel.ToString();
			}
			if (bonusText != null)
			{
				bonusText.text = Tools.getNumericFormatString(bonusAmount);
			}
			if (IsAutoSpin)
			{
				Invoke("Close", autoCloseDelay);
			}
		}

		/// <summary>
		/// Runs once; the machine goes on when the screen closed.
		/// </summary>
		public void Close()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			screen.Close(() =>
			{
				if (onCloseCallback != null)
				{
					onCloseCallback();
				}
			});
		}
	}
}
