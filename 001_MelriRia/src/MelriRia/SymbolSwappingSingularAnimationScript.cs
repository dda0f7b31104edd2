using UnityEngine;
// SHELL
namespace MelriRia
{
	public class SymbolSwappingSingularAnimationScript : MonoBehaviour
	{
	}
}
