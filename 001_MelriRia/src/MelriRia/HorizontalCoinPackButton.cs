using UnityEngine;
namespace MelriRia
{
	public class HorizontalCoinPackButton : MonoBehaviour
	{
	}
}
