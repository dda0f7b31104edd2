using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Vegas lobby's Facebook corner: the Panda lobby's, with the sent-gifts indication shown after
	/// the friends' gifts were sent.
	/// </summary>
	public class VegasSlotsFacebookGUIComponent : PandaFBGuiComponent
	{
		/// <summary>
		/// Shown after the gifts to the friends were sent.
		/// </summary>
		public GameObject giftsSentObject;

		public void onSuccessfulGiftsResponse()
		{
			if (giftsSentObject != null)
			{
				giftsSentObject.SetActive(true);
			}
		}
	}
}
