using UnityEngine;
namespace MelriRia
{
	public class InboxMessage
	{
	}
}
