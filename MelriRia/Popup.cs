using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// A popup closed by its close button.
    /// </summary>
    [RequireComponent(typeof(Screen))]
    public class Popup : MonoBehaviour
    {
        public tk2dUIItem closeButton;

        private Screen screen;

        // Use this for initialization
        void Start()
        {
            this.screen = GetComponent<Screen>();
            this.closeButton.OnClick += onClose;
        }

        void onClose()
        {
            this.screen.Close();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
