using UnityEngine;
namespace MelriRia
{
	public class CoinStoreCollectComponent : MonoBehaviour
	{
	}
}
