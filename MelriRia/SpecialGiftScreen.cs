/*
 * Shows a special gift popup. Awake caches the child components and wires the claim button. Show
 * fills the background, currency icon, message and amount from a SpecialGift. A claim click closes
 * the screen and then runs the stored callback.
 */
using UnityEngine;
using System;

namespace MelriRia {
    [RequireComponent(typeof(Screen))]
    public class SpecialGiftScreen : MonoBehaviour {
        
        public GameObject background;
        public GameObject currencyImageObj;
        public GameObject claimButtonObj;
        public GameObject messageTextObj;
        public GameObject giftAmountTextObj;

        private Action onClose;
        private Screen screen;
        private tk2dUIItem claimButton;
        private SpriteRenderer bgRenderer;
        private SpriteRenderer currencyImageRenderer;
        private ITextComponent messageText;
        private ITextComponent giftAmountText;

        private void Awake() {
            claimButton = claimButtonObj.GetComponent<tk2dUIItem>();
            messageText = (ITextComponent)messageTextObj.GetComponent(typeof(ITextComponent));
            giftAmountText = (ITextComponent)giftAmountTextObj.GetComponent(typeof(ITextComponent));
            currencyImageRenderer = currencyImageObj.GetComponent<SpriteRenderer>();
            claimButton.OnClick += HandleOnClick;
            bgRenderer = background.GetComponent<SpriteRenderer>();
            screen = GetComponent<Screen>();
        }

        /// <summary>
        /// onClose runs inside the Close callback, after the screen has closed; the null check
        /// allows Show to be given no callback.
        /// </summary>
        private void HandleOnClick() {
            screen.Close(() => {
                if (onClose != null) {
                    onClose();
                }
            });
        }

        /// <summary>
        /// Reads the width and height of both textures, so they must be loaded first, for example
        /// with SpecialGift.loadPromotionTexture. Each sprite uses the whole texture, a centred
        /// pivot and one pixel per unit.
        /// </summary>
        public void Show(SpecialGift specialGift, Action onClose) {
            this.onClose = onClose;

            var bgTexture = specialGift.singlePackTexture;
            bgRenderer.sprite = Sprite.Create(bgTexture, new Rect(0, 0, bgTexture.width, bgTexture.height), new Vector2(.5f, .5f), 1f);

            var currencyImageTexture = specialGift.coinGraphicsTexture;
            currencyImageRenderer.sprite = Sprite.Create(currencyImageTexture, new Rect(0, 0, currencyImageTexture.width, currencyImageTexture.height), new Vector2(.5f, .5f), 1f);

            messageText.text = specialGift.Message;
            // Shows one combined figure: 500 coins and 20 premium coins display as a formatted
            // 520.
            giftAmountText.text = Tools.getNumericFormatString(specialGift.Coins + specialGift.PremiumCoins);
        }
    }
}
