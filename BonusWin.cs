using System.Collections.Generic;
using UnityEngine;
using MelriRia;

/// <summary>
/// Win result for a bonus game, holding its score, multiplier and result data.
/// </summary>
public class BonusWin : IWin
{
    private WIN_TYPE winType = WIN_TYPE.BONUS;
    private long winAmount;

    private int score;

    private int multiplyer;

    private IBonusResultData bonusResultData;

	private List<ISideExperienceResultData> _sideExperienceResultData; 



    /// <summary>
    /// Constructor of the BonusWin
    /// </summary>
    /// <param name="winAmount">Winning amount</param>
    /// <param name="score">Bonus game score</param>
    /// <param name="multiplyer">Bonus game multiplyer</param>
    /// <param name="bonusResultData">Bonus game result data (card indexes)</param>
    public BonusWin (long winAmount, int score, int multiplyer, IBonusResultData bonusResultData, bool hasWinningSymbolsCombination = true)
    {
        this.winAmount = winAmount;
        this.score = score;
        this.multiplyer = multiplyer;
        this.bonusResultData = bonusResultData;
		HasWinningSymbolsCombination = hasWinningSymbolsCombination;
    }

    /// <summary>
    /// Returns the Bonus game score
    /// </summary>
    public int getBonusScore ()
    {
        return score;
    }

    /// <summary>
    /// Returns the Bonus game multiplyer 
    /// </summary>
    public int getBonusMultiplyer ()
    {
        return multiplyer;
    }

    /// <summary>
    /// Returns the Bonus game result data (card indexes)
    /// </summary>
    public IBonusResultData getBonusResultData ()
    {
        return bonusResultData;
    }

    #region IWin

    /// <summary>
    /// An Enum value that tells the type of the win
    /// </summary>
    public WIN_TYPE getWinType ()
    {
        return winType;
    }

    public long getWinAmount ()
    {
        return winAmount;
    }

	/// <summary>
	/// Can only be set through the constructor.
	/// </summary>
	public bool HasWinningSymbolsCombination {
		get;
		private set;
	}
    #endregion

	/// <summary>
	/// Null until it is assigned from outside.
	/// </summary>
	public List<ISideExperienceResultData> SideExperienceResultData {
		get {
			return _sideExperienceResultData;
		}
		set {
			_sideExperienceResultData = value;
		}
	}


}
