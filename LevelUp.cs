using System.Collections.Generic;
using UnityEngine;
using MelriRia;

/// <summary>
/// Win result for a level-up.
/// </summary>
public class LevelUp : IWin
{
    private WIN_TYPE winType;
    private long winAmount;

    private List<ISideExperienceResultData> _sideExperienceResultData; 


    /// <summary>
    /// Constructor of the LevelUp
    /// </summary>
    /// <param name="winAmount">Winning amount</param>
    public LevelUp (long winAmount)
    {
        this.winAmount = winAmount;
        // The type is set in the constructor, not in the field.
        this.winType = WIN_TYPE.LEVEL_UP;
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
