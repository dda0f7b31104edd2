using UnityEngine;
namespace MelriRia
{
	public class InboxServiceUser : MonoBehaviour
	{
	}
}
