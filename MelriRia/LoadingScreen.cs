/*
 * Spins a loading sprite for about the timeout span and, if nothing closes it first, raises
 * onTimeout and closes its Screen. The rotation tween's completion is the timeout itself: there is
 * no separate timer, so killing the tween in closeScreen also cancels the timeout. OnDestroy runs
 * the same close path and then drops its references.
 */
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class LoadingScreen : MonoBehaviour
    {
        public delegate void onTimeoutDelegate();
        public static readonly float DEFAULT_TIMEOUT = 60;
        public static readonly string DEFAULT_LOADING_TEXT = "Loading...";

        private Screen screen;
        public GameObject loadingBarSprite;
        public tk2dTextMesh loadingLabel;
        public float timeout = DEFAULT_TIMEOUT;
        private string loadingText = DEFAULT_LOADING_TEXT;
        public event onTimeoutDelegate onTimeout;

        public string LoadingText
        {
            get { return loadingText; }
            set { loadingText = value; loadingLabel.text = loadingText; }
        }

        void Start()
        {
            this.screen = GetComponent<Screen>();
            startRotating();
            // Re-assigning through the setter pushes the default or earlier-set text into the
            // label.
            LoadingText = loadingText;
        }

        void startRotating()
        {
            float duration = 1.5f;
            // Whole turns that fit in the timeout, truncated: 60 / 1.5 gives 40 turns lasting
            // exactly 60 seconds, while 10 / 1.5 = 6.67 gives 6 turns, so the timeout fires at 9
            // seconds.
            int timesRotate = (int) (timeout / duration);

            GoTweenConfig rotationTweenConfig = new GoTweenConfig();
            RotationTweenProperty rotationProperty = new RotationTweenProperty (new Vector3(0,0,360), true, true);
            rotationTweenConfig.loopType = GoLoopType.RestartFromBeginning;
            rotationTweenConfig.setIterations (timesRotate);
            rotationTweenConfig.addTweenProperty (rotationProperty);
            GoTween rotationTween = new GoTween(this.loadingBarSprite.transform, duration, rotationTweenConfig, (tween) => this.onTimeoutReached());
            Go.addTween(rotationTween);
        }

        private void onTimeoutReached()
        {
            // Subscribers are told before the screen starts closing.
            this.onTimeout();
            this.closeScreen();
        }

        private void closeScreen()
        {
            Go.killAllTweensWithTarget(this.loadingBarSprite.transform);
            if (this.screen != null)
            {
                this.screen.Close();
            }
            else
            {
                LogManager.sharedManager.LogWarnning("LoadingScreen closed without finding a screen!");
            }
        }

        void OnDestroy()
        {
            this.closeScreen();
            this.onTimeout = null;
            this.loadingBarSprite = null;
            this.loadingLabel = null;
            this.screen = null;
        }
    }
}
