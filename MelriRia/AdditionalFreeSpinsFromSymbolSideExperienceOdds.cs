using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Weighted table of the free spins one symbol can give. NumberOfFreeSpins[i] is drawn with
	/// weight OddsPerFreeSpins[i]. The server may send new weights; the configured table is the
	/// fallback.
	/// </summary>
	public class AdditionalFreeSpinsFromSymbolSideExperienceOdds : ISideExperienceOdds
	{
		private int[] m_OriginalOddsPerFreeSpins;
		private int[] m_OriginalNumberOfFreeSpins;

		public int[] OddsPerFreeSpins { get; private set; }
		public int[] NumberOfFreeSpins { get; private set; }

		public AdditionalFreeSpinsFromSymbolSideExperienceOdds(int[] oddsPerFreeSpins, int[] numberOfFreeSpins)
		{
			m_OriginalOddsPerFreeSpins = oddsPerFreeSpins;
			m_OriginalNumberOfFreeSpins = numberOfFreeSpins;
			LoadDefaultOdds();
		}

		/// <summary>
		/// Reads "weightedValues": a list of {value, weight} entries, value being the free spins.
		/// Data of another type is ignored; a malformed list restores the configured table.
		/// </summary>
		public void Parse(JSONObject jsonObject)
		{
			if (!jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) || !string.Equals(jsonObject.GetField("type").str, getOddsUniqueName()))
			{
				return;
			}
			if (!jsonObject.hasFieldOfType("weightedValues", JSONObject.Type.ARRAY))
			{
				LogManager.sharedManager.LogError("Could Not Parse Additional Free Spins From Symbol Odds!");
				LoadDefaultOdds();
				return;
			}
			List<JSONObject> valuesArray = jsonObject.GetField("weightedValues").list;
			List<int> odds = new List<int>();
			List<int> freeSpins = new List<int>();
			foreach (JSONObject entry in valuesArray)
			{
				if (!entry.hasFieldOfType("value", JSONObject.Type.NUMBER) || !entry.hasFieldOfType("weight", JSONObject.Type.NUMBER))
				{
					LogManager.sharedManager.LogError("Could Not Parse Additional Free Spins From Symbol Odds!");
					LoadDefaultOdds();
					return;
				}
				freeSpins.Add((int)entry.GetField("value").n);
				odds.Add((int)entry.GetField("weight").n);
			}
			if (odds.Count == 0)
			{
				LoadDefaultOdds();
				return;
			}
			OddsPerFreeSpins = odds.ToArray();
			NumberOfFreeSpins = freeSpins.ToArray();
		}

		private void LoadDefaultOdds()
		{
			OddsPerFreeSpins = (int[])m_OriginalOddsPerFreeSpins.Clone();
			NumberOfFreeSpins = (int[])m_OriginalNumberOfFreeSpins.Clone();
		}

		public string getOddsUniqueName()
		{
			return SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL.ToString();
		}

		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL;
		}

		public string getOddsIdentifier()
		{
			return null;
		}
	}
}
