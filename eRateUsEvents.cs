/*
 * Enum of event kinds: big, bonus and jackpot wins, purchases, general, and first collect or
 * purchase.
 */
using UnityEngine;

public enum eRateUsEvents
{
    BIG_WIN,
    BONUS_WIN,
    JACKPOT_WIN,
    PURCHASE,
    GENERAL,
    FIRST_TIME_FREE_COLLECT_OR_FIRST_PURCHASE
}
