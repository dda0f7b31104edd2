using System.Collections.Generic;
using UnityEngine;
using MelriRia;


/// <summary>
/// Win result that carries the big-win type alongside the amount.
/// </summary>
public class BigWin : IWin
{
    private WIN_TYPE winType = WIN_TYPE.BIG_WIN;
    private long winAmount;

    private BIG_WIN_TYPE bigWinType;

	/// <summary>
	/// Empty until set from outside; readers must allow for null.
	/// </summary>
	private List<ISideExperienceResultData> _sideExperienceResultData; 


    /// <summary>
    /// Constructor of the BigWin
    /// </summary>
    public BigWin (long winAmount, BIG_WIN_TYPE bigWinType)
    {
        this.winAmount = winAmount;
        this.bigWinType = bigWinType;
    }

    /// <summary>
    /// An Enum value that tells the type of the big win
    /// </summary>
    public BIG_WIN_TYPE getBigWinType ()
    {
        return bigWinType;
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


  
	public List<ISideExperienceResultData> SideExperienceResultData {
		get {
			return _sideExperienceResultData;
		}
		set {
			_sideExperienceResultData = value;
		}
	}


    #endregion
}
