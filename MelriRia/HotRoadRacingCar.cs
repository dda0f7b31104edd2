/*
 * Drives one selectable car. Awake freezes its animator, hides the free-spins badge and starts an
 * endless shake with random strength and speed. Clicks report the index given in Setup through
 * OnCarSelected. The two play methods start named animator states with the car sound and call back
 * after a fixed wait, and the free-spins methods show the won count, optionally at a set opacity.
 */
using TMPro;
using UnityEngine;
using System;
using System.Collections;

namespace MelriRia
{
    public class HotRoadRacingCar : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer m_CarGraphics;

        [SerializeField]
        private SpriteRenderer m_FreeSpinsWonGraphics;

        [SerializeField]
        private TextMeshPro m_FreeSpinsWonText;

        [SerializeField]
        private AudioClip m_CarSoundEffect;

        public Action<int> OnCarSelected;

        private Animator m_CarAnimator;

        private tk2dUIItem m_CarButton;

        private int m_Index;

        void Awake()
        {
            this.m_FreeSpinsWonGraphics.gameObject.SetActive(false);

            this.m_CarButton = gameObject.GetComponent<tk2dUIItem>();
            this.m_CarAnimator = gameObject.GetComponent<Animator>();

            this.m_CarButton.OnClick += onCarClicked;
            // Speed 0 holds the animator still until a play method sets it to 1.
            this.m_CarAnimator.speed = 0;

            // Each car draws its own amplitude and period between 0.1 and 2, so cars shake out of
            // step.
            float randomX = UnityEngine.Random.Range(.1f, 2f);
            float randomY = UnityEngine.Random.Range(.1f, 2f);

            float randomDuration = UnityEngine.Random.Range(.1f, 2f);

            GoTweenConfig shakeConfig = new GoTweenConfig();
            ShakeTweenProperty shakeTweenProperty = new ShakeTweenProperty(new Vector3(randomX, randomY), GoShakeType.Position, 1, true);

            shakeConfig.addTweenProperty(shakeTweenProperty);
            // -1 iterations repeats the shake without end.
            shakeConfig.iterations = -1;
            shakeConfig.loopType = GoLoopType.RestartFromBeginning;

            Go.to(this.m_CarGraphics.transform, randomDuration, shakeConfig);
        }

        public void Setup(int index)
        {
            this.m_Index = index;
        }

        private void onCarClicked()
        {
            if(OnCarSelected != null)
            {
                // Reports the index from Setup, which is 0 until Setup is called.
                this.OnCarSelected(this.m_Index);
            }
        }

        public void playCarAnimation(float startDelay, Action onComplete)
        {
            // onComplete runs 4 s after the animation starts, so startDelay plus 4 s after this
            // call.
            StartCoroutine(waitAndExecute(startDelay, () =>
            {
                this.m_CarAnimator.Play("HotRoadCarStartAnimation");
                this.m_CarAnimator.speed = 1;

                SoundManager.sharedManager().PlayEffect(m_CarSoundEffect, UnityEngine.Random.Range(.5f, 1.5f));

                StartCoroutine(waitAndExecute(4f, onComplete));
            }));
        }

        public void playSelectionAnimation(Action onComplete)
        {
            SoundManager.sharedManager().playEffect(m_CarSoundEffect);

            this.m_CarAnimator.Play("CarSelectionAnimation");
            this.m_CarAnimator.speed = 1;

            StartCoroutine(waitAndExecute(1.5f, onComplete));    
        }

        public void ShowFreeSpinsWonText(int freeSpins)
        {
            this.m_FreeSpinsWonGraphics.gameObject.SetActive(true);
            this.m_FreeSpinsWonText.text = freeSpins.ToString();
        }

        public void ShowFreeSpinsWonTextFaded(int freespins, float fadeAmount)
        {
            ShowFreeSpinsWonText(freespins);

            // Keeps each colour's RGB and replaces only alpha, so 0.5 shows the badge and number
            // half transparent.
            this.m_FreeSpinsWonGraphics.color = new Color(this.m_FreeSpinsWonGraphics.color.r, this.m_FreeSpinsWonGraphics.color.g, this.m_FreeSpinsWonGraphics.color.b, fadeAmount);
            this.m_FreeSpinsWonText.color = new Color(this.m_FreeSpinsWonText.color.r, this.m_FreeSpinsWonText.color.g, this.m_FreeSpinsWonText.color.b, fadeAmount);
        }

        private IEnumerator waitAndExecute(float duration, Action onComplete)
        {
            yield return new WaitForSeconds(duration);

            // A null callback is allowed and skipped.
            if(onComplete != null)
            {
                onComplete();
            }
        }
    }
}
