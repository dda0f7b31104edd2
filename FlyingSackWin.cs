/*
 * Holds a flying-sack win: the amount and SackWinType are fixed at construction, and the IWin type
 * is always FLYING_SACK. The side experience result data stays null until it is assigned through
 * the property.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class FlyingSackWin : IWin
{
    private SackWinType sackWinType;
    private long winAmount;

    private List<ISideExperienceResultData> _sideExperienceResultData; 



    /// <summary>
    /// Constructor of the FlyingSackWin
    /// </summary>
    public FlyingSackWin (long winAmount, SackWinType sackWinType)
    {
        this.sackWinType = sackWinType;
        this.winAmount = winAmount;
    }

    #region IWin

    /// <summary>
    /// An Enum value that tells the type of the win
    /// </summary>
    public WIN_TYPE getWinType ()
    {
        // The type comes from a constant rather than a field, so no constructor argument can
        // change it.
        return WIN_TYPE.FLYING_SACK;
    }

    public SackWinType getSackWinType ()
    {
        return sackWinType;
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
