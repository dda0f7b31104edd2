using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Odds of a side experience that are plain numbers (a chance, a multiplier, a count). Each value
	/// starts at the experience's default; the server's entry of the experience (its "type" is the
	/// unique name) may replace any of them by a number field of the same name. A value missing from
	/// the entry keeps its default.
	/// </summary>
	public class SideExperienceValueOdds : ISideExperienceOdds
	{
		private readonly SideExperienceDataType m_DataType;
		private readonly string m_UniqueName;
		private readonly Dictionary<string, float> m_Defaults;
		private readonly Dictionary<string, float> m_Values;

		public SideExperienceValueOdds(SideExperienceDataType dataType, Dictionary<string, float> defaults)
			: this(dataType, dataType.ToString(), defaults)
		{
		}

		public SideExperienceValueOdds(SideExperienceDataType dataType, string uniqueName, Dictionary<string, float> defaults)
		{
			m_DataType = dataType;
			m_UniqueName = uniqueName;
			m_Defaults = new Dictionary<string, float>(defaults);
			m_Values = new Dictionary<string, float>(defaults);
		}

		/// <summary>The current value of one of the experience's odds.</summary>
		public float get(string name)
		{
			return m_Values[name];
		}

		/// <summary>True with the chance (0..1) held under the name.</summary>
		public bool roll(string name)
		{
			return UnityEngine.Random.value < m_Values[name];
		}

		/// <summary>
		/// Reads the values the entry holds. An entry of another experience is ignored; a parse starts
		/// from the defaults, so a value the server dropped does not keep an older server value.
		/// </summary>
		public void Parse(JSONObject jsonObject)
		{
			if (jsonObject == null || !jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) || jsonObject.GetField("type").str != m_UniqueName)
			{
				return;
			}
			foreach (KeyValuePair<string, float> entry in m_Defaults)
			{
				m_Values[entry.Key] = jsonObject.hasFieldOfType(entry.Key, JSONObject.Type.NUMBER) ? (float)jsonObject.GetField(entry.Key).n : entry.Value;
			}
		}

		public string getOddsUniqueName()
		{
			return m_UniqueName;
		}

		public SideExperienceDataType getDataType()
		{
			return m_DataType;
		}

		public string getOddsIdentifier()
		{
			return null;
		}
	}
}
