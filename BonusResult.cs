using System.Collections.Generic;
using MelriRia;

/// <summary>
/// A bonus game won on a spin: the score drawn for it, the pay table multiplier of the bonus symbols,
/// what it paid once played (score times multiplier times line bet), and for fixed-option bonuses
/// their data and report parameters.
/// </summary>
public class BonusResult
{
	public int bonusScore;
	public int bonusMultiplier = 1;
	public long bonusWin;
	public IBonusResultData bonusResultData;
	public Dictionary<string, string> reportParameters = new Dictionary<string, string>();
}
