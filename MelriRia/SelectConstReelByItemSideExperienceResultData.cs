namespace MelriRia
{
    /// <summary>
    /// Select const reel by item side experience result data.
    /// </summary>
    public class SelectConstReelByItemSideExperienceResultData : ISideExperienceResultData
    {
		/// <summary>
		/// The is in free spins.
		/// </summary>
		public bool isInFreeSpins;
        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.SELECT_CONST_REEL; }
        }

		/// <summary>
		/// The side experience always sets this to true when a scatter lands, whether or not the
		/// spin is a free spin.
		/// </summary>
		public SelectConstReelByItemSideExperienceResultData(bool isInFreeSpins){
			this.isInFreeSpins = isInFreeSpins;
		}
    }
}
