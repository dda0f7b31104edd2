using UnityEngine;
namespace MelriRia
{
	public class SinglePackDealData
	{
	}
}
