using UnityEngine;
// SHELL
namespace MelriRia
{
	public class LineDrawer : MonoBehaviour
	{
	}
}
