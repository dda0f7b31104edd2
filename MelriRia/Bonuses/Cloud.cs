using System;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// A cloud of the mythology bonus that the player taps; once picked it can show the amount it
	/// won, and a highlight while it is the row's selection.
	/// </summary>
	public class Cloud : MonoBehaviour
	{
		public tk2dSprite cloudSprite;
		public tk2dUIItem button;
		public tk2dTextMesh scoreText;
		public GameObject selectedHighlight;

		public Action<Cloud> onCloudClicked;

		void Start()
		{
			if (button != null)
			{
				button.OnClick += handleClick;
			}
			if (scoreText != null)
			{
				scoreText.gameObject.SetActive(false);
			}
		}

		private void handleClick()
		{
			if (onCloudClicked != null)
			{
				onCloudClicked(this);
			}
		}

		public void ShowSelected(bool show)
		{
			if (selectedHighlight != null)
			{
				selectedHighlight.SetActive(show);
			}
		}

		public void Display(int amount)
		{
			if (scoreText != null)
			{
				scoreText.gameObject.SetActive(true);
				scoreText.text = Tools.getNumericFormatString(amount);
			}
		}
	}
}
