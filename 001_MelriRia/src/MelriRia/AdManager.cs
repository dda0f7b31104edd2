using UnityEngine;
namespace MelriRia
{
	public class AdManager
	{
		public static AdManager instance;
		public enum AdNetworkId { A }
		public enum VideoAdNetworkId { A }
	}
}
