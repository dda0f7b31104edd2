/*
 * Shows a single buy button: a click closes the Screen and then raises onBuyPressed, leaving the
 * purchase itself to subscribers.
 */
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class NoMoreCoinsScreen : MonoBehaviour
    {
        public delegate void buyPressed();
        public event buyPressed onBuyPressed;
        public tk2dUIItem buyButton;

        private Screen screen;

        void OnDestroy()
        {
            this.onBuyPressed = null;
            this.buyButton = null;
            this.screen = null;
        }

        // Use this for initialization
        void Start()
        {
            this.screen = GetComponent<Screen>();
            this.buyButton.OnClick += onBuy;
        }

        void onBuy()
        {
            // The event is raised after Close is requested, and OnDestroy clears its subscribers.
            this.screen.Close();
            this.onBuyPressed();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
