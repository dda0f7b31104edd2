using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's collect bonus button: when the bonus can be collected it shows the collect text
	/// and a press raises OnCollectPress; otherwise it shows the time left until the next collect.
	/// </summary>
	public class PandaSlotsLobbyCollectButton : MonoBehaviour
	{
		public tk2dUIItem button;

		/// <summary>
		/// Shown while the bonus can be collected.
		/// </summary>
		public GameObject collectTextObject;

		/// <summary>
		/// Shows the time left until the next collect.
		/// </summary>
		public GameObject collectTimeTextObject;

		public event Action OnCollectPress;

		private bool canCollect;

		void Awake()
		{
			if (button == null)
			{
				button = GetComponent<tk2dUIItem>();
			}
			button.OnClick += onButtonClick;
		}

		void OnDestroy()
		{
			if (button != null)
			{
				button.OnClick -= onButtonClick;
			}
		}

		public void Display(bool canCollect, string collectTimeString)
		{
			this.canCollect = canCollect;

			if (collectTextObject != null)
			{
				collectTextObject.SetActive(canCollect);
			}

			if (collectTimeTextObject != null)
			{
				collectTimeTextObject.SetActive(!canCollect);
				ITextComponent timeText = (ITextComponent)collectTimeTextObject.GetComponent(typeof(ITextComponent));
				if (timeText != null)
				{
					timeText.text = collectTimeString;
				}
			}
		}

		public void setEnabled(bool enabled)
		{
			button.enabled = enabled;
		}

		private void onButtonClick()
		{
			if (canCollect && OnCollectPress != null)
			{
				OnCollectPress();
			}
		}
	}
}
