using UnityEngine;
// SHELL
namespace MelriRia
{
	public class CompassSymbolAnimationScript : MonoBehaviour
	{
	}
}
