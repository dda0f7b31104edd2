using UnityEngine;
namespace MelriRia
{
	public class InboxService : MonoBehaviour
	{
		public static InboxService instance;
	}
}
