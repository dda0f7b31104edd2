/*
 * Animated progress bar for a chapter download, placed on a Screen. StartDownloadSequence resets
 * progress and bounces the bar and text in from zero scale, then starts endless gentle pulse
 * loops. FinishDownloadSequence destroys those flows and shrinks both objects to zero over one
 * second, then closes the Screen and calls OnClose. SetProgress clips the bar sprite through its
 * clip rectangle height. OnDestroy destroys whichever flows exist and kills tweens targeting the
 * two objects.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;


namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class LobbyChapterDownloadProgressBar : MonoBehaviour
    {
        public GameObject _barsGroup;
        public tk2dSprite _dimmedProgressBar;
        public tk2dClippedSprite _progressBar;
        public TextMeshPro _downloadingText;
        
        Screen _screen;
        GoTweenFlow _scaleInTweenFlow;
        GoTweenFlow _barsGroupsScaleTweenFlow;
        GoTweenFlow _downloadingTextScaleTweenFlow;
        
        public System.Action OnClose;

        private void Start()
        {
            // Set in Start, so the close step of FinishDownloadSequence needs Start to have run.
            _screen = GetComponent<Screen>();
        }
        
        private void Update()
        {
        }

        public void SetProgress(float progress)
        {
            Rect clipRect = _progressBar.ClipRect;
            // Clamped to 0..1 before becoming the clip height, so 1.3 shows a full bar and -0.2 an
            // empty one.
            clipRect.height = Mathf.Clamp(progress, 0, 1);
            _progressBar.ClipRect = clipRect;
        }

        /// <summary>
        /// The pulse flows loop forever, so they are destroyed here to keep them from updating
        /// after this object is gone.
        /// </summary>
        void OnDestroy()
        {
            if (_barsGroupsScaleTweenFlow != null)
            {
                _barsGroupsScaleTweenFlow.destroy();
            }
            if (_downloadingTextScaleTweenFlow != null)
            {
                _downloadingTextScaleTweenFlow.destroy();
            }
            if (_scaleInTweenFlow != null)
            {
                _scaleInTweenFlow.destroy();
            }
            Go.killAllTweensWithTarget(_dimmedProgressBar.gameObject);
            Go.killAllTweensWithTarget(_downloadingText.gameObject);
        }

		#region Animation
		public void StartDownloadSequence()
		{
            FadeIn();
		}

		public void FinishDownloadSequence()
		{
            FadeOut(() =>
            {
                _screen.Close();
                if (OnClose != null)
                {
                    OnClose();
                }
            });
        }

        void FadeIn()
        {
            SetProgress(0f);
            // Both objects are set to zero scale right away by GetScaleTween, before the flow
            // plays.
            GoTween barScaleTween =  GetScaleTween(_dimmedProgressBar.gameObject, Vector3.zero, Vector3.one, 1f, GoEaseType.BounceOut);
            GoTween textScaleTween = GetScaleTween(_downloadingText.gameObject, Vector3.zero, Vector3.one, 1f, GoEaseType.BounceOut);
            _scaleInTweenFlow = new GoTweenFlow();
            _scaleInTweenFlow.insert(0, barScaleTween);
            // The text starts 0.5s after the bar and both last 1s, so the flow ends at 1.5s.
            _scaleInTweenFlow.insert(0.5f, textScaleTween);
            _scaleInTweenFlow.play();
            // The pulse loops start only when the bounce-in completes, so until then these fields
            // stay null.
            _scaleInTweenFlow.setOnCompleteHandler(t =>
            {
                // Iterations -1 repeats forever; the up tween runs 0 to 1.5s and the down tween 1s
                // to 2.5s, giving a 2.5s loop.
                _barsGroupsScaleTweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(-1));
                _barsGroupsScaleTweenFlow.insert(0f, _barsGroup.transform.scaleTo(1.5f, new Vector3(1.05f, 1.05f, 1f)));
                _barsGroupsScaleTweenFlow.insert(1f, _barsGroup.transform.scaleTo(1.5f, new Vector3(1f, 1f, 1f)));
                _barsGroupsScaleTweenFlow.play();

                // Same pulse for the text with 1s tweens, giving a 2s loop.
                _downloadingTextScaleTweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(-1));
                _downloadingTextScaleTweenFlow.insert(0f, _downloadingText.transform.scaleTo(1f, new Vector3(1.05f, 1.05f, 1f)));
                _downloadingTextScaleTweenFlow.insert(1f, _downloadingText.transform.scaleTo(1f, new Vector3(1f, 1f, 1f)));
                _downloadingTextScaleTweenFlow.play();
            });
        }

        /// <summary>
        /// Sets the start scale immediately and returns a tween to the absolute target scale with
        /// the given ease; callers insert it into a flow or pass it to Go.addTween to run it.
        /// </summary>
        GoTween GetScaleTween(GameObject obj, Vector3 scaleFrom, Vector3 scaleTo, float duration, GoEaseType easeType)
        {
            obj.transform.localScale = scaleFrom;
            ScaleTweenProperty scaleTweenProperty = new ScaleTweenProperty(scaleTo, false);
            GoTweenConfig scaleTweenConfig = new GoTweenConfig();
            scaleTweenConfig.addTweenProperty(scaleTweenProperty);
            scaleTweenProperty.setEaseType(easeType);
            GoTween scaleTween = new GoTween(obj.transform, duration, scaleTweenConfig, t =>
            {
            });
            
            return scaleTween;
        }
        
        void FadeOut(System.Action onCompletion)
        {
            StartCoroutine(FadeOutCoroutine(onCompletion));
        }
        
        IEnumerator FadeOutCoroutine(System.Action onCompletion)
        {
            // These flows exist only after the fade-in has completed, so they may still be null
            // here.
            if (_scaleInTweenFlow != null)
            {
                _scaleInTweenFlow.destroy();
            }
            if (_barsGroupsScaleTweenFlow != null)
            {
                _barsGroupsScaleTweenFlow.destroy();
            }
            if (_downloadingTextScaleTweenFlow != null)
            {
                _downloadingTextScaleTweenFlow.destroy();
            }
            
            // Shrinks from the current scale, so a fade-out started mid-bounce or mid-pulse
            // continues from where the object is.
            GoTween dimmedProgressBarScaleTween = GetScaleTween(_dimmedProgressBar.gameObject, _dimmedProgressBar.transform.localScale, Vector3.zero, 1f, GoEaseType.SineIn);
            GoTween downloadingTextScaleTween = GetScaleTween(_downloadingText.gameObject, _downloadingText.transform.localScale, Vector3.zero, 1f, GoEaseType.SineIn);

            Go.addTween(dimmedProgressBarScaleTween);
            Go.addTween(downloadingTextScaleTween);

            // Waits the tweens' one-second duration instead of a completion callback before
            // calling onCompletion.
            yield return new WaitForSeconds(1f);
            
            if (onCompletion != null)
            {
                onCompletion();
            }
        }
        #endregion
    }
}
