using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Splits a win into random multiples of lowestDenominator whose count is capped by
    /// maxStripLength and by how many denominator units the win holds.
    /// </summary>
    public class LimitedLengthBonusResultsGenerator : IBonusResultsGenerator
    {
        public bool isFixedLengthStripRequest { private get; set; }

        public bool isMinLengthStripRequest { private get; set; }

        public int MinimumLengthStrip { private get; set; }

        public LimitedLengthBonusResultsGenerator()
        {
            isFixedLengthStripRequest = false;
            isMinLengthStripRequest = false;
        }

        /// <summary>
        /// The win is worked in units of lowestDenominator; a remainder is only logged and then
        /// lost by integer division.
        /// </summary>
        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, int lowestDenominator)
        {
            if (bonusWin % lowestDenominator != 0)
            {
                LogManager.sharedManager.LogError(string.Format("bonus win {0} is not divisible by lowest dinominator {1}",
                    bonusWin, lowestDenominator));
            }
            //the result array of bonus items
            List<BonusResultEntry> bonusResultEntries = new List<BonusResultEntry>();
            List<int> relativeResults = new List<int>();
            System.Random random = new System.Random();
            int resultStripLength = 0;
            int actualResult = bonusWin / lowestDenominator;
            // A strip cannot be longer than the number of units, since every entry is at least one
            // unit.
            maxStripLength = Mathf.Min(maxStripLength, actualResult);
            MinimumLengthStrip = Mathf.Min(MinimumLengthStrip, maxStripLength);
            //generate all the actual results in ratios (pertaining to the actual result) between [1-L], in total amount of L
            if (isFixedLengthStripRequest)
            {
                resultStripLength = maxStripLength;
            }
            else if (isMinLengthStripRequest)
            {
                resultStripLength = random.Next(MinimumLengthStrip, maxStripLength + 1);
            }
            else
            {
                // Uniform-ish length in [1, maxStripLength]; maxStripLength of zero (win below one
                // unit) throws on the modulo.
                resultStripLength = random.Next() % maxStripLength + 1;
            }
            int sumOfRatios = 0;
            for (int x = 0; x < resultStripLength; x++)
            {
                // Each raw weight is in [1, actualResult]; they are scaled down to shares of the
                // win below.
                int weight = random.Next() % (actualResult) + 1;
                relativeResults.Add(weight);
                sumOfRatios += weight;
            }

            //change the results according to a ratio between [1,actualResult] and L.
            int unitsLeft = (actualResult);
            int currentActualResult = 0;
            for (int i = 0; i < resultStripLength; i++)
            {
                // Example: weights 3 and 1 of 4 units give shares 3 and 1; truncation can
                // undershoot, and the 1-unit floor can overshoot.
                float ratio = (float)relativeResults[i] / (float)sumOfRatios;
                int entryUnits = (int)(actualResult * ratio);
                if (entryUnits == 0)
                {
                    entryUnits = 1;
                }
                unitsLeft -= entryUnits;

                //if we are in the last run of the loop and the unitsLeft is above 0
                //meaning: weve subtracted too few numbers
                // we close the entryUnits to fit in with ratio to actual result
                if ((i == resultStripLength - 1) && (unitsLeft > 0))
                {
                    entryUnits += unitsLeft;
                }

                int integerResult = entryUnits * lowestDenominator;
                //a list that is sorted ascending will not look good or bad for gameplay.
                //thus we will randomaize the result.
                int insertIndex = (bonusResultEntries.Count > 0) ? random.Next() % bonusResultEntries.Count : 0;


                bonusResultEntries.Insert(insertIndex, new BonusResultEntry(BonusEntryType.DecimalValue, integerResult));

                currentActualResult += integerResult;
            }

			// Positive means the strip exceeds the win by that many units, negative means it falls
			// short.
			int difference = (currentActualResult - bonusWin) / lowestDenominator;
            if (difference != 0)
            {
                LogManager.sharedManager.Log(string.Format("fix Amount required {0} ", difference));
                LogManager.sharedManager.Log(string.Format("bonus win is {0} ", bonusWin));
                LogManager.sharedManager.Log(string.Format("calculated win is {0} ", currentActualResult));

                // Caps the passes that remove units so entries already at one unit cannot loop
                // forever; on hitting it the strip may still exceed the win.
                int breakLimit = resultStripLength * resultStripLength;
                BonusResultEntry adjustedEntry = null;
                if (difference >= 0)
                {
                    while (difference != 0)
                    {
                        breakLimit--;
                        if (breakLimit == 0)
                        {
                            break;
                        }
                        for (int i = 0; i < resultStripLength; i++)
                        {
                            // Only entries of at least two units are reduced, so every entry keeps
                            // at least one unit.
                            if (((int)(bonusResultEntries[i].EntryValue) - lowestDenominator) >= lowestDenominator)
                            {
                                adjustedEntry = new BonusResultEntry(BonusEntryType.DecimalValue, (int)(bonusResultEntries[i].EntryValue) - lowestDenominator);
                                // Moving the changed entry to the end shifts the rest left, so the
                                // next index holds a not yet visited entry.
                                bonusResultEntries.RemoveAt(i);
                                bonusResultEntries.Add(adjustedEntry);
                                difference--;
                                if (difference == 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Each added unit moves a negative difference one step towards zero; an empty
                    // strip has no entry to grow and is left as it is.
                    while (difference != 0 && resultStripLength > 0)
                    {
                        for (int i = 0; i < resultStripLength; i++)
                        {
                            adjustedEntry = new BonusResultEntry(BonusEntryType.DecimalValue, (int)(bonusResultEntries[i].EntryValue) + lowestDenominator);
                            bonusResultEntries.RemoveAt(i);
                            bonusResultEntries.Add(adjustedEntry);
                            difference++;
                            if (difference == 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return bonusResultEntries;
        }
    }
}
