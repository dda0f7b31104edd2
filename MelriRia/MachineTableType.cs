namespace MelriRia
{
	/// <summary>
	/// Reel grid layout of a machine; MachineSettings maps each to its MachineTableDimensions.
	/// </summary>
	public enum MachineTableType
	{
		FIVE_BY_FIVE,
		FIVE_BY_FOUR,
		FIVE_BY_FOUR_FRUIT,
		FIVE_BY_FOUR_RAGGED,
		FIVE_BY_FOUR_RAGGED2,
		FIVE_BY_SIX,
		FIVE_BY_THREE,
		MYSTERY_BOX_TABLE,
		SIX_BY_FIVE,
		SIX_BY_FOUR,
		SIX_BY_SIX,
		THREE_BY_FOUR,
		THREE_BY_ONE,
		THREE_BY_THREE,
		TABLE_3X3_CLASSIC_RETRO,
		// The names LineDefinitions and the odds use for the same layouts (rows per reel).
		TABLE_1X3 = THREE_BY_ONE,
		TABLE_2X4X4X4X2 = FIVE_BY_FOUR_FRUIT,
		TABLE_3X3 = THREE_BY_THREE,
		TABLE_3X3X3X7X7X7 = MYSTERY_BOX_TABLE,
		TABLE_3X4X4X4X3 = FIVE_BY_FOUR_RAGGED2,
		TABLE_3X5 = FIVE_BY_THREE,
		TABLE_4X4X4X3X2 = FIVE_BY_FOUR_RAGGED,
		TABLE_4X5 = FIVE_BY_FOUR,
		TABLE_5X5 = FIVE_BY_FIVE,
		TABLE_6X4 = SIX_BY_FOUR,
		TABLE_6X5 = FIVE_BY_SIX,
	}
}
