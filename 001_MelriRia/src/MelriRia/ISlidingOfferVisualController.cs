using UnityEngine;
namespace MelriRia
{
	public interface ISlidingOfferVisualController
	{
	}
}
