using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// One coin pack on sale: its billing tag, price, coins, free coins and premium coins
	/// (diamonds). A discount from the inbox (CoinStoreManager.ApplyDiscount) raises the free coins
	/// and the diamonds by a percentage; coinsBeforeDiscount keeps the total before it.
	/// </summary>
	public class CoinPackData
	{
		public CoinPackData(string coinPackTag, double dollars, long coins, long freeCoins, int premiumCoins)
		{
			this.coinPackTag = coinPackTag;
			this.dollars = dollars;
			this.coins = coins;
			this.freeCoins = freeCoins;
			this.premiumCoins = premiumCoins;
			DisplayProperties = new List<string>();
		}

		public string coinPackTag { get; private set; }
		public double dollars { get; private set; }
		public long coins { get; private set; }
		public long freeCoins { get; private set; }
		public int premiumCoins { get; private set; }

		/// <summary>
		/// Display tags sent with the pack (for example "SURPRISE" or a badge name the store has an
		/// image for).
		/// </summary>
		public List<string> DisplayProperties { get; private set; }

		public int coinDiscountPercent { get; private set; }
		public int diamondDiscountPercent { get; private set; }

		/// <summary>
		/// The total the pack gave before the discount.
		/// </summary>
		public long coinsBeforeDiscount
		{
			get { return coins + freeCoins; }
		}

		/// <summary>
		/// Free coins once the discount is applied: the pack's free coins plus the percentage of its
		/// whole total, e.g. 1000 + 200 free at 50% gives 200 + 600 = 800.
		/// </summary>
		public long discountFreeCoins
		{
			get { return freeCoins + coinsBeforeDiscount * coinDiscountPercent / 100; }
		}

		public long totalCoins
		{
			get { return coins + discountFreeCoins; }
		}

		public long totalDiamonds
		{
			get { return premiumCoins + (long)premiumCoins * diamondDiscountPercent / 100; }
		}

		/// <summary>
		/// Replaces any earlier discount; 0 and 0 remove it.
		/// </summary>
		public void setDiscount(int coinIncreasePercent, int diamondIncreasePercent)
		{
			coinDiscountPercent = coinIncreasePercent;
			diamondDiscountPercent = diamondIncreasePercent;
		}

		/// <summary>
		/// Reads a pack in the server's form: coinPackTag, dollars, coins and freeCoins are required,
		/// premiumCoins and displayProperties are optional. Gives null when a required field is
		/// missing.
		/// </summary>
		public static CoinPackData fromJSON(JSONObject pack)
		{
			if (pack == null || !pack.hasFieldOfType("coinPackTag", JSONObject.Type.STRING) ||
				!pack.hasFieldOfType("dollars", JSONObject.Type.NUMBER) ||
				!pack.hasFieldOfType("coins", JSONObject.Type.NUMBER) ||
				!pack.hasFieldOfType("freeCoins", JSONObject.Type.NUMBER))
			{
				return null;
			}
			int premiumCoins = 0;
			if (pack.hasFieldOfType("premiumCoins", JSONObject.Type.NUMBER))
			{
				premiumCoins = (int)pack.GetField("premiumCoins").n;
			}
			CoinPackData data = new CoinPackData(pack.GetField("coinPackTag").str, pack.GetField("dollars").n,
				(long)pack.GetField("coins").n, (long)pack.GetField("freeCoins").n, premiumCoins);
			if (pack.hasFieldOfType("displayProperties", JSONObject.Type.ARRAY))
			{
				foreach (JSONObject property in pack.GetField("displayProperties").list)
				{
					if (!string.IsNullOrEmpty(property.str))
					{
						data.DisplayProperties.Add(property.str);
					}
				}
			}
			return data;
		}
	}
}
