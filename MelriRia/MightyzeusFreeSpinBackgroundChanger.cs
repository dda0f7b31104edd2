/*
 * Swaps the table and reel-board sprites for free-spin artwork and shakes the whole object.
 * RestoreBackground puts the original sprites back. Awake reads those originals from the children
 * named bg_table and bg_board, so a restore returns to the start-up art even after repeated
 * changes.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


namespace MelriRia
{   
    public class MightyzeusFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
    {
        public Sprite backgroundImageToPut;
        Sprite originalBackgroundSprite;
        SpriteRenderer backgroundChildSpriteRenderer;

        public Sprite reelsBackgroundToPut;
        Sprite originalReelsBackground;
        SpriteRenderer reelsBackgroundChildspriteRenderer;

        void Awake()
        {
            // Both children must exist, because Find returns null for a missing name and
            // GetComponent would then fail.
            backgroundChildSpriteRenderer = transform.Find("bg_table").GetComponent<SpriteRenderer>();
            originalBackgroundSprite = backgroundChildSpriteRenderer.sprite;

            reelsBackgroundChildspriteRenderer = transform.Find("bg_board").GetComponent<SpriteRenderer>();
            originalReelsBackground = reelsBackgroundChildspriteRenderer.sprite;
        }

        public void ChangeBackground()
        {
            backgroundChildSpriteRenderer.sprite = backgroundImageToPut;
            reelsBackgroundChildspriteRenderer.sprite = reelsBackgroundToPut;

            float duration = 3.0f;
            // Shakes this transform for 3 seconds with a shake amount of (10, 10, 0), which means
            // no movement on z.
            GoTween shakeTween = transform.shake(duration, new Vector3(10, 10, 0));
            shakeTween.play();

            StartCoroutine(this.getMenuBackAfterTransition());
        }


        /// <summary>
        /// Relies on the sprites captured in Awake, so calling it before ChangeBackground leaves
        /// the art unchanged.
        /// </summary>
        public void RestoreBackground()
        {
            backgroundChildSpriteRenderer.sprite = originalBackgroundSprite;
            reelsBackgroundChildspriteRenderer.sprite = originalReelsBackground;
        }

        IEnumerator getMenuBackAfterTransition()
        {
            yield return new WaitForSeconds(3.0f);
        }
    }
}
