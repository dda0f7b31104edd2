/*
 * Displays a house interstitial on a required Screen component. loadInterstitial sets the
 * background sprite from a texture and stores the ad data and player. Of the two buttons wired in
 * Start, one reports the click and opens the ad URL and the other only closes. Both paths close
 * the Screen and then raise OnClose.
 */
using System;
using UnityEngine;
using MelriRia;

namespace MelriRia {
	[RequireComponent(typeof(Screen))]
	public class InterstitialScreen : MonoBehaviour {
		
		public tk2dUIItem closeButton;
		public tk2dUIItem openAdButton;

		public Action OnClose;

		private Screen screen;
		
		public GameObject backgroundSprite;

		private InterstitialData interstitialData;
		private IPlayer player;	
			
		// Use this for initialization
		void Start () {
			screen = GetComponent<Screen>();
			openAdButton.OnClick += onAdPressed;
			closeButton.OnClick += onClose;
		}
		
		public void loadInterstitial(Texture2D texture, InterstitialData interstitialData, IPlayer player)
		{
			SpriteRenderer spriteRenderer = backgroundSprite.GetComponent<SpriteRenderer>();

			// The pivot is at the centre and there is one pixel per unit, so the sprite spans as
			// many world units as the texture has pixels.
			spriteRenderer.sprite = Sprite.Create ( texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f), 1 );

			this.interstitialData = interstitialData;
			this.player = player;
		}
		
		private void onAdPressed()
		{
			InterstitialManager.sharedManager().reportInterstitialClicked(player, interstitialData.placement, InterstitialManager.InterstitialSource.MELRIRIA, interstitialData.to_app_id);
			Application.OpenURL(interstitialData.AdURL);
			onClose();
		}
		
		private void onClose()
		{
			screen.Close();
			if (OnClose != null) {
				OnClose();
			}
		}
	}
}
