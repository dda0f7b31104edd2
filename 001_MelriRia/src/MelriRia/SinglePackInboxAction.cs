using UnityEngine;
namespace MelriRia
{
	public class SinglePackInboxAction
	{
	}
}
