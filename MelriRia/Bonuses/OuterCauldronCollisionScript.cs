/*
 * Side-wall collider: any 2D collision with it asks the bonus object's CauldronFillingBonus to
 * play a random hit sound.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class OuterCauldronCollisionScript : MonoBehaviour {

		public GameObject bonusObject;

		void OnCollisionEnter2D (Collision2D other) 
        {
			bonusObject.GetComponent<CauldronFillingBonus>().reactToSideHit();
		}   
	}
}
