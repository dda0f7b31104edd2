using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Enforce reel state: the server's odds may hold a reel state (the item identifier of every cell,
	/// reel by reel) and the chance (0..1) that a spin lands on it. A spin that draws it shows that
	/// state instead of the generated one, and the enforced grid rides on the result
	/// (EnforceReelStateResultData). Without a state in the odds nothing changes.
	/// </summary>
	public class EnforceReelStateSideExperience : SideExperienceHooks
	{
		/// <summary>Reads "chance" and "reels" (an array of reels, each an array of item identifiers).</summary>
		public class EnforceReelStateSideExperienceOdds : ISideExperienceOdds
		{
			public float chance { get; private set; }
			public string[][] reels { get; private set; }

			public void Parse(JSONObject jsonObject)
			{
				chance = 0f;
				reels = null;
				if (jsonObject.hasFieldOfType("chance", JSONObject.Type.NUMBER))
				{
					chance = (float)jsonObject.GetField("chance").n;
				}
				if (jsonObject.hasFieldOfType("reels", JSONObject.Type.ARRAY))
				{
					List<JSONObject> reelsList = jsonObject.GetField("reels").list;
					reels = new string[reelsList.Count][];
					for (int i = 0; i < reelsList.Count; i++)
					{
						reels[i] = new string[reelsList[i].list.Count];
						for (int j = 0; j < reels[i].Length; j++)
						{
							reels[i][j] = reelsList[i].list[j].str;
						}
					}
				}
			}

			public string getOddsUniqueName()
			{
				return SideExperienceDataType.ENFORCE_REEL_STATE.ToString();
			}

			public SideExperienceDataType getDataType()
			{
				return SideExperienceDataType.ENFORCE_REEL_STATE;
			}

			public string getOddsIdentifier()
			{
				return null;
			}
		}

		private MachineSettings m_MachineSettings;
		private EnforceReelStateSideExperienceOdds m_Odds = new EnforceReelStateSideExperienceOdds();

		public EnforceReelStateSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			if (m_Odds.reels == null || UnityEngine.Random.value >= m_Odds.chance)
			{
				return;
			}
			ResultSymbolData[][] symbols = resultSet.actualSymbols;
			// Cells the state does not name (a shorter reel or fewer reels) keep their drawn symbol.
			for (int reel = 0; reel < symbols.Length && reel < m_Odds.reels.Length; reel++)
			{
				for (int row = 0; row < symbols[reel].Length && row < m_Odds.reels[reel].Length; row++)
				{
					SymbolDimensions dimensions = m_MachineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(m_Odds.reels[reel][row]);
					if (dimensions != null)
					{
						symbols[reel][row].setSymbolDimensions(dimensions);
					}
				}
			}
			var resultData = new EnforceReelStateResultData();
			resultData.resultSet = resultSet.Clone();
			resultSet.AddSideExperienceResultData(resultData);
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
