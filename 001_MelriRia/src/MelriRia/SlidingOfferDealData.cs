using UnityEngine;
namespace MelriRia
{
	public class SlidingOfferDealData
	{
	}
}
