/*
 * Slot machine configuration in which every property is read-only except the machine tag. It
 * covers feature switches, gamble payout, type and calculation choices, line count, tax
 * percentage, jackpot, bonus, scatter, table and symbol configurations, sound flags and win
 * screens. Its methods give possible bets, table dimensions and a tall-wilds check, and handle
 * serialization.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public interface IMachineSettings
	{
		string MACHINE_TAG { get; set; }
		bool SHOULD_AUTO_RAISE_BET { get; }
		bool SHOULD_SPIN_ON_MAX_BET_PRESSED { get; }
		bool ENABLE_GAMBLE { get; }
		float CONSTANT_GAMBLE_PAYOUT { get; }
		bool ENABLE_STICKY_WILDS { get; }
		bool ENABLE_STOP_SPIN { get; }
		bool ENABLE_FLYING_SACK { get; }
		bool ENABLE_LINE_CONTROL { get; }
		int LOWEST_BONUS_DENOMINATION { get; }
		List<MachineSettings> MACHINE_SETTINGS_LIST { get; }
		MachineType MACHINE_TYPE { get; }
		CurrencyType CURRENCY_TYPE { get; }
		CalculationType CALCULATION_TYPE { get; }
		CascadeType CASCADE_TYPE { get; }
		LineQuantity NUMBER_OF_LINES { get; }
		double FEATURE_TAX_PERCENTAGE { get; }
		JackpotConfiguration JACKPOT_CONFIGURATION { get; }
		HeightConfiguration HEIGHT_CONFIGURATION { get; }
		SpecialEffectsConfiguration SpecialEffects { get; }
		BonusConfiguration BONUS_CONFIGURATION { get; }
		ScatterConfiguration SCATTER_CONFIGURATION { get; }
		MachineTableType MACHINE_TABLE_TYPE { get; }
		/// <summary>
		/// Table dimensions are available both from this property and from
		/// GetMachineTableDimensions.
		/// </summary>
		MachineTableDimensions MACHINE_TABLE_DIMENSIONS { get; }
		List<int> SYMBOL_ODDS_LIST { get; }
		SymbolSpritesDefinitions SYMBOL_SPRITES_DEFINITIONS { get; }
		SymbolGeneratedGraphicPrefabDefinitions SYMBOL_GENERATED_GRAPHIC_PREFAB_DEFINATIONS { get; }
		SymbolsStopDefinitions SYMBOL_STOP_DEFINITIONS { get; }
		bool HAS_REAL_SPIN_SOUND { get; }
		bool HAS_SCATTER_SOUND { get; }
		bool HAS_SPIN_START_SOUND { get; }
		bool HAS_SCATTER_BUILD_UP { get; }
		WinScreensDefinitions WIN_SCREENS_DEFINITIONS { get; }
		/// <summary>
		/// Bets come back as a list of ints for a player level and the machine's minimum bet.
		/// </summary>
		List<int> GetPossibleBets(int level, int machineMinimumBet);
		MachineTableDimensions GetMachineTableDimensions();
		bool IsTallWilds();
		/// <summary>
		/// Serialize and Deserialize take no arguments and return nothing, so they can only work on
		/// the settings object's own state.
		/// </summary>
		void Serialize();
		void Deserialize();
		bool HAS_FIVE_OF_A_KIND_SCREEN { get; }
		string FIVE_OF_A_KIND_PREFAB_NAME { get; }
		bool LIMIT_NUMBER_OF_SPECIAL_SYMBOLS { get; }
		bool HAS_PREVIEW_SCREEN { get; }
		bool ADD_EXPERINCE_DURING_FREE_SPINS { get; }
	}
}
