/*
 * Shows a coin-pack offer as a tab docked at the right edge of the screen. The tab slides out when
 * tapped, and slides back when tapped again or when the rest of the screen is tapped. Awake fixes
 * the docked position, and the public Construct then loads the image and sale id and wires up the
 * buttons. While the slider is out, a tap on the offer reports an analytics event and starts a
 * purchase through BillingManager, and onPurchase is called on success. Disable greys the graphic
 * and makes the buttons ignore taps until Enable is called.
 */
namespace MelriRia
{
	using System;
	using UnityEngine;
	using System.Collections.Generic;


	public class SlidingOffer : MonoBehaviour, IPromotionScreen
	{
		private ISlidingOfferVisualController visualController;
	
		public GameObject sliderButton;
		public GameObject OfferButton;
		public GameObject sliderGraphics;
		public Action<CoinPackData,string,string> onPurchase;
		private SpriteRenderer sliderGraphicsRender;
		
		private float xPositionMovement;
		private float sizeOfTabPixels = 50f;
		private float slideOutOffset = -60f;
		
		private bool isSliderOut = false;
		private bool isActive = true;
		
		private CoinPackData currentCoinPack;
		
		private BoxCollider boxCollider;
		private Screen myScreen;
		private tk2dUIItem screenButton;
		private Vector3 startingPosition;
		
		private IPlayer player;

		private string saleId = "N/A";

		#region monobehavior methods

		void Awake(){
			// Viewport point (1, 0.5) is the middle of the right edge; moving 50 units left from
			// it leaves that width of the graphic on screen as the tab.
			Vector3 topLeft = Camera.main.ViewportToWorldPoint (new Vector3(1,0.5f,0));
			Vector3 startingPoint = new Vector3 (topLeft.x, transform.position.y, transform.position.z);
			startingPoint += new Vector3(-sizeOfTabPixels,0,0);
			
			sliderGraphics.transform.position = startingPoint;
			// Kept in local space because Slide tweens localPosition; this is the docked, slid-in
			// position.
			startingPosition = sliderGraphics.transform.localPosition;
			
			boxCollider = GetComponent<BoxCollider> ();
			screenButton = GetComponent<tk2dUIItem>();

			visualController = GetComponent<ISlidingOfferVisualController>();
			
			screenButton.OnClick += HandleOnScreenButtonClick;
		}
		
		#endregion
		
		#region private methods
		private void HandleOnScreenButtonClick()
		{
			SlideIn ();
		}
		
		private void Construct(CoinPackData coinPack)
		{
			currentCoinPack = coinPack;
			
			if (sliderButton != null) {
				tk2dUIItem sliderClickButton = sliderButton.GetComponent<tk2dUIItem> ();
				sliderClickButton.OnClick += HandleOnSliderClick;
			}
			
			if (OfferButton != null) {
				tk2dUIItem offerButtonClick = OfferButton.GetComponent<tk2dUIItem> ();
				offerButtonClick.OnClick += HandleOnOfferClick;
			}
			if (sliderGraphics != null) {
				sliderGraphicsRender = sliderGraphics.GetComponent<SpriteRenderer>();
				// The slide distance is the sprite width plus slideOutOffset (-60), so a
				// 400-unit-wide graphic moves 340 units left.
				xPositionMovement = sliderGraphicsRender.bounds.size.x + slideOutOffset;
			}
		}
		#endregion
		
		#region IPromotionScreen

		public void Construct(Texture2D backgroundImage, IPromotionData promotionData, string placement, Player player = null)
		{
			// The promotion data must be a SlidingOfferDealData; its sale id is sent with the
			// slider's analytics events.
			SlidingOfferDealData slidingData =  promotionData as SlidingOfferDealData;

			this.saleId = slidingData.saleId;

			SpriteRenderer renderer = sliderGraphics.GetComponent<SpriteRenderer>();
			Rect rect = new Rect (0, 0, backgroundImage.width, backgroundImage.height);
			// A pivot of (0, 0.5) puts the sprite's left edge at the docked position, so the
			// graphic extends right, past the screen edge.
			renderer.sprite = Sprite.Create (backgroundImage, rect, new Vector2 (0,0.5f), 1f);
			Construct(slidingData.coinPack);
			this.player = player;

		if (visualController != null) 
		{
			visualController.Construct(promotionData.visualIndicationTags);
		}		
		}
		
		public void Close()
		{
			Destroy(gameObject);
		}
		
		public void Disable()
		{
			if (sliderGraphicsRender != null)
			{
				sliderGraphicsRender.color = Color.gray;
			}
			isActive = false;
		}
		
		public void Enable()
		{
			isActive = true;
			if (sliderGraphicsRender != null)
			{
				sliderGraphicsRender.color = Color.white;
			}
		}
		#endregion
		
		#region private methods
		#region button events
		private void HandleOnOfferClick()
		{
			if (!isActive)
			{
				return;
			}
			
			if (!isSliderOut)
			{
				return;
			}
			
			if (onPurchase != null)
			{
				Dictionary<string, string> param = new Dictionary<string, string> ();
				param.Add ("salid",this.saleId);
				AnalyticsManager.sharedManager().reportEventWithStandardParameters ("SINGLEPACK_SLIDER_CLICKED", param);
				// The click is reported before buying; onPurchase runs only from BillingManager's
				// success callback, with the receipt and sale id.
				BillingManager.sharedManager().Buy(currentCoinPack.coinPackTag, (purchasedItem, reciept) => 
													 {  onPurchase.Invoke(currentCoinPack, reciept, saleId);});
			}
		}
		
		private void HandleOnSliderClick()
		{
			if (!isActive)
			{
				return;
			}
			
			if (isSliderOut)
			{
				SlideIn ();
			}
			else
			{
				SlideOut ();
			}
		}
		#endregion
		
		private void Slide(Vector3 position, GoEaseType easeType)
		{
			// Killing running tweens first lets a slide reverse midway without two tweens
			// competing for the position.
			Go.killAllTweensWithTarget (sliderGraphics);
			GoTween tween = sliderGraphics.transform.localPositionTo (0.8f, position);
			tween.easeType = easeType;
			Go.addTween (tween);
		}
		
		private void SlideOut()
		{
			if (!isSliderOut)
			{
				// Enabling this object's collider lets screenButton receive taps while the slider
				// is out, and those taps call SlideIn.
				boxCollider.enabled = true;
				isSliderOut = true;
				
				Vector3 landingPosition = startingPosition + new Vector3(-xPositionMovement,0);
				Slide(landingPosition, GoEaseType.SineOut);
				Dictionary<string, string> param = new Dictionary<string, string> ();
				param.Add ("salid",this.saleId);
				AnalyticsManager.sharedManager().reportEventWithStandardParameters ("SINGLEPACK_SLIDER_OPENED", param);
			}
		}
		
		private void SlideIn()
		{
			if (isSliderOut)
			{
				boxCollider.enabled = false;
				isSliderOut = false;
				Slide(startingPosition, GoEaseType.SineIn);
				// Every close asks AdManager to show the promotion for the closed-slider
				// placement.
				AdManager.instance.showPromotion(AdManager.CLOSED_SLIDER_PLACEMENT);
			}
		}
		#endregion
	}
}
