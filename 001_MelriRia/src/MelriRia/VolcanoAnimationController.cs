using UnityEngine;
// SHELL
namespace MelriRia
{
	public class VolcanoAnimationController : MonoBehaviour
	{
	}
}
