using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One pack button of the regular coin store: it shows the pack's coins, bonus percentage,
	/// total and price, and a highlight while it is the selected pack.
	/// </summary>
	public class CoinPackButton : MonoBehaviour
	{
		public GameObject coinsTextObj;
		public GameObject percentageTextObj;
		public GameObject totalCoinsTextObj;
		public GameObject priceTextObj;
		public GameObject selectedIndication;

		public string coinPackID { get; private set; }

		public void setCoinPackID(string coinPackID)
		{
			this.coinPackID = coinPackID;
		}

		public void setIsSelected(bool isSelected)
		{
			if (selectedIndication != null)
			{
				selectedIndication.SetActive(isSelected);
			}
		}

		public void setDisplay(string coins, string percentage, string totalCoins, string price)
		{
			setText(coinsTextObj, coins);
			setText(percentageTextObj, percentage);
			setText(totalCoinsTextObj, totalCoins);
			setText(priceTextObj, price);
		}

		/// <summary>
		/// Text objects left unset in the prefab are skipped.
		/// </summary>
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
