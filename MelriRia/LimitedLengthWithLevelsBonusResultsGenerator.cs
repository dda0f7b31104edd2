using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Splits a win into values and may insert one LEVEL_UP marker, with the values sorted before
    /// placement.
    /// </summary>
    public class LimitedLengthWithLevelsBonusResultsGenerator : IBonusResultsGenerator
    {
        public int m_MaxLevels { get; set; }

        public int m_LevelItemsAmount { get; set; }

        public LimitedLengthWithLevelsBonusResultsGenerator()
        {
            m_MaxLevels = 1;
            m_LevelItemsAmount = 6;
        }

        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, int lowestDenominator)
        {
            List<BonusResultEntry> bonusResults = new List<BonusResultEntry>();
            maxStripLength = Mathf.Min(maxStripLength, bonusWin / lowestDenominator);
            bonusWin /= lowestDenominator;
            // Range(int,int) excludes the upper bound, so counts run 1..maxStripLength-2; a max
            // under 3 gives an empty or odd range.
            int elementsAmount = UnityEngine.Random.Range(1, maxStripLength - 1);
            List<float> entryValues = new List<float>();
            float totalSum = 0;
            for (int index = 0; index < elementsAmount; index++)
            {
                // Weights in [1, bonusWin) with the integer overload; a win of one unit yields
                // only 1.
                entryValues.Insert(index, UnityEngine.Random.Range(1, bonusWin));
                totalSum += entryValues[index];
            }

            for (int index = 0; index < elementsAmount; index++)
            {
                // Rounding shares up makes the total at least the win, so the next pass only ever
                // subtracts.
                entryValues[index] = Mathf.CeilToInt(entryValues[index] / totalSum * bonusWin);
            }

            totalSum = 0;
            for (int index = 0; index < elementsAmount; index++)
            {
                entryValues[index] = entryValues[index] * lowestDenominator;
                totalSum += entryValues[index];
            }

            bonusWin *= lowestDenominator;
            // Removes one denominator at a time from entries above one denominator, going round the
            // entries until the values sum to the win.
            for (int index = 0; totalSum > bonusWin; index = (index + 1) % elementsAmount)
            {
                if (entryValues[index] > lowestDenominator)
                {
                    totalSum -= lowestDenominator;
                    entryValues[index] = entryValues[index] - lowestDenominator;
                }
            }

            bool addLevelUp = false;
            int levelUpIndex = 0;
            if (elementsAmount >= m_LevelItemsAmount)
            {
                addLevelUp = true;
                // With elementsAmount at least m_LevelItemsAmount this range puts LEVEL_UP so that
                // no more than m_LevelItemsAmount-1 values follow it; upper bound is exclusive. From
                // 2 * m_LevelItemsAmount - 2 values on the range is empty and the lowest index is used.
                levelUpIndex = UnityEngine.Random.Range(elementsAmount - m_LevelItemsAmount + 1, Mathf.Max(m_LevelItemsAmount - 1, elementsAmount - m_LevelItemsAmount + 1));
            }else if (UnityEngine.Random.Range(0, 2) == 0)
            {
                addLevelUp = true;
                levelUpIndex = UnityEngine.Random.Range(0, elementsAmount - 1);
            }

            if (addLevelUp)
            {
                // Sorting ascending puts low values before the level-up and high values after it.
                entryValues.Sort();
            }

            for (int index = 0; index < elementsAmount; index++)
            {
                BonusResultEntry entry = new BonusResultEntry(BonusEntryType.DecimalValue, Mathf.CeilToInt(entryValues[index]));
                bonusResults.Add(entry);
            }

            if (addLevelUp)
            {
                BonusResultEntry entry = new BonusResultEntry(BonusEntryType.EnumValue, BonusLevelsEnum.LEVEL_UP);
                bonusResults.Insert(levelUpIndex, entry);
                // Shuffles within each side of LEVEL_UP only, keeping the low/high split.
                this.shuffleListRange<BonusResultEntry>(bonusResults,0, levelUpIndex-1);
                this.shuffleListRange<BonusResultEntry>(bonusResults, levelUpIndex+1, bonusResults.Count-1);
            }

            return bonusResults;
        }

        private List<BonusResultEntry> buildBonusResultListFromArray(int[] arr)
        {
            List<BonusResultEntry> list = new List<BonusResultEntry>();
            for (int index = 0; index < arr.Length; index++)
            {
                BonusResultEntry entry = new BonusResultEntry(BonusEntryType.DecimalValue, Mathf.CeilToInt(arr[index]));
                list.Add(entry);
            }
            return list;
        }

        /// <summary>
        /// Shuffles the list in range.
        /// </summary>
        /// <returns>The list in range.</returns>
        /// <param name="list">List.</param>
        /// <param name="start">Start.</param>
        /// <param name="end">End.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        private List<T> shuffleListRange<T>(List<T> list, int start, int end)
        {

            // start and end are both inclusive; Range excludes its maximum, hence end + 1.
            for (int index = start; index < end; index++)
            {
                T currValue = list[index];
                int randIndex=UnityEngine.Random.Range(index, end + 1);
                list[index] = list[randIndex];
                list[randIndex] = currValue;
            }
            return list;
        }
    }
}
