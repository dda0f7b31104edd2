using System.Collections.Generic;
using System.Linq;
using MelriRia.Bonuses;
using Xunit;

namespace MelriRia.Tests
{
    public class BonusTests : EngineTest
    {
        private static int SumOfValues(List<BonusResultEntry> strip)
        {
            return strip.Where(e => e.EntryType == BonusEntryType.DecimalValue).Sum(e => (int)e.EntryValue);
        }

        // A pick bonus (cat, discus, balloons, lucky rainbows...) asks the factory for the limited
        // length generator and gets its win split into at most maxStripLength picks of whole
        // denominations that add up to the win.
        [Fact]
        public void LimitedLengthGeneratorFromTheFactorySplitsTheWinIntoWholeDenominations()
        {
            for (int i = 0; i < 30; i++)
            {
                var generator = (LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                    BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
                List<BonusResultEntry> strip = generator.GenerateBonusResults(500, 5, 25);
                Assert.InRange(strip.Count, 1, 5);
                Assert.All(strip, e => Assert.True((int)e.EntryValue >= 25 && (int)e.EntryValue % 25 == 0));
                Assert.Equal(500, SumOfValues(strip));
            }
        }

        // Mythology (4 cloud rows) and money jar (3 jars) read the strip front to back: fewer
        // entries than picks means a losing pick, a full run is followed by the completion reward.
        [Fact]
        public void CompletionRewardStripIsShortOrFullPlusTheReward()
        {
            for (int i = 0; i < 40; i++)
            {
                List<BonusResultEntry> strip = new LimitedLengthBonusResultsGeneratorWithCompletionReward().GenerateBonusResults(400, 4, 25);
                Assert.Contains(strip.Count, new[] { 1, 2, 3, 5 });
                Assert.Equal(400, SumOfValues(strip));
            }
            // A win of two units cannot fill every pick plus the reward.
            List<BonusResultEntry> small = new LimitedLengthBonusResultsGeneratorWithCompletionReward().GenerateBonusResults(50, 4, 25);
            Assert.InRange(small.Count, 1, 2);
            Assert.Equal(50, SumOfValues(small));
        }

        // Treasure hunt and Robinson Crusoe: items are drawn at most once per round and an AGAIN
        // marker (read back as UnlimitedLengthEnum) starts the next round.
        [Fact]
        public void InventoryStripUsesEachItemOncePerRoundUntilTheWinIsReached()
        {
            var generator = (UnlimitedLengthWithInventoryBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                BonusResultsGeneratorFactory.BonusResultsGeneratorType.UnlimitedLengthWithInventory);
            for (int i = 0; i < 20; i++)
            {
                List<BonusResultEntry> strip = generator.GenerateBonusResult(325, new List<int> { 25, 50, 100 });
                Assert.Equal(325, SumOfValues(strip));
                var round = new List<int>();
                foreach (BonusResultEntry entry in strip)
                {
                    if (entry.EntryType == BonusEntryType.EnumValue)
                    {
                        Assert.Equal(UnlimitedLengthEnum.AGAIN, (UnlimitedLengthEnum)entry.EntryValue);
                        round.Clear();
                        continue;
                    }
                    Assert.DoesNotContain((int)entry.EntryValue, round);
                    round.Add((int)entry.EntryValue);
                }
            }
        }

        // Bucket filling (rings in boxes): the bucket the score falls in is filled to its
        // capacity, every other bucket stays short of it.
        [Fact]
        public void BucketFillingFillsOnlyTheBucketOfTheScore()
        {
            var generator = (LimitedLengthBucketFillingBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithBucketFilling);
            var sizes = new List<int> { 3, 3, 3 };
            var ratios = new List<int> { 1, 1, 1 };
            foreach (var (score, bucket) in new[] { (100, 0), (300, 1), (600, 2) })
            {
                List<BonusResultEntry> strip = generator.GenerateBonusResults(score, 8, sizes, ratios);
                for (int b = 0; b < sizes.Count; b++)
                {
                    int count = strip.Count(e => (int)e.EntryValue == b);
                    if (b == bucket) Assert.Equal(3, count); else Assert.InRange(count, 0, 2);
                }
            }
            Assert.Equal(new List<int> { 3, 3, 3 }, sizes);
        }

        private static VideoPokerHand Hand(params (eCardsSuit, eCardValue)[] cards)
        {
            return new VideoPokerHand(cards.Select(c => new VideoPokerCard(c.Item1, c.Item2)).ToArray());
        }

        // Video poker scores deuces wild hands by the card values' numbers (ace 1 and 14 for
        // straights, jack to king 11 to 13) and marks the cards that win.
        [Fact]
        public void VideoPokerRanksDeucesWildHands()
        {
            var S = eCardsSuit.SPADES; var H = eCardsSuit.HEARTS;
            Assert.Equal(ePokerResult.POKER_RESULT_ROYALFLUSH,
                Hand((S, eCardValue.TEN), (S, eCardValue.JACK), (S, eCardValue.QUEEN), (S, eCardValue.KING), (S, eCardValue.ACE)).findPokerMatches());
            Assert.Equal(ePokerResult.POKER_RESULT_WILDROYALFLUSH,
                Hand((S, eCardValue.TEN), (H, eCardValue.TWO_WILD), (S, eCardValue.QUEEN), (S, eCardValue.KING), (S, eCardValue.ACE)).findPokerMatches());
            Assert.Equal(ePokerResult.POKER_RESULT_STRAIGHT,
                Hand((S, eCardValue.ACE), (H, eCardValue.TWO), (S, eCardValue.THREE), (H, eCardValue.FOUR), (S, eCardValue.FIVE)).findPokerMatches());
            Assert.Equal(ePokerResult.POKER_RESULT_FOURDUCES,
                Hand((S, eCardValue.TWO_WILD), (H, eCardValue.TWO_WILD), (S, eCardValue.TWO_WILD), (H, eCardValue.TWO_WILD), (S, eCardValue.NINE)).findPokerMatches());

            VideoPokerHand kings = Hand((S, eCardValue.KING), (H, eCardValue.THREE), (H, eCardValue.KING), (S, eCardValue.SEVEN), (H, eCardValue.NINE));
            Assert.Equal(ePokerResult.POKER_RESULT_JACKORHIGHER, kings.findPokerMatches());
            Assert.Equal(new[] { true, false, true, false, false }, kings.WininngCards);
            Assert.Equal(ePokerResult.POKER_RESULT_NONE,
                Hand((S, eCardValue.TEN), (H, eCardValue.TEN), (S, eCardValue.THREE), (H, eCardValue.SEVEN), (S, eCardValue.NINE)).findPokerMatches());
        }

        // A fixed-option machine draws its bonus from the roulette wheel: the score is the slice
        // the data tells the wheel to stop on, and Reset clears the draw before the next spin.
        [Fact]
        public void RouletteBonusScoreMatchesTheSliceItReports()
        {
            var generator = new FixedOptionBonusScoreGenerator(FixedOptionBonusType.Roullette);
            int score = generator.GenerateBonusScore();
            var data = (RoulletteScoreGenerator.RouletteResultData)generator.getBonusResultData();
            Assert.Equal(RoulletteScoreGenerator.SLICE_SCORES[data.sliceIndex], score);
            Assert.Equal(data.sliceIndex.ToString(), generator.getBonusReportParameters()["roulette_slice"]);
            generator.Reset();
            Assert.Null(generator.getBonusResultData());
        }
    }
}
