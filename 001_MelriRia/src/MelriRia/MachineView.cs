using UnityEngine;
// SHELL
namespace MelriRia
{
	public class MachineView : MonoBehaviour
	{
	}
}
