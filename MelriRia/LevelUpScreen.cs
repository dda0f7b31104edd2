using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's level-up screen: the new level and its bonus; the close button ends it. While
	/// the machine spins automatically, or while the player keeps the screen minimized (only the
	/// level and bonus shown, without fullContent), it closes itself after autoCloseDelay seconds.
	/// The minimize button switches between the two forms and reports the player's choice.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class LevelUpScreen : AbstarctLevelUpScreen
	{
		public tk2dUIItem closeButton;
		public tk2dUIItem minimizeButton;
		public GameObject fullContent;
		public TMPro.TextMeshPro levelText;
		public TMPro.TextMeshPro bonusText;
		public float autoCloseDelay = 3f;

		private bool isClosing;

		protected virtual void Awake()
		{
			screen = GetComponent<Screen>();
			closeButton.OnClick += Close;
			if (minimizeButton != null)
			{
				minimizeButton.OnClick += onMinimizePressed;
			}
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
			showForm();
		}

		private void onMinimizePressed()
		{
			IsMinimized = !IsMinimized;
			showForm();
			if (onMinimizedValueChanged != null)
			{
				onMinimizedValueChanged(IsMinimized);
			}
		}

		private void showForm()
		{
			if (fullContent != null)
			{
				fullContent.SetActive(!IsMinimized);
			}
			StopCoroutine("closeAfterDelay");
			if (IsAutoSpin || IsMinimized)
			{
				StartCoroutine("closeAfterDelay");
			}
		}

		IEnumerator closeAfterDelay()
		{
			yield return new WaitForSeconds(autoCloseDelay);
			Close();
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
