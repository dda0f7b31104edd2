namespace MelriRia
{
	/// <summary>
	/// Hands a bonus game the results generator of the kind it asks for. Each call builds a new
	/// generator, since some keep per-request settings (strip length requests, levels).
	/// </summary>
	public static class BonusResultsGeneratorFactory
	{
		public enum BonusResultsGeneratorType
		{
			LimitedLength,
			LimitedLengthWithLevels,
			LimitedLengthWithBucketFilling,
			UnlimitedLengthWithInventory,
			FixedLength,
		}

		public static IBonusResultsGenerator GetResultsGenerator(BonusResultsGeneratorType type)
		{
			switch (type)
			{
				case BonusResultsGeneratorType.LimitedLengthWithLevels:
					return new LimitedLengthWithLevelsBonusResultsGenerator();
				case BonusResultsGeneratorType.LimitedLengthWithBucketFilling:
					return new LimitedLengthBucketFillingBonusResultsGenerator();
				case BonusResultsGeneratorType.UnlimitedLengthWithInventory:
					return new UnlimitedLengthWithInventoryBonusResultsGenerator();
				case BonusResultsGeneratorType.FixedLength:
					return new FixedLengthBonusResultGenerator();
				default:
					return new LimitedLengthBonusResultsGenerator();
			}
		}
	}
}
