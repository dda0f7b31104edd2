/*
 * Swaps the table and reel-board sprites for free-spin art and adds a lightning effect. It also
 * shakes this object for three seconds by (10, 10, 0). RestoreBackground turns the lightning off
 * and puts back the sprites recorded in Awake. The shake is not stopped by RestoreBackground.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia
{
    public class WizardFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
    {


        public Sprite backgroundImageToPut;
        private Sprite originalBackgroundSprite;
        private SpriteRenderer backgroundChildSpriteRenderer;

        public Sprite reelsBackgroundToPut;
        private Sprite originalReelsBackground;
        private SpriteRenderer reelsBackgroundChildspriteRenderer;

        public GameObject menuToHideOnTransition;

        public GameObject lightningEffectObject;

        private void Awake()
        {


            // The children named bg_table and bg_board must exist with SpriteRenderers, and their
            // current sprites are stored for RestoreBackground.
            backgroundChildSpriteRenderer = this.transform.Find("bg_table").GetComponent<SpriteRenderer>();
            originalBackgroundSprite = backgroundChildSpriteRenderer.sprite;

            reelsBackgroundChildspriteRenderer = this.transform.Find("bg_board").GetComponent<SpriteRenderer>();
            originalReelsBackground = reelsBackgroundChildspriteRenderer.sprite;

        }
        public void ChangeBackground()
        {
            backgroundChildSpriteRenderer.sprite = backgroundImageToPut;

            reelsBackgroundChildspriteRenderer.sprite = reelsBackgroundToPut;

            float lightningShakeDurationSec = 3;

            // The shake tween is created first and only runs once play() is called. The lightning
            // object is enabled between creation and playing.
            var shaking = this.gameObject.transform.shake(lightningShakeDurationSec, new Vector3(10, 10, 0));
            lightningEffectObject.SetActive(true);
            shaking.play();
            // StartCoroutine needs this component's GameObject to be active, or Unity will not
            // start it.
            StartCoroutine(getMenuBackAfterTransition());
       



        }
        public void RestoreBackground()
        {
            lightningEffectObject.SetActive(false);
            backgroundChildSpriteRenderer.sprite = originalBackgroundSprite;

            reelsBackgroundChildspriteRenderer.sprite = originalReelsBackground;

        }



        /// <summary>
        /// Waits three seconds, the same length as the shake, and then ends without further action.
        /// </summary>
        IEnumerator getMenuBackAfterTransition()
        {


            yield return new WaitForSeconds(3);
        }
    }
}
