using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One slice of the pay wheel: shows its reward (a bet multiplier as the credits it pays at the
	/// bet, or a number of free spins) and pulses when the wheel stops on it.
	/// </summary>
	public class PayWheelSlice : MonoBehaviour
	{
		public GameObject rewardTextObject;
		public GameObject winGlow;

		public RewardFromSymbolSideExperience.RewardProperty reward { get; private set; }

		public void init(RewardFromSymbolSideExperience.RewardProperty reward, int bet)
		{
			this.reward = reward;
			if (winGlow != null)
			{
				winGlow.SetActive(false);
			}
			if (rewardTextObject == null)
			{
				return;
			}
			ITextComponent rewardText = rewardTextObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
			if (rewardText == null)
			{
				return;
			}
			if (reward.type == RewardFromSymbolSideExperience.RewardType.BET_MULTIPLIER)
			{
				rewardText.text = Tools.getNumericFormatString((long)bet * reward.Value);
			}
			else
			{
				rewardText.text = reward.Value + " FREE SPINS";
			}
		}

		/// <summary>
		/// Lights the slice and scales it up and back over the given time.
		/// </summary>
		public void playWinAnimation(float duration)
		{
			if (winGlow != null)
			{
				winGlow.SetActive(true);
			}
			Vector3 startScale = transform.localScale;
			GoTweenChain chain = new GoTweenChain();
			chain.append(transform.scaleTo(duration / 2f, startScale * 1.2f));
			chain.append(transform.scaleTo(duration / 2f, startScale));
			chain.play();
		}
	}
}
