using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Draws a fixed-option bonus in advance: its score, the data the bonus game plays out and the
	/// parameters reported with it. Reset clears the draw for the next bonus.
	/// </summary>
	public abstract class AbstractFixedOptionScoreGenerator
	{
		public abstract int GenerateBonusScore();

		public abstract IBonusResultData getBonusResultData();

		public abstract Dictionary<string, string> getBonusReportParameters();

		public abstract void Reset();
	}
}
