namespace MelriRia
{
	/// <summary>
	/// The video promotion: coins and gems for watching a video, read as the video ad info gives
	/// them ("reward_coins", "reward_gems"; none when missing). Its screen prefab is named after
	/// its screen class.
	/// </summary>
	public class VideoPromoData : ImagePromotionData
	{
		public static readonly string SCREEN_PREFAB_NAME = (typeof(VideoPromoScreen)).Name;

		public long coinsReward { get; private set; }
		public int gemsReward { get; private set; }

		public override string promotionType { get { return "video_promotion"; } }
		public override string prefabName { get { return SCREEN_PREFAB_NAME; } }
		public override string promotionName { get { return "Video Promotion"; } }

		protected override bool readData(JSONObject data)
		{
			coinsReward = data.hasFieldOfType("reward_coins", JSONObject.Type.NUMBER) ? (long)data.GetField("reward_coins").n : 0;
			gemsReward = data.hasFieldOfType("reward_gems", JSONObject.Type.NUMBER) ? (int)data.GetField("reward_gems").n : 0;
			return true;
		}
	}
}
