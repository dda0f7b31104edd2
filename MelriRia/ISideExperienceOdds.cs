namespace MelriRia
{
	/// <summary>
	/// Reads a side experience's own odds from the odds JSON; the odds service finds the part by the
	/// parser's identifier.
	/// </summary>
	public interface ISideExperienceOdds
	{
		void Parse(JSONObject jsonObject);
		string getOddsUniqueName();
		SideExperienceDataType getDataType();
		string getOddsIdentifier();
	}
}
