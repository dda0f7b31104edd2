namespace MelriRia
{
	/// <summary>
	/// Marks a door symbol of the cluedo game. Symbol and Reel are set by the reel once the symbol
	/// is shown, so the door can be framed on the reels.
	/// </summary>
	public class CluedoSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public Symbol Symbol { get; set; }
		public Reel Reel { get; set; }

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.CLUEDO; }
		}
	}
}
