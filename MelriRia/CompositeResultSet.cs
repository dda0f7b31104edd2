using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The grids of a composite machine, one result set per inner machine (in the order of the spin
	/// services), plus the side experience data that belongs to the whole composite machine.
	/// </summary>
	public class CompositeResultSet
	{
		public List<ResultSet> resultSets = new List<ResultSet>();
		private List<ISideExperienceResultData> sideExperiencesResultData = new List<ISideExperienceResultData>();

		public void AddSideExperienceResultData(ISideExperienceResultData sideExperienceResultData)
		{
			sideExperiencesResultData.Add(sideExperienceResultData);
		}

		public List<ISideExperienceResultData> GetSideExperiencesResultData()
		{
			return sideExperiencesResultData;
		}
	}
}
