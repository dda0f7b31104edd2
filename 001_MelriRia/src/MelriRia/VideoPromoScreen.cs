using UnityEngine;
namespace MelriRia
{
	public class VideoPromoScreen : MonoBehaviour
	{
	}
}
