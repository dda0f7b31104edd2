using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Grays out jackpot symbols that landed while the bet per line is below the machine's jackpot
	/// minimum, so the player sees they cannot win the jackpot.
	/// </summary>
	public class ReelJackpotEligibilitySideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;

		public ReelJackpotEligibilitySideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			if (symbol == null || symbolData == null)
			{
				return;
			}
			JackpotEligibilitySideExperienceSymbolData eligibility = symbolData.sideExperiences.Find(x => x.type == SideExperienceDataType.JACKPOT_ELIGIBILITY) as JackpotEligibilitySideExperienceSymbolData;
			// A jackpot symbol landing on a bet below the jackpot minimum is shown grayed out.
			if (eligibility != null && !eligibility.IsEligible && symbolData.symbolIdentifier == (int)OddsData.SYMBOLS.JACKPOT)
			{
				symbol.GrayOutSprite();
			}
		}

		public override void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings)
		{
			HandleResultSymbol(animationSymbol, resultSymbolData);
		}
	}
}
