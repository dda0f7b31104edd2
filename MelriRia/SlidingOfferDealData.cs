namespace MelriRia
{
	/// <summary>
	/// A single pack sale shown as the sliding offer at the screen's edge (SlidingOffer); its data
	/// is read as a single pack sale's, and its visual indication tags pick the offer's badges.
	/// </summary>
	public class SlidingOfferDealData : SinglePackDealData
	{
		public override string promotionType
		{
			get { return "slider_pack_promotion"; }
		}

		public override string prefabName
		{
			get { return "SlidingOfferScreen"; }
		}

		public override string promotionName
		{
			get { return "Sliding Offer"; }
		}
	}
}
