using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One pack button of the horizontal offers store. A discounted pack shows its old total struck
	/// out (previousTotalCoinsTextObj) beside the new one, and the change is animated once the store
	/// has slid in.
	/// </summary>
	public class HorizontalCoinPackButton : MonoBehaviour
	{
		public GameObject coinsTextObj;
		public GameObject freeCoinsTextObj;
		public GameObject totalCoinsTextObj;
		public GameObject priceTextObj;
		/// <summary>
		/// Optional: shown only for discounted packs.
		/// </summary>
		public GameObject previousTotalCoinsTextObj;
		public GameObject discountTotalCoinsTextObj;
		public SpriteRenderer displayOptionRenderer;
		/// <summary>
		/// Where the store's selector bar sits for this button; the button itself when unset.
		/// </summary>
		public Transform selectionBarAnchor;

		public string coinPackID { get; private set; }

		private string m_DiscountTotalCoins;

		public void setCoinPackID(string coinPackID)
		{
			this.coinPackID = coinPackID;
		}

		public void setDisplay(string coins, string freeCoins, string totalCoins, string price)
		{
			setText(coinsTextObj, coins);
			setText(freeCoinsTextObj, freeCoins);
			setText(totalCoinsTextObj, totalCoins);
			setText(priceTextObj, price);
		}

		public void setDisplayOptionSprite(Sprite sprite)
		{
			if (displayOptionRenderer != null)
			{
				displayOptionRenderer.sprite = sprite;
			}
		}

		/// <summary>
		/// Shows the total before the discount and keeps the new total for the transition.
		/// </summary>
		public void ShowDiscount(string coinsBeforeDiscount, string totalCoins)
		{
			m_DiscountTotalCoins = totalCoins;
			setText(discountTotalCoinsTextObj, totalCoins);
			if (previousTotalCoinsTextObj != null)
			{
				previousTotalCoinsTextObj.SetActive(true);
				setText(previousTotalCoinsTextObj, coinsBeforeDiscount);
			}
		}

		public Vector3 getPositionForSelectionBar()
		{
			Transform anchor = selectionBarAnchor != null ? selectionBarAnchor : transform;
			return anchor.position;
		}

		/// <summary>
		/// The old total moves down onto the new one while the total changes to the discounted
		/// amount.
		/// </summary>
		public IEnumerator showDiscountTransitionAnimation()
		{
			if (previousTotalCoinsTextObj != null && totalCoinsTextObj != null)
			{
				Vector3 start = previousTotalCoinsTextObj.transform.localPosition;
				GoTween move = previousTotalCoinsTextObj.transform.localPositionTo(0.5f, totalCoinsTextObj.transform.localPosition);
				yield return StartCoroutine(move.waitForCompletion());
				previousTotalCoinsTextObj.transform.localPosition = start;
			}
			if (m_DiscountTotalCoins != null)
			{
				yield return StartCoroutine(updateCoinAmountAnimation(totalCoinsTextObj, m_DiscountTotalCoins));
			}
		}

		/// <summary>
		/// Scales the text away, swaps it and scales it back.
		/// </summary>
		public IEnumerator updateCoinAmountAnimation(GameObject textObject, string newAmount)
		{
			if (textObject == null)
			{
				yield break;
			}
			Vector3 scale = textObject.transform.localScale;
			GoTween shrink = textObject.transform.scaleTo(0.2f, new Vector3(0, 0, scale.z));
			yield return StartCoroutine(shrink.waitForCompletion());
			setText(textObject, newAmount);
			GoTween grow = textObject.transform.scaleTo(0.2f, scale);
			yield return StartCoroutine(grow.waitForCompletion());
		}

		private static void setText(GameObject textObject, string text)
		{
			if (textObject == null)
			{
				return;
			}
			ITextComponent textComponent = textObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
			if (textComponent != null)
			{
				textComponent.text = text;
			}
		}
	}
}
