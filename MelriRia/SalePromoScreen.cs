/*
 * Shows a sale promotion over a supplied background texture and reports the outcome through two
 * delegates. onSalePromoBuy fires on the buy button; onSalePromoClosed fires on the close button
 * or the back button. Start pins the close button near the top-right of the display. loadImage
 * builds a sprite from the texture and, for two app ids, scales it to cover the screen. The
 * texture is destroyed once the Screen's close animation completes.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class SalePromoScreen : MonoBehaviour, IBackButtonListener
	{
		public delegate void OnSalePromoBuy(SalePromoScreen salePromoScreen);
		public delegate void OnSalePromoClosed();

		public OnSalePromoBuy onSalePromoBuy;
		public OnSalePromoClosed onSalePromoClosed;

		public tk2dUIItem closeButton;
		public tk2dUIItem buyButton;

		private Screen screen;
		private Action onCloseAction;

		public GameObject backgroundSprite;
		private Texture2D _texture;


		public void onBackButtonPress()
		{
			onClose ();
		}

		void Start()
		{
			screen = GetComponent<Screen>();
			
			buyButton.OnClickUIItem += onBuy;
			closeButton.OnClick += onClose;
			
			Vector3 screenPos = Camera.main.WorldToScreenPoint (closeButton.transform.position);
			// The button is taken to screen space, x is set to width/1.05 (1905 px on a 2000 px
			// display), and it is mapped back to world; the second pass does the same for y at
			// height/1.09.
			Vector3 newScreenPosX = new Vector3 (UnityEngine.Screen.width / 1.05f, screenPos.y, screenPos.z); 
			closeButton.transform.position = Camera.main.ScreenToWorldPoint (newScreenPosX); 
			
			screenPos = Camera.main.WorldToScreenPoint (closeButton.transform.position);
			Vector3 newScreenPosY = new Vector3 (screenPos.x, UnityEngine.Screen.height / 1.09f, screenPos.z);
			closeButton.transform.position = Camera.main.ScreenToWorldPoint (newScreenPosY);
		}

		void OnDestroy()
		{
			onSalePromoClosed = null;
			onSalePromoBuy = null;
			
			backgroundSprite = null;
			closeButton = null;
			buyButton = null;
		}

		private void onBuy(tk2dUIItem sender)
		{
			// The buttons are disabled only when the coin store can be displayed; otherwise they
			// stay active.
			if(CoinStoreManager.instance.canStoreBeDsiplayed)
			{
				closeButton.enabled = false;
				buyButton.enabled = false;
			}
			onSalePromoBuy(this);
		}
		
		public void onClose()
		{
			closeButton.enabled = false;
			buyButton.enabled = false;

			// Destroying the texture in the close callback, after the animation, keeps the
			// background sprite drawable while the screen animates out.
			screen.Close(()=>{
				Destroy(_texture);
			});
			onSalePromoClosed();
		}
		


		public void loadImage(Texture2D texture)
		{
			_texture = texture;
			
			SpriteRenderer spriteRenderer = backgroundSprite.GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0.5f,0.5f)); 
			
			if (GameConfig.data.APP_ID == "casinoslots" || GameConfig.data.APP_ID == "egyptslots") {
				ResizeSpriteToFillScreen (backgroundSprite, Camera.main, 1, 1);
			}
		}
		
		
		void ResizeSpriteToFillScreen(GameObject theSprite, Camera theCamera, int fitToScreenWidth, int fitToScreenHeight)
		{
			
			ResizeSpriteToFitScreen (theSprite, theCamera, fitToScreenWidth, fitToScreenHeight);
			
			float largerScale;
			
			// Fitting sets x and y scales independently; using the larger for both keeps the
			// aspect ratio and covers the screen, cropping the other axis. For example, scales 1.2
			// and 0.8 both become 1.2.
			largerScale = Mathf.Max(theSprite.transform.localScale.x, theSprite.transform.localScale.y);
			theSprite.transform.localScale = new Vector2 (largerScale, largerScale);
			
		}
		
		void ResizeSpriteToFitScreen(GameObject theSprite, Camera theCamera, int fitToScreenWidth, int fitToScreenHeight)
		{
			SpriteRenderer sr = theSprite.GetComponent<SpriteRenderer> ();
			theSprite.transform.localScale = new Vector3 (1, 1, 1);
			
			float spriteWidth = sr.sprite.bounds.size.x;
			float spriteHeight = sr.sprite.bounds.size.y;
			
			
			tk2dCamera cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<tk2dCamera>();
			float GAME_UNITCONVERTION = 1.204f;
			
			// World height is twice orthographicSize divided by the fixed 1.204 factor and by the
			// tk2d pixels-per-meter; width then follows the display's aspect ratio.
			float worldScreenHeight = (float)(theCamera.orthographicSize * 2.0) / GAME_UNITCONVERTION / cam.CameraSettings.orthographicPixelsPerMeter;
			
			float worldScreenWidth = (float)(worldScreenHeight / UnityEngine.Screen.height * UnityEngine.Screen.width);
			
			// A zero divisor leaves that axis at scale 1; a divisor of 2 fits the sprite to half
			// the screen on that axis.
			if (fitToScreenWidth != 0) {
				Vector2 sizeTmp = new Vector2 (worldScreenWidth / spriteWidth / (float)fitToScreenWidth, theSprite.transform.localScale.y);
				theSprite.transform.localScale = sizeTmp;
			}
			
			if (fitToScreenHeight != 0)
			{
				Vector2 sizeTmp = new Vector2 (theSprite.transform.localScale.x, (float)worldScreenHeight / (float)spriteHeight / (float)fitToScreenHeight);
				theSprite.transform.localScale = sizeTmp;
			}
			
		}

	}
}
