using UnityEngine;
// SHELL
namespace MelriRia
{
	public class RespinNumbersShuffleGraphicScript : MonoBehaviour
	{
	}
}
