/*
 * Removes ingredients that reach this trigger by fading their sprite over a short tween and
 * destroying them afterwards.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class destructionCollisionScript : MonoBehaviour {

		void OnTriggerEnter2D (Collider2D other) 
        {
			destroyItem(other.gameObject);
		}   

        void destroyItem(GameObject other)
        {
            // Disabling the collider first keeps the fading item from touching other triggers,
            // such as the cauldron's catch, before it is gone.
            other.GetComponent<CircleCollider2D>().enabled = false;
            GoTween fadeOutTween = other.GetComponent<tk2dSprite>().Fade(0.2f, 0f);
            fadeOutTween.setOnCompleteHandler( tween =>
            {
                Destroy(other);
            });
            Go.addTween(fadeOutTween);
        }
	}
}
