using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{
    public class FixedLengthBonusResultGenerator : IBonusResultsGenerator
    {
        private List<int> possibleRewardsPerItem;


        public FixedLengthBonusResultGenerator() { }

        /// <summary>
        /// This overload cannot build a strip without the item count, so it logs and returns null;
        /// callers must handle null.
        /// </summary>
        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int stripLength, int lowestDenominator)
        {
            LogManager.sharedManager.LogError("fixed length generator needs the size of possible Reward set");
            return null;
        }

        /// <summary>
        /// Item values double from the lowest one, e.g. lowestDenominator 5 with 4 types gives 5,
        /// 10, 20, 40.
        /// </summary>
        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int stripLength, int lowestDenominator, int numOfItemTypes)
        {
            List<int> itemsRewards = new List<int>();
            itemsRewards.Add(lowestDenominator);
            for (int i = 0; i < numOfItemTypes - 1; i++)
            {
                itemsRewards.Add(itemsRewards[i] * 2);
            }
            return GenerateBonusResults(bonusWin, stripLength, itemsRewards);
        }

        /// <summary>
        /// Starts from bonusWin / smallest item copies of the smallest item, then merges pairs
        /// until the strip has no more than stripLength entries. Any remainder of that division is dropped from
        /// the strip.
        /// </summary>
        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int stripLength, List<int> possibleRewardsPerItem)
        {
            int smallestReward = possibleRewardsPerItem[0];
            this.possibleRewardsPerItem = possibleRewardsPerItem;
            var results = new List<int>();
            int i;
            for (i = 0; i < bonusWin / smallestReward; i++)
            {
                results.Add(smallestReward);
            }
            mergeUntilSizeIs(results, stripLength);

            List<BonusResultEntry> bonusResults = new List<BonusResultEntry>();
            foreach (int resultEntry in results)
            {
                bonusResults.Add(new BonusResultEntry(BonusEntryType.DecimalValue, resultEntry));
            }
            return bonusResults;
        }

        /// <summary>
        /// Loops while the count is above size; a size above the starting count leaves the list as
        /// it is, and one that no chain of valid merges reaches never ends.
        /// </summary>
        private void mergeUntilSizeIs(List<int> resultsAsIntegers, int size)
        {
            while (resultsAsIntegers.Count > size)
            {
                int firstIndex = Random.Range(0, resultsAsIntegers.Count);
                int secondIndex = Random.Range(0, resultsAsIntegers.Count);
                if ((firstIndex != secondIndex) && (canMerge(resultsAsIntegers[firstIndex], resultsAsIntegers[secondIndex])))
                    mergeItemsInIndexes(resultsAsIntegers, firstIndex, secondIndex);
            }
        }

        /// <summary>
        /// Removes by value, not index, so the first matching occurrences go; with equal values
        /// this is the same result.
        /// </summary>
        private void mergeItemsInIndexes(List<int> results, int firstIndex, int secondIndex)
        {
            int first = results[firstIndex];
            int second = results[secondIndex];

            int combined = first + second;
            results.Remove(first);
            results.Remove(second);
            results.Add(combined);
        }

        /// <summary>
        /// A merge is allowed only when the sum is itself one of the possible item values, e.g.
        /// 5+5=10 when 10 is listed.
        /// </summary>
        private bool canMerge(int firstResult, int secondResult)
        {
            return possibleRewardsPerItem.Contains(firstResult + secondResult);
        }
    }
}
