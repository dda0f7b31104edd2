using UnityEngine;
// SHELL
namespace MelriRia
{
	public class AnchoredCameraSetter : MonoBehaviour
	{
	}
}
