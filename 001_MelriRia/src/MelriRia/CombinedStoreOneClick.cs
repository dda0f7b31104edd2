using UnityEngine;
namespace MelriRia
{
	public class CombinedStoreOneClick : MonoBehaviour
	{
	}
}
