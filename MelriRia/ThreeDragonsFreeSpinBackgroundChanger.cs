/*
 * Swaps the table and reel-board sprites of two named children for free-spin art, and
 * RestoreBackground swaps them back. The original sprites are captured in Awake, so Awake must run
 * before RestoreBackground can restore them.
 */
using UnityEngine;

namespace MelriRia
{ public class ThreeDragonsFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
    {


        public Sprite backgroundImageToPut;
        private Sprite originalBackgroundSprite;
        private SpriteRenderer backgroundChildSpriteRenderer;

        public Sprite reelsBackgroundToPut;
        private Sprite originalReelsBackground;
        private SpriteRenderer reelsBackgroundChildspriteRenderer;

        private void Awake()
        {


            // The children named bg_table and bg_board must exist and have SpriteRenderers;
            // otherwise Awake throws here.
            backgroundChildSpriteRenderer = this.transform.Find("bg_table").GetComponent<SpriteRenderer>();
            originalBackgroundSprite = backgroundChildSpriteRenderer.sprite;

            reelsBackgroundChildspriteRenderer = this.transform.Find("bg_board").GetComponent<SpriteRenderer>();
            originalReelsBackground = reelsBackgroundChildspriteRenderer.sprite;

        }
        public void ChangeBackground()
        {
            backgroundChildSpriteRenderer.sprite = backgroundImageToPut;

            reelsBackgroundChildspriteRenderer.sprite = reelsBackgroundToPut;

        }
        public void RestoreBackground()
        {
            // Uses the sprites recorded in Awake, so a sprite changed by anything else after Awake
            // is overwritten.
            backgroundChildSpriteRenderer.sprite = originalBackgroundSprite;

            reelsBackgroundChildspriteRenderer.sprite = originalReelsBackground;

        }

    }
}
