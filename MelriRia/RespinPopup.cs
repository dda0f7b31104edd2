using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The popup over the reels during respins: the first respin's announcement, the number of
	/// respins left, and the last respin's announcement. Each run shows its own object with the
	/// count and ends after displayDuration seconds; the animator removes the popup after.
	/// </summary>
	public class RespinPopup : MonoBehaviour
	{
		public GameObject firstSpinObject;
		public GameObject spinsLeftObject;
		public GameObject lastSpinObject;
		public TMPro.TextMeshPro spinsLeftText;
		public float displayDuration = 1.5f;

		public int numOfSpinsLeft;

		public IEnumerator runFirstSpinAnimation()
		{
			return show(firstSpinObject);
		}

		public IEnumerator runSpinsLeftAnimation()
		{
			return show(spinsLeftObject);
		}

		public IEnumerator runLastSpinAnimation()
		{
			return show(lastSpinObject);
		}

		IEnumerator show(GameObject shown)
		{
			setActive(firstSpinObject, firstSpinObject == shown);
			setActive(spinsLeftObject, spinsLeftObject == shown);
			setActive(lastSpinObject, lastSpinObject == shown);
			if (spinsLeftText != null)
			{
				spinsLeftText.text = numOfSpinsLeft.ToString();
			}
			yield return new WaitForSeconds(displayDuration);
			setActive(shown, false);
		}

		static void setActive(GameObject target, bool active)
		{
			if (target != null)
			{
				target.SetActive(active);
			}
		}
	}
}
