using UnityEngine;
namespace MelriRia
{
	public class InboxMessageDisplay : MonoBehaviour
	{
	}
}
