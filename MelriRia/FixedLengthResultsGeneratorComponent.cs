/*
 * Unity component that turns a bonus score into a strip by forwarding it, with its serialized
 * strip length and item values, to a fixed-length generator from the factory. The generator is
 * created in Start or on the first generate call, whichever comes first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class FixedLengthResultsGeneratorComponent : MonoBehaviour, IResultGeneretorComponent
    {
        [SerializeField]
        private int stripLength;
        /// <summary>
        /// The first value is the unit copied into the strip, and only pairs whose sum is also in
        /// this list get merged.
        /// </summary>
        [SerializeField]
        private List<int> possibleItemResults; 
        private AbstractBonus bonus;
        private FixedLengthBonusResultGenerator resultGenerator;

        public FixedLengthResultsGeneratorComponent()
        {
        }
        private void Start()
        {
            if (resultGenerator == null)
            {
                resultGenerator = (FixedLengthBonusResultGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.FixedLength);
            }
        }
        public List<BonusResultEntry> generate(int bonusScore)
        {
            if (resultGenerator == null)
            {
                resultGenerator = (FixedLengthBonusResultGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.FixedLength);
            }
            return resultGenerator.GenerateBonusResults(bonusScore, stripLength, possibleItemResults);
        }
    }
}
