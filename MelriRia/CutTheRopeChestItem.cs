/*
 * Animates one chest hanging on a rope. The chest sways from random impulses, the rope glow
 * pulses, and a hit test reports whether a swipe segment crossed the rope. OpenChestAnimation
 * releases the rope's hinge, fades the rope, plays the fall sound, hides the rope, plays the chest
 * animation and shows coins before calling back. isChestConnected ends the impulse loop, and
 * m_isGameOver ends the glow loops.
 */
using System;
using System.Collections;

using UnityEngine;

namespace MelriRia
{
    public class CutTheRopeChestItem : MonoBehaviour
    {
        public tk2dSpriteAnimator m_Chest;
        public GameObject m_Rope;
        public GameObject m_coinsParticle;
        public AudioClip m_ChestFallSound;
        public float m_addForceRange = 50f;
        public float m_startVelocity = 50f;

        /// <summary>
        /// The chest's starting world y; a swipe counts only if one of its ends is at or above it.
        /// </summary>
        private float m_height;
        public SpriteRenderer m_ropeNormalStateSpriteRenderer;
        public SpriteRenderer m_ropeGlowSpriteRenderer;
        private Rigidbody2D m_chestRigidBody;
        /// <summary>
        /// Holds only the coroutine started by StartRopeGlowAnimation.
        /// </summary>
        private IEnumerator m_glowCourotine;
        private GoTweenFlow tweenFlow;

        private bool isChestConnected = true;
        private float START_CHEST_ANIMATION_DELAY = 1.0f;
        /// <summary>
        /// Together with the initial 0.5 s fade, the open sequence takes 3 s before the callback.
        /// </summary>
        private float END_ANIMATION_DELAY = 1.5f;

        private bool m_isGameOver;

        public Vector3 ChestPosition
        {
            get
            {
                return m_Chest.transform.position;
            }
        }

        private void Awake()
        {
            tweenFlow = new GoTweenFlow();
        }

        private void Start()
        {
            m_ropeNormalStateSpriteRenderer.color += new Color(0, 0, 0, -m_ropeNormalStateSpriteRenderer.color.a + 255);
            // Subtracting alpha from itself zeroes the glow's alpha and leaves the colour channels
            // unchanged.
            m_ropeGlowSpriteRenderer.color -= new Color(0, 0, 0, m_ropeGlowSpriteRenderer.color.a);
            m_coinsParticle.SetActive(false);

            m_height = m_Chest.transform.position.y;
            m_chestRigidBody = m_Chest.gameObject.GetComponent<Rigidbody2D>();
            // Random starting horizontal speed, in the range −50 to 50 with the defaults.
            m_chestRigidBody.velocity = new Vector2(UnityEngine.Random.Range(-m_startVelocity, m_startVelocity), 0f);

            StartCoroutine(addForceCoroutine());
            StartCoroutine(playRopeGlowAnimationCoroutine());
        }

        public void StartRopeGlowAnimation()
        {
            m_glowCourotine = playRopeGlowAnimationCoroutine();
            StartCoroutine(m_glowCourotine);
        }

        private IEnumerator playRopeGlowAnimationCoroutine()
        {
            // Keeping the flow after completion lets goToAndPlay replay it: fade in over 0–2 s,
            // fade out over 2–4 s, restarted every 4 s.
            tweenFlow.autoRemoveOnComplete = false;
            tweenFlow.insert(0, GoKitExtensions.Fade(m_ropeGlowSpriteRenderer, 2f, 1f));
            tweenFlow.insert(2, GoKitExtensions.Fade(m_ropeGlowSpriteRenderer, 2f, 0f));
            tweenFlow.play();

            while (!m_isGameOver)
            {
                yield return new WaitForSeconds(4);
                tweenFlow.goToAndPlay(0f, true);
            }
        }

        public void StopRopeGlowAnimation()
        {
            // The flag also ends the loop started from Start, which is not stored in
            // m_glowCourotine; that loop exits at its next 4 s wake.
            m_isGameOver = true;

            if (m_glowCourotine != null)
                StopCoroutine(m_glowCourotine);

            tweenFlow.complete();
            tweenFlow.destroy();

            // Alpha is zeroed so the glow stays hidden whatever point the flow reached.
            m_ropeGlowSpriteRenderer.color -= new Color(0, 0, 0, m_ropeGlowSpriteRenderer.color.a);
        }

        /// <summary>
        /// Example with the rope at x=0 and m_height=2. Start (−1,3) and end (1,1): start.y ≥ 2,
        /// start.x ≤ 0 and end.x ≥ 0, so the result is true. Start (−1,1) and end (1,1.5) are both
        /// below 2, so the result is false. A crossing counts in either direction.
        /// </summary>
        public bool IsRopeBetweenVectors(Vector3 start, Vector3 end)
        {
            bool isTouched = false;

            if (start.y >= m_height || end.y >= m_height)
            {
                if (start.x <= m_Rope.transform.position.x)
                { 
                    if (end.x >= m_Rope.transform.position.x)
                        isTouched = true;
                }

                if (end.x <= m_Rope.transform.position.x)
                {
                    if (start.x >= m_Rope.transform.position.x)
                        isTouched = true;
                }
            }

            return isTouched;
        }

        public void OpenChestAnimation(Action onComplete)
        {
            isChestConnected = false;
            StartCoroutine(openChestCoroutine(onComplete));
        }

        private IEnumerator addForceCoroutine()
        {
            while (isChestConnected)
            {
                // Every 3 s an impulse pushes in the current direction of motion. Zero velocity
                // counts as leftward.
                if (m_chestRigidBody.velocity.x > 0f)
                    m_chestRigidBody.AddForce(new Vector2(UnityEngine.Random.Range(0, m_addForceRange), 0), ForceMode2D.Impulse);
                else
                    m_chestRigidBody.AddForce(new Vector2(UnityEngine.Random.Range(-m_addForceRange, 0), 0), ForceMode2D.Impulse);

                yield return new WaitForSeconds(3.0f);
            }
        }

        private IEnumerator openChestCoroutine(Action onComplete)
        {
            // Releases the rope's hinge joint.
            m_Rope.GetComponent<HingeJoint2D>().enabled = false;

            Go.addTween(GoKitExtensions.Fade(m_ropeNormalStateSpriteRenderer, .5f, 0));

            yield return new WaitForSeconds(.5f);

            SoundManager.sharedManager().playEffect(m_ChestFallSound);
            yield return new WaitForSeconds(START_CHEST_ANIMATION_DELAY);

            // The rope is hidden only after the fall sound and START_CHEST_ANIMATION_DELAY.
            m_Rope.SetActive(false);
            m_Chest.Play();

            yield return new WaitForSeconds(END_ANIMATION_DELAY);
            m_coinsParticle.SetActive(true);

            // onComplete may be null.
            if (onComplete != null)
                onComplete.Invoke();
        }
    }
}
