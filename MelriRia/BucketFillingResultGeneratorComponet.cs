/*
 * Unity component that turns a bonus score into a bucket-filling strip, passing its serialized
 * strip length, bucket sizes, range ratios and wild settings to a generator from the factory. The
 * generator is fetched in Start or on the first generate call, whichever runs first, so generate
 * also works before Start. The factory result is cast, so the factory must return the
 * bucket-filling type for this request.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class BucketFillingResultGeneratorComponet :MonoBehaviour, IResultGeneretorComponent
    {
        [SerializeField]
        private int maxStripLength;
        [SerializeField]
        private List<int> bucketsSizes;
        [SerializeField]
        private List<int> bucketRangeRatios;
        [SerializeField]
        private bool hasWild;
        [SerializeField]
        private int wildRatio;
        private LimitedLengthBucketFillingBonusResultsGenerator resultGenerator;

        public BucketFillingResultGeneratorComponet()
        {
        }

        private void Start()
        {
            if (resultGenerator == null)
            {
                resultGenerator = (LimitedLengthBucketFillingBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithBucketFilling);
            }
        }

        public List<BonusResultEntry> generate(int bonusScore)
        {
            if (resultGenerator == null)
            {
                resultGenerator = (LimitedLengthBucketFillingBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithBucketFilling);
            }
            // Without wild, the four-argument overload is used and wildRatio is ignored.
            if (!hasWild)
            {
                return resultGenerator.GenerateBonusResults(bonusScore, maxStripLength, bucketsSizes, bucketRangeRatios);
            }
            return resultGenerator.GenerateBonusResults(bonusScore, maxStripLength, bucketsSizes, bucketRangeRatios, true, wildRatio);
        }
    }
}
