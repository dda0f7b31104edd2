using UnityEngine;
// SHELL
namespace MelriRia
{
	public class WildSymbolWildPathScript : MonoBehaviour
	{
	}
}
