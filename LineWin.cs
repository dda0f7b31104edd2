using System.Collections.Generic;
using UnityEngine;
using MelriRia;

/// <summary>
/// Win result for a single line.
/// </summary>
public class LineWin : IWin
{
    private WIN_TYPE winType = WIN_TYPE.LINE;
    private long winAmount;

    private List<ISideExperienceResultData> _sideExperienceResultData; 


    /// <summary>
    /// Constructor of the LineWin
    /// </summary>
    /// <param name="winAmount">Winning amount</param>
    public LineWin (long winAmount)
    {
        this.winAmount = winAmount;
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

    #endregion
}
