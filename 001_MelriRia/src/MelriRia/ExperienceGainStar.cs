using UnityEngine;
// SHELL
namespace MelriRia
{
	public class ExperienceGainStar : MonoBehaviour
	{
	}
}
