using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Ends the suspect game: whether the chosen suspect was the one, and the win. It removes
	/// itself after displayDuration seconds or on a tap, then runs the callback given to init.
	/// </summary>
	public class CluedoGameOverScreen : MonoBehaviour
	{
		public GameObject wonObject;
		public GameObject lostObject;
		public TMPro.TextMeshPro suspectText;
		public TMPro.TextMeshPro winAmountText;
		public tk2dUIItem closeButton;
		public float displayDuration = 4f;

		private Action onClose;
		private bool closed;

		public void init(string chosenSuspect, bool isWon, long winAmount, Action onClose)
		{
			this.onClose = onClose;
			if (wonObject != null)
			{
				wonObject.SetActive(isWon);
			}
			if (lostObject != null)
			{
				lostObject.SetActive(!isWon);
			}
			if (suspectText != null)
			{
				suspectText.text = chosenSuspect;
			}
			if (winAmountText != null)
			{
				winAmountText.text = Tools.getNumericFormatString(winAmount);
			}
			if (closeButton != null)
			{
				closeButton.OnClick += close;
			}
			StartCoroutine(closeAfterDelay());
		}

		IEnumerator closeAfterDelay()
		{
			yield return new WaitForSeconds(displayDuration);
			close();
		}

		void close()
		{
			if (closed)
			{
				return;
			}
			closed = true;
			Destroy(gameObject);
			if (onClose != null)
			{
				onClose();
			}
		}
	}
}
