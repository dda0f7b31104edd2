using MelriRia;
using UnityEngine;

/// <summary>
/// Puts a blank between the symbols of every reel, as on classic reel strips: on each reel every
/// other cell of the drawn grid becomes the blank symbol. Whether a reel starts with a blank or
/// with a symbol is drawn per reel with firstSymbolBlankOnReelOdds. A blank has no symbol type
/// (-1), so it never takes part in a win.
/// </summary>
public class BlankSymbolsPadding : SideExperienceHooks
{
    private string m_BlankItemIdentifier;
    private float m_FirstSymbolBlankOnReelOdds;

    public BlankSymbolsPadding(string blankItemIdentifier, float firstSymbolBlankOnReelOdds)
    {
        m_BlankItemIdentifier = blankItemIdentifier;
        m_FirstSymbolBlankOnReelOdds = firstSymbolBlankOnReelOdds;
    }

    public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool isCascade, bool isFreeSpin, long bet, int currentFreeSpins)
    {
        ResultSymbolData[][] symbols = resultSet.actualSymbols;
        for (int reel = 0; reel < symbols.Length; reel++)
        {
            bool startsWithBlank = Random.value < m_FirstSymbolBlankOnReelOdds;
            for (int row = 0; row < symbols[reel].Length; row++)
            {
                bool isBlankRow = (row % 2 == 0) == startsWithBlank;
                if (isBlankRow)
                {
                    symbols[reel][row] = new ResultSymbolData(m_BlankItemIdentifier, -1, null);
                }
            }
        }
    }
}
