using UnityEngine;
// SHELL
namespace MelriRia
{
	public class MachineGUI : MonoBehaviour
	{
	}
}
