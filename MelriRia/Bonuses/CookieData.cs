/*
 * Holds a cookie's win amount and type, which only the constructor sets.
 */
using MelriRia;
using UnityEngine;

namespace MelriRia.Bonuses
{
public class CookieData
{
    public CookieData(int winAmount, CookieType type)
    {
        this.type = type;
        this.winAmount = winAmount;
    }

    public CookieType type { get; private set; }

    public int winAmount { get; private set; }
}
}
