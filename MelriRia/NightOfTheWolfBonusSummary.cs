using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The summary screen shown at the end of a pick bonus: the rewards collected, the multiplier
	/// they were raised by (none when it is 0), the bet they are paid at and the total win. The
	/// owner listens to the collect button to close it.
	/// </summary>
	public class NightOfTheWolfBonusSummary : MonoBehaviour
	{
		public tk2dUIItem collect;

		public GameObject multiplierTextObject;
		public GameObject rewardTextObject;
		public GameObject winTextObject;
		public GameObject betTextObject;

		public int multiplier { get; private set; }
		public long totalReward { get; private set; }
		public long totalWin { get; private set; }
		public long averageBet { get; private set; }

		public void runSummary(int multiplier, long totalReward, long totalWin, long averageBet)
		{
			this.multiplier = multiplier;
			this.totalReward = totalReward;
			this.totalWin = totalWin;
			this.averageBet = averageBet;

			if (multiplierTextObject != null)
			{
				multiplierTextObject.SetActive(multiplier > 0);
				setText(multiplierTextObject, "x" + multiplier);
			}
			setText(rewardTextObject, Tools.getNumericFormatString(totalReward));
			setText(betTextObject, Tools.getNumericFormatString(averageBet));
			setText(winTextObject, Tools.getNumericFormatString(totalWin));
		}

		private void setText(GameObject textObject, string text)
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
