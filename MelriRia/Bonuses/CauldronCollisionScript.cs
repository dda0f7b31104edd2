/*
 * Catch trigger: any 2D collider entering it is destroyed and reported as a catch to the bonus
 * object's CauldronFillingBonus.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
	public class CauldronCollisionScript : MonoBehaviour {

		public GameObject bonusObject;

		void OnTriggerEnter2D (Collider2D other) {
			Destroy(other.gameObject);
			bonusObject.GetComponent<CauldronFillingBonus>().CollisionDetected();
		}   
	}
}
