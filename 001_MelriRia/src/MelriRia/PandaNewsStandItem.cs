using UnityEngine;
namespace MelriRia
{
	public class PandaNewsStandItem : MonoBehaviour
	{
	}
}
