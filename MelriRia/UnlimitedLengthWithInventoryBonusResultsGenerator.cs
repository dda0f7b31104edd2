using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class UnlimitedLengthWithInventoryBonusResultsGenerator : IBonusResultsGenerator
    {

        public UnlimitedLengthWithInventoryBonusResultsGenerator()
        {

        }


        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, int lowestDenominator)
        {
            LogManager.sharedManager.LogError("unlimited length result generator cannot generate a strip with max length");
            return null;
        }
        /// <summary>
        /// Generates the bonus Strip based on the items that are recieved on the list.
        /// </summary>
        /// <returns>The bonus result.</returns>
        /// <param name="bonusWin">Bonus win.</param>
        /// <param name="items">Items.</param>
        /// <remarks>
        /// Items are drawn at random, each at most once per round, until their sum reaches the bonus win.<br/>
        /// An "AGAIN" entry starts a new round with the full item set, either when all items were used or at random.
        /// </remarks>
        public List<BonusResultEntry> GenerateBonusResult(int bonusWin, List<int> items)
        {
            var resultTelescopeArray = new List<BonusResultEntry>();
            int currResult = bonusWin;
            List<int> tempItems = new List<int>(items);

            while (currResult != 0)
            {
                int index = UnityEngine.Random.Range(0, tempItems.Count);
                int itemInIndex = tempItems[index];
                if (itemInIndex <= currResult)
                {
                    currResult -= itemInIndex;
                    tempItems.RemoveAt(index);
                    resultTelescopeArray.Add(new BonusResultEntry(BonusEntryType.DecimalValue, itemInIndex));
                }

                // AGAIN refills the full item set; it is also forced when items run out so the
                // draw never indexes an empty list.
                if (tempItems.Count == 0 || UnityEngine.Random.Range(0, items.Count*2) == 0)
                {
                    resultTelescopeArray.Add(new BonusResultEntry(BonusEntryType.EnumValue, UnlimitedLengthEnum.AGAIN));
                    tempItems = new List<int>(items);
                }

            }
            return resultTelescopeArray;
        }

		/// <summary>
		/// Generates the Bonus Strip based on the items that are recieved on the list with enabled repetitions.
		/// </summary>
		/// <returns>The bonus result with repetitions.</returns>
		/// <param name="bonusWin">Bonus win.</param>
		/// <param name="items">Items.</param>
		/// <remarks>
		/// Items are drawn at random, any number of times, until their sum reaches the bonus win.
		/// </remarks>
        public List<BonusResultEntry> GenerateBonusResultWithRepetitions(int bonusWin, List<int> items)
        {
            var resultTelescopeArray = new List<BonusResultEntry>();
            int currResult = bonusWin;
            List<int> tempItems = new List<int>(items);

            while (currResult != 0)
            {
                int index = UnityEngine.Random.Range(0, tempItems.Count);
                int itemInIndex = tempItems[index];
                if (itemInIndex <= currResult)
                {
                    currResult -= itemInIndex;
                    resultTelescopeArray.Add(new BonusResultEntry(BonusEntryType.DecimalValue, itemInIndex));
                }
            }
            return resultTelescopeArray;
        }

       /// <summary>
       /// Generates the Bonus Strip based on the items that are recieved on the list, with a chance of getting an "X2" entry.
       /// </summary>
       /// <returns>The bonus result with x2 item.</returns>
       /// <param name="bonusWin">Bonus win.</param>
       /// <param name="items">Items.</param>
       /// <param name="numberOfElementsOnScreen">Number of elements on screen.</param>
        /// <remarks>
        /// When the "X2" entry is used, doubled items are added to the item set; items that exist only doubled are placed after
        /// the "X2" entry and items that exist only in the original set are placed before it.
        /// 
        /// "AGAIN" entries are then inserted at random, and always when the run since the last one would not fit on screen.
        /// </remarks>
        public List<BonusResultEntry> GenerateBonusResultWithX2Item(int bonusWin, List<int> items, int numberOfElementsOnScreen)
        {
            // One slot for AGAIN and one for the X2 marker are held back from the screen count.
            int numberOfRepeatsToShow = 1;
            int numberOfBigPaybackToShow = 1;
            // The X2 path is taken with chance 1 in numberOfElementsOnScreen.
            int fixRepeates = UnityEngine.Random.Range(0, numberOfElementsOnScreen) == 0 ? 1 : 0;
            List<BonusResultEntry> resultSeriesList;
            var currentItems = new List<int>();
            currentItems.AddRange(items);
            if (fixRepeates == 1)
            {
                var multyplayerItems = new List<int>();
                var onlyInMainItems = new List<int>();
                var onlyInMultyplayerItems = new List<int>();
                for (int i = 0; i < currentItems.Count; i++)
                {
                    int item = currentItems[i];
                    multyplayerItems.Add(item * 2);
                }
                // Values only in the doubled set may appear only after X2, values only in the
                // original set only before it; shared values may go anywhere.
                onlyInMainItems = excludeValuesFromArray(currentItems, multyplayerItems);
                onlyInMultyplayerItems = excludeValuesFromArray(multyplayerItems, currentItems);
                currentItems.AddRange(multyplayerItems);


                resultSeriesList = GenerateBonusResultWithRepetitions(bonusWin, currentItems);
                // Exclusive upper bound means X2 is never placed at the last position.
                int multyplierAdditionIndex = UnityEngine.Random.Range(0, resultSeriesList.Count - 1);
                resultSeriesList.Insert(multyplierAdditionIndex,
                        new BonusResultEntry(BonusEntryType.EnumValue, UnlimitedLengthEnum.X2));
                bool complete = false;
                // Repeats until no misplaced entry remains, moving one per pass; each move shifts
                // the X2 index to follow it.
                while (!complete)
                {
                    complete = true;
                    for (int i = 0; i < multyplierAdditionIndex; i++)
                    {
                        BonusResultEntry resultEntery = resultSeriesList[i];
                        if (resultEntery.EntryType == BonusEntryType.DecimalValue)
                        {
                            int result = (int)resultEntery.EntryValue;
                            if (onlyInMultyplayerItems.Contains(result))
                            {
                                complete = false;
                                resultSeriesList.RemoveAt(i);
                                multyplierAdditionIndex--;
                                int newIndex = UnityEngine.Random.Range(multyplierAdditionIndex + 1, resultSeriesList.Count - 1);
                                resultSeriesList.Insert(newIndex, resultEntery);
                                break;
                            }

                        }
                    }

                    // Starts at the X2 index itself, which is an enum entry and is skipped by the
                    // type check.
                    for (int i = multyplierAdditionIndex; i < resultSeriesList.Count; i++)
                    {
                        BonusResultEntry resultEntery = resultSeriesList[i];
                        if (resultEntery.EntryType == BonusEntryType.DecimalValue)
                        {
                            int result = (int)resultEntery.EntryValue;
                            if (onlyInMainItems.Contains(result))
                            {
                                complete = false;
                                resultSeriesList.RemoveAt(i);
                                multyplierAdditionIndex++;
                                if (multyplierAdditionIndex == resultSeriesList.Count - 1)
                                {
                                    resultSeriesList.Add(resultEntery);
                                }
                                else if (multyplierAdditionIndex == 0)
                                {
                                    resultSeriesList.Insert(0, resultEntery);
                                }
                                else
                                {
                                    int newIndex = UnityEngine.Random.Range(0, multyplierAdditionIndex - 1);
                                    resultSeriesList.Insert(newIndex, resultEntery);
                                }
                                break;
                            }

                        }
                    }
                }

            }
            else
            {
                resultSeriesList = GenerateBonusResultWithRepetitions(bonusWin, currentItems);
            }
            int currentAgainIndex = 0;

            int numberOfAgainsAdded = 0;

            for (int i = 0; i < resultSeriesList.Count; i++)
            {
                BonusResultEntry currEntry = resultSeriesList[i];
                if (currEntry.EntryType == BonusEntryType.EnumValue && (UnlimitedLengthEnum)currEntry.EntryValue == UnlimitedLengthEnum.AGAIN)
                {
                    currentAgainIndex = i;
                }
                // Besides random AGAINs (1 in twice the screen count), one is forced once the run
                // since the last AGAIN fills the free slots.
                bool addElement = UnityEngine.Random.Range(0, numberOfElementsOnScreen * 2) == 0;
                int elementAmoundBetweenLastAgain = i - currentAgainIndex;
                int elementsAvailable = numberOfElementsOnScreen - numberOfRepeatsToShow - numberOfBigPaybackToShow;

                if (elementsAvailable <= elementAmoundBetweenLastAgain)
                {
                    addElement = true;
                }
                if (addElement)
                {
                    // The inserted AGAIN becomes index i, so the loop next revisits the entry it
                    // displaced.
                    resultSeriesList.Insert(i, new BonusResultEntry(BonusEntryType.EnumValue, UnlimitedLengthEnum.AGAIN));
                    numberOfAgainsAdded += 1;
                    currentAgainIndex = i;
                }

            }
            return resultSeriesList;
        }

        /// <summary>
        /// (helper function) Excludes the values from array.
        /// </summary>
        /// <returns>The values from array.</returns>
        /// <param name="fromArray">From array.</param>
        /// <param name="excludedValues">Excluded values.</param>
        private List<int> excludeValuesFromArray(List<int> fromArray, List<int> excludedValues)
        {
            List<int> remainingValues = new List<int>();
            for (int i = 0; i < fromArray.Count; i++)
            {
                int item = fromArray[i];
                if (!excludedValues.Contains(item))
                {
                    remainingValues.Add(fromArray[i]);
                }
            }
            return remainingValues;
        }
        /// <summary>
        /// (Debug method) Prints the result value to log.
        /// </summary>
        /// <param name="results">Results.</param>
        private void printResultValueToScreen(List<BonusResultEntry> results)
        {
            string text = string.Format("Results :\n");
            for (int i = 0; i < results.Count; i++)
            {
                text += string.Format("entry type: {0}, entry value: {1}\n", results[i].EntryType, results[i].EntryValue);
            }
            LogManager.sharedManager.Log(text);
        }
    }
}
