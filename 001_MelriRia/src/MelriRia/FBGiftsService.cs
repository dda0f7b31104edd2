using UnityEngine;
namespace MelriRia
{
	public class FBGiftsService
	{
		public static FBGiftsService instance;
	}
}
