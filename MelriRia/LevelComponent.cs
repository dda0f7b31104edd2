/*
 * Static helpers that answer level and bet questions for a player. They work out the score a level
 * needs, whether the player has reached it, the coin bonus for levelling up, and which bets unlock
 * at a level or premium balance. GameConfig.data.useVegasCasinoLevelCalculations picks one of two
 * ways to compute thresholds and bonuses. One is a formula driven by AppSettingsManager values;
 * the other is a fixed table plus piecewise-linear bands. The bet queries walk lists held by
 * AppSettingsManager and stop at the first entry that fails their test, so those lists must be in
 * ascending order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class LevelComponent : MonoBehaviour
    {

        public static bool shouldLevelUp(IPlayer player)
        {

            // The threshold is the score still needed for the current level, compared directly
            // against the player's score.
            double levelUpNeededScore = getLevelUpNeededScore(player.getLevel());

            long currScore = player.getScore();

            // The player levels up once the score reaches the threshold. For example, a threshold
            // of 2.6e6 with a score of 2,600,000 returns true.
            if (levelUpNeededScore <= currScore)
            {

                return true;
            }

            return false;
        }

        public static double getLevelUpNeededScore(int currentLevel)
        {
            // In formula mode the result is multiplier × factor × (L^pow − (L−1)^pow), the gap
            // between two neighbouring levels on a power curve. For example, factor 100, pow 2,
            // multiplier 2 and level 3 give (900 − 400) × 2 = 1000.
            if (!(GameConfig.data.useVegasCasinoLevelCalculations))
            {
                int baseNeededScoreFactor = AppSettingsManager.Instance.LevelUpBaseNeededScoreFactor;
                int multiplier = AppSettingsManager.Instance.MultiplierOfBaseScoreFactorForLeveling;
                int neededScorePow = AppSettingsManager.Instance.LevelUpNeededScorePow;
                double scoreToLevel = baseNeededScoreFactor * (Math.Pow(currentLevel, neededScorePow));
                double scoreToPreviousLevel = baseNeededScoreFactor * (Math.Pow(currentLevel - 1, neededScorePow));
                double needToAdd = scoreToLevel - scoreToPreviousLevel;
                return needToAdd * multiplier;
            }
            else
            {
                double baseNeededScore = 2.2e6;
                double increment = 0;
                int from = 0;
                // Levels 1–31 take their threshold straight from this table. Later levels fall
                // through to the linear bands below.
                Dictionary<int, int> levelNeededScoreOverride = new Dictionary<int, int>()
                {
                    {1,1000},
                    {2,7000},
                    {3,17000},
                    {4,35000},
                    {5,50000},
                    {6,75000},
                    {7,95000},
                    {8,120000},
                    {9,150000},
                    {10,200000},
                    {11,250000},
                    {12,250000},
                    {13,350000},
                    {14,350000},
                    {15,350000},
                    {16,400000},
                    {17,450000},
                    {18,500000},
                    {19,550000},
                    {20,700000},
                    {21,800000},
                    {22,900000},
                    {23,1000000},
                    {24,1100000},
                    {25,1200000},
                    {26,1300000},
                    {27,1400000},
                    {28,1500000},
                    {29,1600000},
                    {30,1700000},
                    {31,2200000}
                };

                // Example: level 35 is not in the table, so it uses the first band and gets 2.2e6
                // + (35 − 31) × 1e5 = 2.6e6. Level 95 gets 1.5e7 + 5 × 2e5 = 1.6e7.
                if (levelNeededScoreOverride.ContainsKey(currentLevel))
                {
                    return levelNeededScoreOverride[currentLevel];
                }
                else
                {
                    // Each band has its own start level, base and increment. The bands are checked
                    // in rising order, so the first upper bound the level is under wins. Level 89
                    // gives 8.0e6, and level 90 starts the next band at 1.5e7.
                    if (currentLevel < 90)
                    {
                        baseNeededScore = 2.2e6;
                        from = 31;
                        increment = 1e5;
                    }
                    else if (currentLevel < 210)
                    {
                        baseNeededScore = 1.5e7;
                        from = 90;
                        increment = 2e5;
                    }
                    else if (currentLevel < 240)
                    {
                        baseNeededScore = 6e7;
                        from = 210;
                        increment = 1e6;
                    }
                    else if (currentLevel < 300)
                    {
                        baseNeededScore = 11e7;
                        from = 240;
                        increment = 1e6;
                    }
                    else if (currentLevel < 450)
                    {
                        baseNeededScore = 22e7;
                        from = 300;
                        increment = 2.5e6;
                    }
                    else
                    {
                        baseNeededScore = 5.95e8;
                        from = 450;
                        increment = 5e6;
                    }
                }
               
                // The absolute difference means a level below the band start also adds increments.
                // For example, level 0 gives 2.2e6 + 31 × 1e5 = 5.3e6.
                int levelDiff = Mathf.Abs(currentLevel - from);
                return baseNeededScore + levelDiff * increment;
            }
        }


        public static long getLevelUpBonus(int level)
        {
            if (!(GameConfig.data.useVegasCasinoLevelCalculations))
            {
                // Below level 15 the bonus grows linearly: base reward + rise × level.
                if (level < 15)
                {
                    int levelUpBaseReward = AppSettingsManager.Instance.LevelUpBaseReward;
                    int levelUpRewardRise = AppSettingsManager.Instance.LevelUpRewardRise;
                    return levelUpBaseReward + levelUpRewardRise * level;
                }
                else
                {
                    int levelUpRewardDivider = AppSettingsManager.Instance.LevelUpRewardDivider;
                    double currentLevelNeededScore = getLevelUpNeededScore(level);
                    // From level 15 on, the bonus is the level's threshold divided by the divider,
                    // rounded down to a multiple of 50. For example, 123456 / 10 = 12345.6 gives
                    // 12300. A divider of zero yields an infinite double, which Convert.ToInt64
                    // cannot convert.
                    double rewardBeforeRounding = currentLevelNeededScore / levelUpRewardDivider;
                    long roundedReward = Convert.ToInt64(Math.Floor(rewardBeforeRounding / 50) * 50);
                    return roundedReward;
                }
            }
            else
            {
                if (level < 15)
                {
                    return 2500;
                }else
                if (level < 20)
                {
                    return 3000;
                }

                // From level 20 the bonus rises 2000 every two levels, and an odd level pays the
                // same as the even level below it. Levels 20 and 21 give 4000; levels 22 and 23
                // give 6000.
                long levelUpReward = (4000 + 1000 * (level - 20 - (level % 2)));
                return levelUpReward;
            }
        }

        public static int getMaxBetForLevel(int level)
        {
            List<int> levelBets = getBetsUnlockedForLevel(level);
            // Takes the last element of the sorted list, so it is the highest unlocked bet. An
            // empty list makes this index −1 and throws.
            return levelBets[levelBets.Count - 1];
        }

        public static int getMaxBetIndexForLevel(int level)
        {
            List<int> levelBets = getBetsUnlockedForLevel(level);
            // Returns −1 when no bet is unlocked.
            return levelBets.Count - 1;
        }

        public static bool hasBetUnlock(int level)
        {
            List<KeyValuePair<int, int>> pairList = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;

            // FindLast returns a default (0,0) pair when no entry has this level as its key, and
            // that default is read as "no unlock".
            KeyValuePair<int, int> result = pairList.FindLast
                (x => x.Key == level);
            return (!(result.Equals(default(KeyValuePair<int, int>))));
        }

        public static int getLevelNeededForBet(int bet)
        {
            List<KeyValuePair<int, int>> pairList = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
            // Returns the level of the first entry whose bet matches exactly. Falls back to level
            // 1 when no entry does.
            foreach (KeyValuePair<int, int> item in pairList)
            {
                if (item.Value == bet)
                {
                    return item.Key;
                }
            }
            return 1;
        }

        public static List<int> getBetsUnlockedForLevel(int level)
        {
            return getBetsUnlockedForLevel(level, 0);
        }

        public static List<int> getBetsUnlockedForLevel(int level, int minBet)
        {
            List<KeyValuePair<int, int>> pairList = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
            List<int> bets = new List<int>();
            foreach (KeyValuePair<int, int> item in pairList)
            {
                // An entry counts when its level is reached or its bet is at or below minBet. For
                // example, with (1,100),(1,200),(5,500),(10,1000), level 4 and minBet 0 give
                // [100,200]. The loop breaks at the first entry that fails, so entries after it
                // are never checked.
                if (item.Key <= level || item.Value <= minBet)
                {
                    bets.Add(item.Value);
                }
                else
                {
                    break;
                }
            }
            // The result is sorted ascending, so callers can take the last element as the maximum.
            bets.Sort();

            return bets;
        }


        public static List<int> getLevelsUnlockedForLevel(int level)
        {
            return getLevelsUnlockedForLevel(level, 0);
        }

        public static List<int> getLevelsUnlockedForLevel(int level, int minBet)
        {
            List<KeyValuePair<int, int>> pairList = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
            List<int> levels = new List<int>();
            foreach (KeyValuePair<int, int> item in pairList)
            {
                // Uses the same rule as getBetsUnlockedForLevel but collects levels, so a level
                // with several bets appears once per bet.
                if (item.Key <= level || item.Value <= minBet)
                {
                    levels.Add(item.Key);
                }
                else
                {
                    break;
                }
            }

            levels.Sort();

            return levels;

        }

        public static List<int> getBetsUnlockedForPremiumBalance(long balance, int minBet)
        {
            List<int> pairList = AppSettingsManager.Instance.CompletePremiumBetList;
            List<int> bets = new List<int>();
            foreach (int item in pairList)
            {
                // A premium bet is included while it fits the balance or is at or below minBet.
                // Collection stops at the first bet that does neither.
                if (item <= balance || item <= minBet)
                {
                    bets.Add(item);
                }
                else
                {
                    break;
                }
            }
            bets.Sort();

            return bets;
        }

        public static int getLevelByIndex(int indexToFind)
        {
            int level = 0;
            List<KeyValuePair<int, int>> pairList = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
            // Returns the key at position indexToFind. Any index that is negative or past the end
            // leaves the level at 0.
            for (int i = 0; i < pairList.Count; i++)
            {
                if (indexToFind == i)
                {
                    level = pairList[i].Key;
                    break;
                }
            }
            return level;
        }

        public static int getMinimumIndexbyAmount(int i_amount)
        {
            int index = 0;

            List<KeyValuePair<int, int>> pairList = AppSettingsManager.Instance.CompleteBetUnlockSortedDictionary;
            for (int i = 0; i < pairList.Count; i++)
            {
                int betValue = pairList[i].Value;

                // Returns the position of the first entry whose bet is at least i_amount. For
                // example, bets 100, 200, 500 with amount 150 give index 1. When no bet is large
                // enough the result is 0, the same as a match on the first entry.
                if (betValue >= i_amount)
                {
                    index = i;
                    break;
                }
            }

            return index;

        }

        public static int getMinimumBetByLevel(int level)
        {
            List<KeyValuePair<int, int>> pairList = AppSettingsManager.Instance.MinimalBetPerLevelDictionary;

            // Each key acts as the upper level of a band. With (10,100),(50,500), level 7 gives
            // 100 and level 30 gives 500.
            for (int i = 0; i < pairList.Count; i++)
            {
                if (level <= pairList[i].Key)
                {
                    KeyValuePair<int, int> pair = pairList[i];
                    return pair.Value;
                }
            }

            // Levels above every key reuse the last band's minimum. An empty list throws here.
            return pairList[pairList.Count - 1].Value;
        }
    }
}
