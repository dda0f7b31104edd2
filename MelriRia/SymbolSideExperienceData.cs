/*
 * Holds one immutable snapshot of the side bar after a resolve: the reward, progress, counts,
 * current and next goals and targets, multiplier and progressive value.
 */
namespace MelriRia
{
    public class SymbolSideExperienceData
    {
        public SymbolSideExperienceData(long currentReward, float progress, 
            int numberOfSymbolsCollected, int numberOfSymbolsToCollect, int nextNumberOfSymbolsToCollect, string symbolToCollect, string nextSymbolToCollect, int multiplier, long progressiveValue = 0)
        {
            this.currentReward = currentReward;
            this.progress = progress;
            this.numberOfSymbolsCollected = numberOfSymbolsCollected;
            this.numberOfSymbolsToCollect = numberOfSymbolsToCollect;
            this.nextNumberOfSymbolsToCollect = nextNumberOfSymbolsToCollect;
            this.symbolToCollect = symbolToCollect;
            this.nextSymbolToCollect = nextSymbolToCollect;
            this.multiplier = multiplier;
            this.progressiveValue = progressiveValue;
        }
        /// <summary>
        /// Exact equality works because progress is produced by clamping, which yields exactly 1
        /// once the count reaches the goal.
        /// </summary>
        public bool progressComplete { get { return progress == 1; } }
        public string symbolToCollect { get; private set; }
        public string nextSymbolToCollect { get; private set; }

        public long currentReward { get; private set; }
                
        public float progress { get; private set; }
        public int numberOfSymbolsCollected { get; private set; }
        public int numberOfSymbolsToCollect { get; private set; }
        public int nextNumberOfSymbolsToCollect { get; private set; }
        public int multiplier { get; private set; }
        /// <summary>
        /// Defaults to 0; only the combination path passes a value, namely the reward before the
        /// multiplier.
        /// </summary>
        public long progressiveValue { get; private set; }
    }
}
