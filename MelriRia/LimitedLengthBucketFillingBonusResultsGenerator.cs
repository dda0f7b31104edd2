using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Limited length bucket filling bonus results generator.
	/// Each possible output has its bucket and each input is fitted accordingly to its range descriped in the bucketRangeRatios list.
	/// Then each bucket fills up based on the bucket's sizes list recieved.
	/// </summary>
    public class LimitedLengthBucketFillingBonusResultsGenerator : IBonusResultsGenerator
    {

		/// <summary>
		/// The maximum result to be able to get from the bonus.
		/// </summary>
        private int maxResult;
		/// <summary>
		/// The minimum result to be able to get from the bonus.
		/// </summary>
        private int minResult;

		/// <summary>
		/// whether the strip has wild or not.
		/// </summary>
        private bool m_hasWild;
		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="MelriRia.LimitedLengthBucketFillingBonusResultsGenerator"/> class.
		/// </summary>
        public LimitedLengthBucketFillingBonusResultsGenerator()
        {
            // These constants come from BonusScoreGenerator, not FixedOptionBonusScoreGenerator,
            // and set the score range that getBucketNumber partitions.
            maxResult = BonusScoreGenerator.MAX_SCORE_MULTIPLYIER;
            minResult = BonusScoreGenerator.MIN_SCORE_MULTIPLYIER;
        }

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="MelriRia.LimitedLengthBucketFillingBonusResultsGenerator"/> class.
		/// </summary>
		/// <param name="i_IsWild">whether the strip has wild or not.</param>
        public LimitedLengthBucketFillingBonusResultsGenerator(bool i_IsWild)
        {
            maxResult = BonusScoreGenerator.MAX_SCORE_MULTIPLYIER;
            minResult = BonusScoreGenerator.MIN_SCORE_MULTIPLYIER;
            Debug.Log("Right here");
            m_hasWild = i_IsWild;
        }

        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, int lowestDenominator)
        {
            Debug.LogError("Bucket Filling Doesnt support lowestDenominator");
            return null;
        }

        /// <summary>
        /// Wild variant: with chance wildRatio in 100, a strip holding every bucket loses one of
        /// each and gains one wild entry whose value is the bucket count.
        /// </summary>
        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, List<int> bucketsSizesList, List<int> bucketRangeRatios, bool hasWild, int wildRatio)
        {
            var result = GenerateBonusResults(bonusWin, maxStripLength, bucketsSizesList, bucketRangeRatios);
            //Wild strip chance for all wilds to be in it
            if (hasWild)
            {
                // Range(0,100) with <= gives wildRatio+1 outcomes out of 100, e.g. 0 still
                // triggers 1 in 100.
                int chance = UnityEngine.Random.Range(0, 100);
                if (chance <= wildRatio)
                {
                    bool hasAll = checkIfContainsAllBucketsInList(result, bucketsSizesList.Count);
                    if (hasAll)
                    {
                        // Removing one of each bucket and adding one wild shortens the strip by
                        // bucket count minus one.
                        result = removeOneKindOfAllBuckets(result, bucketsSizesList.Count);
                        result.Insert(UnityEngine.Random.Range(0, result.Count), new BonusResultEntry(BonusEntryType.DecimalValue, bucketsSizesList.Count));
                    }
                }
            }
            return result;
        }
		/// <summary>
		/// Generates the bonus results based on the bonusWin and the bucketsSizesLists and the bucketRangeRatios
		/// </summary>
		/// <returns>The bonus results.</returns>
		/// <param name="bonusWin">Bonus win.</param>
		/// <param name="maxStripLength">Max strip length.</param>
		/// <param name="bucketsSizesList">Buckets sizes list. Refers to the maximum capacity that a bucket can get to. The buckets have a range of results that they can result.
		/// the size of the list refers to how many outcomes can be given from this bonus</param>
		/// <param name="bucketRangeRatios">Bucket range ratios.the range (somehow like buckets) that each bucket has all togather (hence, it will be sorted in the increasing way).</param>
		/// <remarks>
		/// the size of the strip is <b>not</b> fixed!!!
		/// </remarks>
        public List<BonusResultEntry> GenerateBonusResults(int bonusWin, int maxStripLength, List<int> bucketsSizesList, List<int> bucketRangeRatios)
        {

            // Works on a copy so the caller's capacity list is not consumed.
            var bucketsSizes = new List<int>(bucketsSizesList);
            foreach (var sizeElement in bucketsSizes)
            {
                if (sizeElement > maxStripLength)
                {
                    Debug.LogError("bucket size must not be larger than max strip");
                }
            }
            // The winning bucket is the one the score falls in; it must end up filled to capacity,
            // while other buckets get at most capacity minus one.
            var scoreBucket = getBucketNumber(bonusWin, bucketRangeRatios);
            var bucketsAreasToSaveSpotFrom = new List<int>();
            for (int i = 0; i < bucketsSizes.Count; i++)
            {
                bucketsAreasToSaveSpotFrom.Add(i);
            }
            var results = new List<BonusResultEntry>();
            int otherBucketsEntries = 0;
            // Fills with entries from other buckets until they take the strip space not reserved
            // for the winning bucket, or the winning bucket is used up.
            while (otherBucketsEntries < maxStripLength - bucketsSizesList[scoreBucket] && bucketsSizes[scoreBucket] != 0)
            {
                int bucket = bucketsAreasToSaveSpotFrom[Random.Range(0, bucketsAreasToSaveSpotFrom.Count)];

                if (scoreBucket != bucket)
                {
                    // A bucket at one remaining slot is dropped so it can never reach its full
                    // capacity and look like a win.
                    if (bucketsSizes[bucket] <= 1)
                    {
                        bucketsAreasToSaveSpotFrom.Remove(bucket);
                    }
                    else
                    {
                        bucketsSizes[bucket]--;
                        results.Add(new BonusResultEntry(BonusEntryType.DecimalValue, bucket));
                        otherBucketsEntries++;
                    }

                }
                else
                {
                    bucketsSizes[scoreBucket]--;
                    // Here bucket equals scoreBucket, so this draws the winning bucket early and
                    // interleaves it with the others.
                    results.Add(new BonusResultEntry(BonusEntryType.DecimalValue, bucket));
                }
            }
            // Appends the rest of the winning bucket so it always reaches full capacity.
            while (bucketsSizes[scoreBucket] > 0)
            {
                bucketsSizes[scoreBucket]--;
                results.Add(new BonusResultEntry(BonusEntryType.DecimalValue, scoreBucket));
            }
            return results;
        }

        /// <summary>
        /// Shuffles the list.
        /// </summary>
        /// <param name="list">List.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        private void shuffleList<T>(List<T> list)
        {
            System.Random rng = new System.Random();
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// Gets the bucket number according to the score recieved.
        /// </summary>
        /// <returns>The bucket number.</returns>
        /// <param name="score">Score.</param>
        /// <param name="bucketRangeRatios">Bucket range ratios.an array that describes the distribution and range of each bucket</param>
        private int getBucketNumber(int score, List<int> bucketRangeRatios)
        {
            // Example: range 75..625 is 550 wide; ratios 1,1,2 sum to 4, unit 137, bounds 0-137,
            // 137-274, rest; score 300 gives 225, the last bucket.
            score = score - minResult;
            int resultRange = maxResult - minResult;
            int rangeRatio = 0;
            for (int iter = 0; iter < bucketRangeRatios.Count; iter++)
            {
                rangeRatio += bucketRangeRatios[iter];
            }

            // Integer division drops the remainder, and everything past the last bound goes to the
            // last bucket.
            int ratioValue = resultRange / rangeRatio;
            int lastRangeBoundry = 0;
            for (int iter = 0; iter < bucketRangeRatios.Count - 1; iter++)
            {

                int leftBoundry = lastRangeBoundry + ratioValue * bucketRangeRatios[iter];
                if (lastRangeBoundry <= score && score < leftBoundry)
                {
                    return iter;
                }
                lastRangeBoundry = leftBoundry;
            }
            return bucketRangeRatios.Count - 1;
        }

        /// <summary>
        /// Checks if contains all buckets in list.
        /// </summary>
        /// <returns><c>true</c>, if contains all buckets in list was checked, <c>false</c> otherwise.</returns>
        /// <param name="list">List.</param>
        /// <param name="size">Size.</param>
        private bool checkIfContainsAllBucketsInList(List<BonusResultEntry> list, int size)
        {
            bool isContained = true;
            for (int i = 0; i < size; i++)
            {
                // Entry values are read as ints, so this assumes a list of DecimalValue entries
                // only.
                if (!list.Exists(X => ((int)(X.EntryValue) == i)))
                {
                    isContained = false;
                    break;
                }
            }

            return isContained;
        }
        /// <summary>
        /// Removes the one kind of all buckets.
        /// </summary>
        /// <returns>The one kind of all buckets.</returns>
        /// <param name="list">List.</param>
        /// <param name="size">Size.</param>
        private List<BonusResultEntry> removeOneKindOfAllBuckets(List<BonusResultEntry> list, int size)
        {
            // Removes the first entry of each bucket index 0..size-1, one per bucket.
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < list.Count; j++)
                {
                    if ((int)(list[j].EntryValue) == i)
                    {
                        list.RemoveAt(j);
                        break;
                    }
                }
            }
            return list;
        }

    }
}
