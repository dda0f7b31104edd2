using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The roulette bonus: the wheel's slices hold set scores and one slice is drawn; the data
	/// tells the wheel which slice to stop on.
	/// </summary>
	public class RoulletteScoreGenerator : AbstractFixedOptionScoreGenerator
	{
		/// <summary>
		/// The wheel's slices in order, within the bonus score range of 75 to 625.
		/// </summary>
		public static readonly int[] SLICE_SCORES = { 75, 100, 150, 200, 250, 300, 400, 625 };

		public class RouletteResultData : IBonusResultData
		{
			public int sliceIndex;
			public int score;
		}

		private RouletteResultData result;

		public override int GenerateBonusScore()
		{
			int index = Random.Range(0, SLICE_SCORES.Length);
			result = new RouletteResultData();
			result.sliceIndex = index;
			result.score = SLICE_SCORES[index];
			return result.score;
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
				parameters["roulette_slice"] = result.sliceIndex.ToString();
			}
			return parameters;
		}

		public override void Reset()
		{
			result = null;
		}
	}
}
