using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The fortune frenzy bonus: the player opens a set number of prizes, each drawn from a set
	/// list of values; the score is their sum and the data lists them in the order they open.
	/// </summary>
	public class FortuneFrenzyBonusScoreGenerator : AbstractFixedOptionScoreGenerator
	{
		public const int NUMBER_OF_PICKS = 3;
		public static readonly int[] PRIZE_VALUES = { 25, 50, 75, 100, 150, 200 };

		public class FortuneFrenzyResultData : IBonusResultData
		{
			public List<int> prizes = new List<int>();
		}

		private FortuneFrenzyResultData result;

		public override int GenerateBonusScore()
		{
			result = new FortuneFrenzyResultData();
			int score = 0;
			for (int i = 0; i < NUMBER_OF_PICKS; i++)
			{
				int prize = PRIZE_VALUES[Random.Range(0, PRIZE_VALUES.Length)];
				result.prizes.Add(prize);
				score += prize;
			}
			return score;
		}

		public override IBonusResultData getBonusResultData()
		{
			return result;
		}

		public override Dictionary<string, string> getBonusReportParameters()
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			if (result != null)
			{
				parameters["fortune_frenzy_prizes"] = string.Join(",", result.prizes);
			}
			return parameters;
		}

		public override void Reset()
		{
			result = null;
		}
	}
}
