namespace MelriRia
{
	/// <summary>
	/// The url promotion: its screen leads to the answer's "url".
	/// </summary>
	public class URLPromotionData : ImagePromotionData
	{
		public string url { get; private set; }

		public override string promotionType { get { return "url_promotion"; } }
		public override string prefabName { get { return typeof(URLPromotionScreen).Name; } }
		public override string promotionName { get { return "URL Promotion"; } }

		protected override bool readData(JSONObject data)
		{
			string value;
			bool hasUrl = data.GetStringSafe(out value, "url");
			url = value;
			return hasUrl;
		}
	}
}
