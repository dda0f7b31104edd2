using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The layer over a locked machine banner; on the trail it tells why a completed challenge's
	/// machine stays locked.
	/// </summary>
	public class PandaSlotsLobbyMachineLockLayer : MonoBehaviour
	{
		public GameObject completeTextObject;
		public GameObject timedUnlockIndication;
		public GameObject timedUnlockTimeTextObject;

		public void SetLockLayerCompleteString(string text)
		{
			ITextComponent textComponent = completeTextObject.GetComponent<ITextComponent>();
			if (textComponent != null)
			{
				textComponent.text = text;
			}
		}

		/// <summary>
		/// Shows or hides the countdown of a machine that opens at a set time; the time left is
		/// shown as hours, minutes and seconds, e.g. 3725 seconds as 1:02:05.
		/// </summary>
		public void SetTimedUnlockIndication(bool active, int timeLeft = 0)
		{
			if (timedUnlockIndication == null)
			{
				return;
			}

			timedUnlockIndication.SetActive(active);
			if (active && timedUnlockTimeTextObject != null)
			{
				System.TimeSpan time = System.TimeSpan.FromSeconds(timeLeft);
				ITextComponent text = timedUnlockTimeTextObject.GetComponent<ITextComponent>();
				if (text != null)
				{
					text.text = string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
				}
			}
		}
	}
}
