using System;

namespace MelriRia
{
	/// <summary>
	/// A machine's bonus game settings: whether it has one, the range of the bonus score drawn when it
	/// is won, or the fixed-option bonus whose generator draws the score instead.
	/// </summary>
	[Serializable]
	public class BonusConfiguration
	{
		public bool hasBonus = false;
		public int minBonusValue = BonusScoreGenerator.MIN_SCORE_MULTIPLYIER;
		public int maxBonusValue = BonusScoreGenerator.MAX_SCORE_MULTIPLYIER;
		public bool fixedOptionBonus = false;
		public FixedOptionBonusType fixedOptionBonusType;
	}
}
