namespace MelriRia
{
    /// <summary>
    /// Data for storing use of FreeSpinOddsTable in the SymbolArray for replay in followUpspin.
    /// plus in the future any other data for this type usage.
    ///
    /// </summary>
    public class OddsTableChangeForFreeSpinsSymbolData: ISideExperienceSymbolData
    {
        /// <summary>
        /// Holds the free-spins odds table chosen for this result so the follow-up spin can replay
        /// it.
        /// </summary>
        public OddsTableChangeForFreeSpinsSymbolData(OddsTableFreeSpinsDefinition pickedTable)
        {
            this.pickedTable = pickedTable;
        }

        /// <summary>
        /// Table to pick overall odds table from for next round of free spins.
        /// </summary>
        /// <value>The picked table.</value>
        public OddsTableFreeSpinsDefinition pickedTable { get; private set; }

        #region implemented abstract members of ISideExperienceSymbolData

        /// <summary>
        /// Side experience data type.
        /// </summary>
        public SideExperienceDataType type
        {
            get
            {
                // Fixed tag that lets readers of the symbol data cast it back to this type.
                return SideExperienceDataType.ODDS_TABLE_CHANGE_DATA;
            }
        }

        #endregion
    }
}
