/*
 * Swaps the table and reel-board sprites for free-spin art and spawns a falling-snow particle
 * clone. RestoreBackground puts back the sprites recorded in Awake, then stops the clone's
 * emission and destroys it five seconds later. The delay lets particles already in the air finish
 * falling.
 */
using UnityEngine;

namespace MelriRia
{
    public class WolvesFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
    {


        public Sprite backgroundImageToPut;
        private Sprite originalBackgroundSprite;
        private SpriteRenderer backgroundChildSpriteRenderer;

        public Sprite reelsBackgroundToPut;
        private Sprite originalReelsBackground;
        private SpriteRenderer reelsBackgroundChildspriteRenderer;

        public GameObject fallingSnow;
        private GameObject fallingSnowClone;

        private void Awake()
        {


            // The children named bg_table and bg_board must exist with SpriteRenderers, because
            // their current sprites become the restore targets.
            backgroundChildSpriteRenderer = this.transform.Find("bg_table").GetComponent<SpriteRenderer>();
            originalBackgroundSprite = backgroundChildSpriteRenderer.sprite;

            reelsBackgroundChildspriteRenderer = this.transform.Find("bg_board").GetComponent<SpriteRenderer>();
            originalReelsBackground = reelsBackgroundChildspriteRenderer.sprite;

        }
        public void ChangeBackground()
        {
            backgroundChildSpriteRenderer.sprite = backgroundImageToPut;

            reelsBackgroundChildspriteRenderer.sprite = reelsBackgroundToPut;

            // The clone is spawned without a parent, so it does not follow this object's
            // transform.
            fallingSnowClone = GameObject.Instantiate(fallingSnow);

            // The fallingSnow prefab must have a ParticleSystem on its root object.
            fallingSnowClone.GetComponent<ParticleSystem>().Play();





        }
        public void RestoreBackground()
        {
            backgroundChildSpriteRenderer.sprite = originalBackgroundSprite;

            reelsBackgroundChildspriteRenderer.sprite = originalReelsBackground;

            // Restoring before any change finds no clone and only resets the sprites.
            if (fallingSnowClone != null)
            {
                fallingSnowClone.GetComponent<ParticleSystem>().Stop();
                // The five-second delay lets the stopped system's live particles finish before the
                // clone is removed.
                Destroy(fallingSnowClone.gameObject, 5);
            }


        }

    }
}
