using UnityEngine;
// SHELL
namespace MelriRia
{
	public class OneTimeParticleTrail : MonoBehaviour
	{
	}
}
