namespace MelriRia
{
	/// <summary>
	/// Optional look of a sliding offer: it is given the offer's visual indication tags (badges such
	/// as "BEST_VALUE") once the offer is built.
	/// </summary>
	public interface ISlidingOfferVisualController
	{
		void Construct(string[] visualIndicationTags);
	}
}
