/*
 * Decides on some spins to turn a few ordinary symbols into wilds before the spin's wins are
 * calculated, and supplies the odds that govern it. ModifyResultSetBeforeCalculation counts spins
 * and asks shouldCalculateSideExperience whether the unmodified grid qualifies. If it does, it
 * tags every cell returned by getResultSymbolsWithinDimensions with a
 * GenieSideExperienceSymbolData, rewrites a random set of non-special cells to WILD and records
 * their old identifiers in that data. GenieSideExperienceOdds holds the trigger probability,
 * cooldown and wild count range, which Parse reads from JSON or defaults supply. canComplete is
 * set when the event fires and cleared by Reset; most other interface members do nothing or return
 * false, zero or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class GenieSideExperience : ISideExperience
	{

		/// <summary>
		/// Handed out by getSideExperinceOddsParser, so parsed or debug odds set through that
		/// reference apply to this instance directly.
		/// </summary>
		GenieSideExperienceOdds odds = new GenieSideExperienceOdds();
		SpinResultsCalcualtor m_resultCalculator;
		int m_numOfLines;
		/// <summary>
		/// Spins since the last triggered event: incremented on every
		/// ModifyResultSetBeforeCalculation call and zeroed only after a trigger, starting at 0 for
		/// a new instance.
		/// </summary>
		int m_coolDownCounter;
		/// <summary>
		/// Symbols that are never turned into wilds; isValidToChange casts a cell's
		/// symbolIdentifier to this enum and checks it against this list.
		/// </summary>
		private List<OddsData.SYMBOLS> specialSymbols = new List<OddsData.SYMBOLS>()
		{
			OddsData.SYMBOLS.WILD,
			OddsData.SYMBOLS.SCATTER,
			OddsData.SYMBOLS.BONUS,
			OddsData.SYMBOLS.MYSTERY_BOX,
			OddsData.SYMBOLS.JACKPOT
		};
		/// <summary>
		/// Set once the wilds are placed and held until Reset, so both completion checks report the
		/// event for that spin.
		/// </summary>
		bool canComplete = false;

		public GenieSideExperience(SpinResultsCalcualtor resultCalculator, int numOfLines)
		{
			m_numOfLines = numOfLines;
			m_resultCalculator = resultCalculator;
		}

		public void onMachineExit()
		{
		}

		public void onApplicationPause(bool isApplicationPaused) {}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public void OnBeforeResultSetOddsGeneration() {}
		public void setCompositeActiveMachines(int[] activeMachinesIDs) {}

		public bool shoudUseAverageBetNextSpin()
		{
			return false;
		}

		public long getAverageBetForNextSpin()
		{
			return 0L;
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) { }

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}

		public bool canCompleteExperience()
		{
			return canComplete;
		}

		public bool canCompleteExperienceInCascade()
		{
			return canComplete;
		}

		public void onSpinEnded(ISpinResult spinResult)
		{
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		public long getReward()
		{
			return 0L;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false) { }

		public void SetOddsData(List<OddsData> oddsData)
		{ 
		}

		public void Reset()
		{
			canComplete = false;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet,long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			// Counted before the eligibility check so that skipped spins still advance the
			// cooldown; with the default cooldown of 65, the first possible trigger is on the 65th
			// call.
			m_coolDownCounter++;

			if (!shouldCalculateSideExperience(stickyWilds, resultSet))
			{
				return;
			}
			// Flat pool of all cells; each picked cell is removed from it, so no cell is chosen
			// twice.
			List<ResultSymbolData> resultSymbols = new List<ResultSymbolData>();
			ResultSymbolData[][] symbolsArray =  resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			// Unity's integer Random.Range excludes the maximum, so the defaults 4 and 6 yield 4
			// or 5 wilds.
			int numOfWilds = UnityEngine.Random.Range(odds.minNumOfWildsToChange, odds.maxNumOfWildsToChange);
			int origNumOfWildsToChange = numOfWilds;
			for (int reelIndex = 0; reelIndex < symbolsArray.Length; reelIndex++)
			{
				for (int rowsIndex = 0; rowsIndex < symbolsArray[reelIndex].Length; rowsIndex++)
				{
					resultSymbols.Add(symbolsArray[reelIndex][rowsIndex]);
					// Every cell gets a genie record, not only the changed ones: the director
					// gathers all of them for the affected-symbol animation, and the Find below
					// depends on the record being present.
					symbolsArray[reelIndex][rowsIndex].AddSideExperienceData(new GenieSideExperienceSymbolData());
				}
			}
			resultSet.AddSideExperienceResultData(new GenieSideExperienceResultData());

			while (numOfWilds > 0)
			{
				// Draws cells until the requested number of valid ones has been converted; special
				// symbols are drawn and discarded without counting.
				ResultSymbolData currentSymbol = resultSymbols[UnityEngine.Random.Range(0, resultSymbols.Count)];
				resultSymbols.Remove(currentSymbol);
				if (isValidToChange(currentSymbol))
				{
					string origItemIdentifier = currentSymbol.itemIdentifier;
					int origSymbolIdentifier = currentSymbol.symbolIdentifier;
					// Both the text identifier and the numeric id are rewritten so later
					// calculation treats the cell as a wild; the originals go into the cell's
					// genie record, which also flags it as changed.
					currentSymbol.itemIdentifier = "WILD";
					currentSymbol.symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
					GenieSideExperienceSymbolData sideExperienceData = (GenieSideExperienceSymbolData)currentSymbol.sideExperiences.Find(x => x.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE);
					sideExperienceData.initSymbolData(origItemIdentifier, origSymbolIdentifier);
					numOfWilds--;
				}
			}
			m_coolDownCounter = 0;

			// Reports the planned wild count, which equals the number placed once the loop has
			// exited.
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("GENIE_EVENT", new Dictionary<string,string>(){{"numberOfWilds", origNumOfWildsToChange.ToString()}});

			canComplete = true;
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
		}


		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{ 
		}

		public void OnAddedFreeSpins(int freeSpins)
		{
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return odds;
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult) {}
		public void OnAddBonusToSpinResult(ISpinResult spinResult) {}

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols) { }

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			return false;
		}

		public long getNewBet(long bet)
		{
			return 0L;
		}

		#region Private Methods

		private bool isValidToChange(ResultSymbolData resultSymbolData)
		{
			return !specialSymbols.Contains((OddsData.SYMBOLS)resultSymbolData.symbolIdentifier);
		}

		/// <summary>
		/// The cheapest checks run first: the random draw, then the sticky-wild and cooldown gates.
		/// With the default odds of 0.00769, about 0.77% of otherwise eligible spins pass the draw.
		/// </summary>
		private bool shouldCalculateSideExperience(bool stickyWilds, ResultSet resultSet)
		{
			if (UnityEngine.Random.Range(0f, 1f) > odds.ExperienceDisplayOdds) { return false; }
			if (stickyWilds) { return false; }
			if (m_coolDownCounter < odds.spinsCoolDown) { return false; }

			// Evaluates the unmodified grid at a bet of 1 with fresh threshold and jackpot objects
			// only to see whether it already pays; any win, bonus, jackpot, scatter or
			// side-experience win cancels the event.
			SpinResult spinResult = m_resultCalculator.calculate(resultSet, 1, m_numOfLines, 0, new WinThresholdConfiguration(), new Jackpot(1, 1, 1), resultSet.SackWin);
			if (spinResult.hasBonus || spinResult.hasJackpot || spinResult.hasScatter || spinResult.winAmount > 0) { return false; }
			if (spinResult.sideExperincesWins > 0) { return false; }

			// A grid that already shows a WILD item identifier is also excluded.
			ResultSymbolData[][] symbolsArray = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			for (int reelIndex = 0; reelIndex < symbolsArray.Length; reelIndex++)
			{
				for (int rowsIndex = 0; rowsIndex < symbolsArray[reelIndex].Length; rowsIndex++)
				{
					if (symbolsArray[reelIndex][rowsIndex].itemIdentifier == "WILD") { return false; }
				}
			}
			return true;
		}
		#endregion
	}

	/// <summary>
	/// Trigger settings for the genie event. The live display odds and cooldown can be swapped to
	/// debug values and back, with the original* fields as the saved copy; the wild count range has
	/// no saved copy.
	/// </summary>
	class GenieSideExperienceOdds : ISideExperienceOdds,ISideExperienceOddsDebug
	{

		float originalExperienceDisplayOdds;

		int originalspinsCoolDown;

		float m_experienceDisplayOdds;

		int m_spinsCoolDown;

		int m_minNumOfWildsToChange;

		int m_maxNumOfWildsToChange;

		public GenieSideExperienceOdds()
		{
			LoadDefaultOdds();
		}

		public int minNumOfWildsToChange
		{
			get { return m_minNumOfWildsToChange; }
			set { m_minNumOfWildsToChange = value; }
		}

		public int maxNumOfWildsToChange
		{
			get { return m_maxNumOfWildsToChange; }
		}

		public float ExperienceDisplayOdds
		{
			get { return m_experienceDisplayOdds; }
			set { m_experienceDisplayOdds = value; }
		}

		public int spinsCoolDown
		{
			get { return m_spinsCoolDown; }
			set { m_spinsCoolDown = value; }
		}

		/// <summary>
		/// Reads values only when the JSON type string matches the GENIE_SIDE_EXPERIENCE name;
		/// otherwise nothing changes and nothing is logged. Cooldown and display odds land in the
		/// original* fields first and become live only if all four fields were present, while the
		/// wild counts are written directly. Numbers are truncated to int, so 4.9 becomes 4.
		/// </summary>
		public void Parse(JSONObject jsonObject)
		{
			bool shouldLoadDefault = false;
			if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) && string.Equals(jsonObject.GetField("type").str, getOddsUniqueName()))
			{

				if (jsonObject.hasFieldOfType("spinsCoolDown", JSONObject.Type.NUMBER))
				{
					originalspinsCoolDown = (int)jsonObject.GetField("spinsCoolDown").f;
				}
				else
				{
					shouldLoadDefault = true;
				}

				if (jsonObject.hasFieldOfType("ExperienceDisplayOdds", JSONObject.Type.NUMBER))
				{
					originalExperienceDisplayOdds = jsonObject.GetField("ExperienceDisplayOdds").f;
				}
				else
				{
					shouldLoadDefault = true;
				}

				if (jsonObject.hasFieldOfType("minNumOfWildsToChange", JSONObject.Type.NUMBER))
				{
					m_minNumOfWildsToChange = (int)jsonObject.GetField("minNumOfWildsToChange").f;
				}
				else
				{
					shouldLoadDefault = true;
				}

				if (jsonObject.hasFieldOfType("maxNumOfWildsToChange", JSONObject.Type.NUMBER))
				{
					m_maxNumOfWildsToChange= (int)jsonObject.GetField("maxNumOfWildsToChange").f;
				}
				else
				{
					shouldLoadDefault = true;
				}
			}
			// One missing field discards the whole set: defaults overwrite the live values and
			// both wild counts, while the original* fields keep whatever was parsed.
			if(shouldLoadDefault)
			{
				LogManager.sharedManager.LogError("Could Not Parse Genie Odds!");
				LoadDefaultOdds();	
			}
			else if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) && string.Equals(jsonObject.GetField("type").str, getOddsUniqueName()))
			{
				// Reached only for a matching type with all four fields present; it publishes the
				// parsed cooldown and display odds.
				m_experienceDisplayOdds = originalExperienceDisplayOdds;
				m_spinsCoolDown = originalspinsCoolDown;
			}
		}

		public string getOddsUniqueName()
		{
			return SideExperienceDataType.GENIE_SIDE_EXPERIENCE.ToString();
		}

		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.GENIE_SIDE_EXPERIENCE;
		}

		public string getOddsIdentifier()
		{
			return null;
		}

		/// <summary>
		/// Saves the live values as originals before forcing frequent triggers, so that
		/// ResetOddsToOriginal can restore them; a second call in a row would save the debug values
		/// instead.
		/// </summary>
		public void SetOddsToDebug()
		{
			originalExperienceDisplayOdds = m_experienceDisplayOdds;
			originalspinsCoolDown = m_spinsCoolDown;
			m_experienceDisplayOdds = 0.8f;
			m_spinsCoolDown = 1;
		}

		public void ResetOddsToOriginal()
		{
			m_spinsCoolDown = originalspinsCoolDown;
			m_experienceDisplayOdds = originalExperienceDisplayOdds;
		}

		/// <summary>
		/// The constructor also calls this, so an instance that is never parsed triggers with these
		/// values.
		/// </summary>
		void LoadDefaultOdds()
		{
			m_experienceDisplayOdds = 0.00769f;
			m_spinsCoolDown = 65;
			m_minNumOfWildsToChange = 4;
			m_maxNumOfWildsToChange = 6;
		}
	}
}
