/*
 * Carries the reward computed when the puzzle is completed; it is attached to the result set and
 * tagged with the puzzle data type.
 */
namespace MelriRia
{
	public class PuzzleSideExperienceResultData : ISideExperienceResultData
	{
		public PuzzleSideExperienceResultData(long reward)
		{
			this.reward = reward;
		}

		public long reward { get; private set; }

	    #region implemented abstract members of ISideExperienceResultData

	    public SideExperienceDataType type {
	        get {
	            return SideExperienceDataType.PUZZLE_EXPERIENCE;
	        }
	    }

	    #endregion
	}
}
