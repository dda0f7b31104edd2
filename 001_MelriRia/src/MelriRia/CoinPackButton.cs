using UnityEngine;
namespace MelriRia
{
	public class CoinPackButton : MonoBehaviour
	{
	}
}
