using UnityEngine;
namespace MelriRia
{
	public class AdData
	{
	}
}
