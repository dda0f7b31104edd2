/*
 * Swaps free-spin artwork on the table and reel-board sprites (found as children), the left and
 * right ways signs, and optional upper and lower dashboards. Awake records each original sprite,
 * and RestoreBackground writes those records back. A restore therefore returns to the start-up art
 * however many times ChangeBackground ran.
 */
using UnityEngine;


namespace MelriRia
{   
    public class RhinoFreeSpinBackgroundChanger : MonoBehaviour, IBackgroundChanger
    {
        public Sprite backgroundImageToPut;
		Sprite originalBackgroundSprite;
		SpriteRenderer backgroundChildSpriteRenderer;

        public SpriteRenderer leftWaysSign;
        public SpriteRenderer rightWaysSign;
        
        public Sprite leftWaysSprite;
        public Sprite rightWaysSprite;

        Sprite originaLeftWaysSprite;
        Sprite originalRightWaysSprite;

        public SpriteRenderer upperDashboard;
        public Sprite upperDashBoardSprite;
        Sprite originalUpperDashboardSprite;

        public SpriteRenderer bottomDashboard;
        public Sprite bottomDashboardSprite;
        Sprite originalBottomDashboardSprite;

        public Sprite reelsBackgroundToPut;
        Sprite originalReelsBackground;
        SpriteRenderer reelsBackgroundChildspriteRenderer;

        void Awake()
        {
            // The children bg_table and bg_board must exist, because Find returns null for a
            // missing name.
            backgroundChildSpriteRenderer = transform.Find("bg_table").GetComponent<SpriteRenderer>();
		    originalBackgroundSprite = backgroundChildSpriteRenderer.sprite;

            reelsBackgroundChildspriteRenderer = transform.Find("bg_board").GetComponent<SpriteRenderer>();
		    originalReelsBackground = reelsBackgroundChildspriteRenderer.sprite;

            // The dashboards are optional and null-checked in every method. The ways signs are not
            // checked and must be assigned.
            if (bottomDashboard != null)
            {
                originalBottomDashboardSprite = bottomDashboard.sprite;
            }

            if (upperDashboard != null)
            {
                originalUpperDashboardSprite = upperDashboard.sprite;
            }
            
            originaLeftWaysSprite 	= leftWaysSign.sprite;
            originalRightWaysSprite = rightWaysSign.sprite;
        }

		public void ChangeBackground()
        {
			backgroundChildSpriteRenderer.sprite = backgroundImageToPut;
            reelsBackgroundChildspriteRenderer.sprite = reelsBackgroundToPut;

            if (upperDashboard != null)
            {
                upperDashboard.sprite = upperDashBoardSprite;
            }

            if (bottomDashboard != null)
            {
                bottomDashboard.sprite = bottomDashboardSprite;
            }

            // The ways signs are swapped on every change, with no check.
            leftWaysSign.sprite = leftWaysSprite;
            rightWaysSign.sprite =  rightWaysSprite;
        }
		
		
		/// <summary>
		/// Uses the sprites captured in Awake, so calling it before ChangeBackground leaves the art
		/// unchanged.
		/// </summary>
		public void RestoreBackground()
		{
			backgroundChildSpriteRenderer.sprite = originalBackgroundSprite;
            reelsBackgroundChildspriteRenderer.sprite = originalReelsBackground;

            if (upperDashboard != null)
            {
                upperDashboard.sprite = originalUpperDashboardSprite;
            }

            if (bottomDashboard != null)
            {
                bottomDashboard.sprite = originalBottomDashboardSprite;
            }

            leftWaysSign.sprite =  originaLeftWaysSprite;
            rightWaysSign.sprite =  originalRightWaysSprite;
		}
    }
}
