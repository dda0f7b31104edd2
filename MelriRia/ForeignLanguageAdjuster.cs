/*
 * When the loaded SmartLocalization language is anything but "en", Awake can hide this object,
 * shift its local position by adjustmentVector, or both, as the two flags set.
 */
using UnityEngine;

using SmartLocalization;

namespace MelriRia
{
	public class ForeignLanguageAdjuster : MonoBehaviour 
	{
		[SerializeField]
		private bool shouldDisable;

		[SerializeField]
		private bool shouldAdjustTransform;
			
		[SerializeField]
		private Vector3 adjustmentVector;

		void Awake()
		{
			if(LocalizationManager.sharedManager.LoadedLanguage != "en")
			{
				if(shouldDisable)
				{
					this.gameObject.SetActive(false);
				}

				if(shouldAdjustTransform)
				{
					this.transform.localPosition += adjustmentVector;
				}
			}

		}
	}
}
