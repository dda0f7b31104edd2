using System;
using System.Collections;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// The vault coins bonus: for a fixed time coins and sacks rain from the vault
	/// (VaultCoinsAndSackSpwaner) and the player moves the treasure box to catch them; each catch
	/// adds its value (VaultCoinController). When the time is up the caught total is the win. A
	/// skill bonus: the drawn score is not used.
	/// </summary>
	public class VaultController : AbstractBonus
	{
		public static VaultController instance;

		/// <summary>
		/// Seconds the round lasts.
		/// </summary>
		public float gameDuration = 30f;

		/// <summary>
		/// Seconds left; the spawner stops once it reaches zero.
		/// </summary>
		public float time { get; private set; }

		public GameObject scoreTextObject;
		public GameObject timeTextObject;
		public float delayBeforeClose = 2f;

		private int score;
		private bool isRunning;
		private Action<int> onBonusEnd;
		private ITextComponent scoreText;
		private ITextComponent timeText;

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
		{
			this.onBonusEnd = onBonusEnd;
			score = 0;
			time = gameDuration;
			if (scoreTextObject != null)
			{
				scoreText = scoreTextObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
			}
			if (timeTextObject != null)
			{
				timeText = timeTextObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
			}
			updateTexts();
			isRunning = true;
			if (VaultCoinsAndSackSpwaner.instance != null)
			{
				VaultCoinsAndSackSpwaner.instance.BeginSpawn();
			}
		}

		public override BonusType getBonusType()
		{
			return BonusType.SKILL;
		}

		/// <summary>
		/// A catch after the time is up no longer counts.
		/// </summary>
		public void AddScore(int value)
		{
			if (!isRunning)
			{
				return;
			}
			score += value;
			updateTexts();
		}

		void Update()
		{
			if (!isRunning)
			{
				return;
			}
			time = Mathf.Max(0f, time - Time.deltaTime);
			updateTexts();
			if (time <= 0f)
			{
				isRunning = false;
				StartCoroutine(endBonus());
			}
		}

		private IEnumerator endBonus()
		{
			yield return new WaitForSeconds(delayBeforeClose);
			Screen screen = GetComponent<Screen>();
			if (screen != null)
			{
				screen.Close(reportWin);
			}
			else
			{
				reportWin();
			}
		}

		private void reportWin()
		{
			if (onBonusEnd != null)
			{
				onBonusEnd(score);
			}
		}

		private void updateTexts()
		{
			if (scoreText != null)
			{
				scoreText.text = Tools.getNumericFormatString(score);
			}
			if (timeText != null)
			{
				timeText.text = Mathf.CeilToInt(time).ToString();
			}
		}
	}
}
