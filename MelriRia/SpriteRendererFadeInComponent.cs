using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// This component takes a SpriteRenderer and fades it upon start. To control a fade in the middle of
    /// a scene you'll want to disable this component and just manually control the SpriteRenderer. This component is 
    /// simply for quick use scenarios.
    /// </summary>
    public class SpriteRendererFadeInComponent : MonoBehaviour
    {
        public float alphaToFadeTo; // can be used to fade to partial alpha (greater than 0 and less than 1)
        public float durationOfFade;

        /// <summary>
        /// We privately save our SpriteRenderer so we can read it upon Start
        /// </summary>
        private SpriteRenderer spriteRenderer;

        /// <summary>
        /// Awake runs before Start, so the cached renderer is ready when the fade is built.
        /// </summary>
        private void Awake()
        {
            // we're awake so we gather our SpriteRenderer
            spriteRenderer = this.GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// Start runs only once per component, so re-enabling it later does not replay the fade.
        /// </summary>
        private void Start()
        {
            // then we setup our fade tween and immediately start it
            GoTween fadeTween = spriteRenderer.Fade(durationOfFade, alphaToFadeTo);
            // The tween only runs after it is added to Go.
            Go.addTween(fadeTween);
        }

    }
}
