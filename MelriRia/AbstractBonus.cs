using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Base of every bonus game component. The machine (or a picker bonus) finds it on the bonus
	/// prefab, hands it the machine's resource tag and lowest bonus denomination, the pre-drawn data
	/// if any, and then starts it with the score to play out; the game reports its win through the
	/// callback given to StartBonus.
	/// </summary>
	public abstract class AbstractBonus : MonoBehaviour, IBonus
	{
		/// <summary>
		/// Tag of the machine whose bundle holds this bonus's resources. Empty (the untagged lookup)
		/// until the machine sets it, since a picker bonus loads its game in Awake, before that.
		/// </summary>
		protected string resourceRequestTag = string.Empty;

		/// <summary>
		/// Smallest unit the bonus score is split into (the machine's LOWEST_BONUS_DENOMINATION).
		/// </summary>
		public int LOWEST_BONUS_DENOMINATOR = 1;

		public bool ShouldShowInstructions { get; set; }

		public void SetResourceRequestTag(string resourceRequestTag)
		{
			this.resourceRequestTag = resourceRequestTag;
		}

		public void SetBonusDenominator(int bonusDenominator)
		{
			LOWEST_BONUS_DENOMINATOR = bonusDenominator;
		}

		/// <summary>
		/// Only fixed-option bonuses get pre-drawn data; the others draw their own results.
		/// </summary>
		public virtual void SetupBonus(IBonusResultData bonusResultData)
		{
		}

		public abstract void StartBonus(int scoreAmount, Action<int> onBonusEnd);

		/// <summary>
		/// A skill bonus pays what the player earns in play rather than the drawn score.
		/// </summary>
		public virtual BonusType getBonusType()
		{
			return BonusType.LUCK;
		}
	}
}
