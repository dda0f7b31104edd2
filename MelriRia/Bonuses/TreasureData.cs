/*
 * An unchanging pairing of a TreasureType with a win amount, used for one card pick.
 */
namespace MelriRia.Bonuses
{
    public class TreasureData
    {
        public TreasureData(int winAmount, TreasureType type)
        {
            this.type = type;
            this.winAmount = winAmount;
        }

        public TreasureType type { get; private set; }

        public int winAmount { get; private set; }
    }
}
