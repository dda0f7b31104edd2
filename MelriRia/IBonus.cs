using System;

namespace MelriRia
{
	/// <summary>
	/// A bonus game: set up with the machine's resources, bonus denomination and pre-drawn data, then
	/// played for a score; onBonusEnd gets the score reached.
	/// </summary>
	public interface IBonus
	{
		bool ShouldShowInstructions { get; set; }
		void SetResourceRequestTag(string resourceRequestTag);
		void SetBonusDenominator(int bonusDenominator);
		void SetupBonus(IBonusResultData bonusResultData);
		void StartBonus(int scoreAmount, Action<int> onBonusEnd);
	}
}
