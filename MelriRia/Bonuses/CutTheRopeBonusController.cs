/*
 * Runs a bonus round in which a swipe across a chest's rope drops that chest, and the round ends
 * by showing the won amount. Awake finds the win text and hides the win screen, and it defers
 * position setup until the Screen finishes sliding in. StartBonus stores the score and callback.
 * Update turns touch or mouse input into world-space start and end points and tests them against
 * every chest. The first hit sets gameOver and starts a chain: chest open sequence, win-screen
 * tween, screen close, and finally onBonusEnd(scoreAmount). A coroutine slides the bush across at
 * random intervals until gameOver is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace MelriRia.Bonuses
{
    /// <summary>
    /// The player swipes across a rope to make its chest fall down and open, revealing the win
    /// </summary>
    public class CutTheRopeBonusController : AbstractBonus
    {
        public float END_BONUS_DELAY = 3.0f;
        public SpriteRenderer m_instructions;
        public GameObject m_touchParticle;
        public GameObject m_cutTheRopeParticle;
        public GameObject rope;
        public GameObject m_winScreen;

        public AudioClip m_backgroundMusic;
        public AudioClip m_winSound;
        public AudioClip m_cutRopeSound;

        public GameObject m_bush;

        public CutTheRopeChestItem[] m_chests;

        private Action<int> onBonusEnd;
        /// <summary>
        /// Filled by setObjectsPositions after the slide-in finishes; the win screen tweens toward
        /// it.
        /// </summary>
        private Vector3 WIN_SCREEN_END_POSITION;

        /// <summary>
        /// World-space point where the current press began; it is paired with endPos as the swipe
        /// segment tested against each rope.
        /// </summary>
        private Vector3 startPos;
        private Vector3 endPos;

        private Vector3 m_bushStartPosition;
        private Vector3 m_bushEndPosition;

        int scoreAmount;

        private Screen m_screen;
        private ITextComponent m_winText;

        /// <summary>
        /// Set once a rope is cut; it stops input handling in Update and ends the bush loop.
        /// </summary>
        private bool gameOver;

        /// <summary>
        /// The chest whose rope was cut. It stays null until then, and the win screen starts from
        /// its position.
        /// </summary>
        private CutTheRopeChestItem m_pickedChest;

        private void Awake()
        {
            // The text is looked up before the win screen is deactivated, because
            // GetComponentInChildren without includeInactive skips inactive objects.
            m_winText = (ITextComponent) this.m_winScreen.GetComponentInChildren(typeof(ITextComponent));
            m_winScreen.SetActive(false);

            m_cutTheRopeParticle.SetActive(true);

            this.m_screen = GetComponent<Screen>();

            // Bush and win positions are read only after the slide-in, so they reflect the
            // screen's final placement.
            m_screen.onFinishSlideIn += setObjectsPositions;
        }

        private void Start()
        {
            SoundManager.sharedManager().crossInBackgroundMusic( m_backgroundMusic );

            m_touchParticle.SetActive(false);

            StartCoroutine(bushAnimationCoroutine());

            // Every rope glows until one is cut.
            changeRopeGlowAnimationStatus(true);
        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            this.scoreAmount = scoreAmount;
            this.onBonusEnd = onBonusEnd;

            // Relies on Awake having already found m_winText.
            m_winText.text = Tools.getNumericFormatString(scoreAmount);
        }

        private void setObjectsPositions()
        {
            // The end point is 5 units lower in z than this object.
            WIN_SCREEN_END_POSITION = transform.position - new Vector3(0, 0, 5);

            m_bushStartPosition = m_bush.transform.position;
            // The bush travels 1500 units along x and is snapped back to its start after each
            // pass.
            m_bushEndPosition = m_bushStartPosition + new Vector3(1500f, 0f);
        }

        private void Update()
        {
            if (gameOver)
                return;
            // && binds tighter than ||, so this reads as (first touch began) or (mouse pressed
            // this frame).
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) 
            { 
                // A touch takes precedence over the mouse whenever one is present.
                if (Input.touchCount > 0)
                    startPos = Input.GetTouch(0).position; 
                else
                    startPos = Input.mousePosition;

                m_touchParticle.SetActive(true);
                m_touchParticle.transform.position = startPos;

                // Converted through the tk2d camera so it can be compared with chest and rope
                // world positions.
                startPos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(startPos);
            }
            // Runs every frame while the input is moving or held. The segment from the press start
            // to the current point is tested each time, so the rope is cut as soon as the swipe
            // crosses it, without waiting for release.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0))
            {
                if (Input.touchCount > 0)
                    endPos = Input.GetTouch(0).position;
                else
                    endPos = Input.mousePosition;

                endPos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(endPos);

                m_touchParticle.transform.position = endPos;

                isRopeCut(startPos, endPos);
            }
            // A final test on release uses the last position, then the touch particle is hidden.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
            {
                if (Input.touchCount > 0)
                    endPos = Input.GetTouch(0).position;
                else
                    endPos = Input.mousePosition;

                endPos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(endPos);

                m_touchParticle.SetActive(false);

                isRopeCut(startPos, endPos);
            }
        }

        /// <summary>
        /// Chests are checked in array order and the first hit wins. If nothing is hit,
        /// m_pickedChest stays null and nothing changes. After a hit, gameOver keeps Update from
        /// calling this again.
        /// </summary>
        private void isRopeCut(Vector3 start, Vector3 end)
        {
            foreach (CutTheRopeChestItem item in m_chests)
            {
                if (item.IsRopeBetweenVectors(start, end))
                {
                    m_pickedChest = item;
                    break;
                }
            }

            if (m_pickedChest != null)
            {
                // Stops the glow on every chest, the cut one included.
                changeRopeGlowAnimationStatus(false);

                SoundManager.sharedManager().playEffect( m_cutRopeSound );

                // Fades the instructions to transparent over 0.3 s.
                Go.addTween(GoKitExtensions.Fade(m_instructions, 0.3f, 0));

                // The win animation waits for the chest's open sequence, which takes about 3 s
                // (0.5 + 1.0 + 1.5).
                m_pickedChest.OpenChestAnimation(() => { playWinAnimation(); });

                m_touchParticle.SetActive(false);
                m_cutTheRopeParticle.SetActive(false);
                gameOver = true;
            }
        }

        /// <summary>
        /// The win screen starts at zero scale at the chest. Over 1 s it grows to full size while
        /// moving to WIN_SCREEN_END_POSITION. The scaleTo inserted at 1 s holds scale at one for 3
        /// s, so the flow completes at 4 s. Only then is the spin sound played, the screen closed,
        /// and the callback fired.
        /// </summary>
        private void playWinAnimation()
        { 
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            SoundManager.sharedManager().playEffect( m_winSound );

            m_winScreen.SetActive(true);
            GoTweenFlow flow = new GoTweenFlow();

            m_winScreen.transform.localScale = Vector3.zero;
            m_winScreen.transform.position = m_pickedChest.ChestPosition;

            flow.insert(0, GoKitTweenExtensions.scaleTo(m_winScreen.transform, 1f, Vector3.one));
            flow.insert(0, GoKitTweenExtensions.positionTo(m_winScreen.transform, 1f, WIN_SCREEN_END_POSITION));
            flow.insert(1, GoKitTweenExtensions.scaleTo(m_winScreen.transform, 3f, Vector3.one));

            flow.setOnCompleteHandler(t =>
                 {
                     SoundManager.sharedManager().crossInSpinSound();

                     m_screen.Close(() => 
                     {
                        // onBonusEnd is null unless StartBonus has run.
                        if (onBonusEnd != null)
                             onBonusEnd.Invoke(scoreAmount);
                     });
                 });

            flow.play();
        }

        /// <summary>
        /// The first pass comes 3–6 s after Start. Each pass tweens for 4–6 s and then waits 7–15
        /// s. Because the shortest wait outlasts the longest tween, passes never overlap. gameOver
        /// is checked only after each wait, so a pass already running finishes.
        /// </summary>
        private IEnumerator bushAnimationCoroutine()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 6f));

            while (!gameOver)
            {
                GoKitTweenExtensions.positionTo(
                    m_bush.transform, UnityEngine.Random.Range(4f, 6f), m_bushEndPosition)
                    .setOnCompleteHandler(t => m_bush.transform.position = m_bushStartPosition);

                yield return new WaitForSeconds(UnityEngine.Random.Range(7f, 15f));
            }
        }

        /// <summary>
        /// Applies the same glow state to every chest.
        /// </summary>
        private void changeRopeGlowAnimationStatus(bool glow)
        {
            foreach (CutTheRopeChestItem item in m_chests)
            {
                if (glow)
                    item.StartRopeGlowAnimation();
                else
                    item.StopRopeGlowAnimation();
            }
        }
    }
}
