/*
 * Chooses one of two bonus prefabs at random when it wakes and instantiates it. StartBonus is
 * forwarded to that instance, and the picker object is then destroyed.
 */
using UnityEngine;
using TMPro;

namespace MelriRia
{
	public class EmperorBonusPicker : AbstractBonus
	{
		private AbstractBonus mBonus;
		
		private static readonly string[] BONUSE_PREFAB_NAMES = {
			"bonus_gameshow",
			"bonus_fishing",
		};
		
		void Awake() {
			
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(
				BONUSE_PREFAB_NAMES [Random.Range (0, BONUSE_PREFAB_NAMES.Length)], resourceRequestTag);
			mBonus = GameObject.Instantiate (prefab).GetComponent<AbstractBonus> ();
		}
		
		public override void StartBonus(int scoreAmount, System.Action<int> onBonusEnd){
			mBonus.StartBonus (scoreAmount, onBonusEnd);
			// Only the picker is destroyed; the instantiated bonus is a separate object and
			// carries on with the forwarded callback.
			Destroy (this.gameObject);
		}
	}
}
