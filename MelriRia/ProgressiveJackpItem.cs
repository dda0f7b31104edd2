/*
 * Shows one progressive jackpot's amount and whether the player qualifies for it, with a banner
 * that slides in and out. bannerAnimation runs when the qualified status changes, or when the
 * child button is clicked while no banner is moving. It picks the qualified or unqualified banner
 * and plays a GoTweenChain. m_isAnimated is set while the chain runs and is cleared by the chain's
 * completion handler.
 */
using UnityEngine;
using TMPro;

namespace MelriRia
{
    public class ProgressiveJackpItem : MonoBehaviour, IProgressiveJackpotItem
    {
        public GameObject indecation;
        public GameObject unqualified;
        public GameObject amountGameObject;
        public eJackpotType m_JackpotType;
        public GameObject unqualifiedBanner;
        public GameObject qualifiedBanner;

        public eJackpotType JackpotType
        {
            get { return m_JackpotType; }
        }

        //labels which can set the text to their text objects
        ITextComponent label;

        /// <summary>
        /// m_isQualified starts false, so a first SetJackpotQualifiedStatus(false) plays no banner.
        /// </summary>
        bool m_isQualified;
        bool m_isAnimated;

        tk2dUIItem button;

        GoTweenChain tweenChain;
        GoEaseType ease = GoEaseType.SineOut;

        float ANIMATION_OFFSET = 55;

        void Awake ()
        {
            unqualifiedBanner.SetActive(false);
            qualifiedBanner.SetActive(false);
            // amountGameObject must carry an ITextComponent, because SetJackpotAmount writes the
            // formatted amount through it.
            label = (ITextComponent) amountGameObject.GetComponent (typeof(ITextComponent));

            button = GetComponentInChildren<tk2dUIItem> ();
            button.OnClick += this.OnBannerClicked;
        }
        public void SetJackpotQualifiedStatus(bool status)
        {
            if (m_isQualified != status)
            {
                m_isQualified = status;
                this.bannerAnimation();
            }

            // The indicators are set on every call, even when the status has not changed.
            indecation.SetActive(status);
            unqualified.SetActive(!status);
        }


        public void SetJackpotAmount(long amount)
        {
            label.text = Tools.getNumericFormatString(amount);
        }

        void OnBannerClicked()
        {
            if( !m_isAnimated )
            {
                bannerAnimation();
            }
        }

        private void bannerAnimation()
        {
            // If a banner is already moving, it is hidden and its chain completed before the new
            // run starts.
            if (m_isAnimated)
            {
                qualifiedBanner.SetActive(false);
                unqualifiedBanner.SetActive(false);
                tweenChain.complete();
            }

            m_isAnimated = true;

            GameObject banner = null;
            if (m_isQualified)
            {
                if (qualifiedBanner != null)
                {
                    banner = qualifiedBanner;
                }
                else
                {
                    return;
                }

            }
            else
            {
                if (unqualifiedBanner != null)
                {
                    banner = unqualifiedBanner;
                }
                else
                {
                    return;
                }
            }
            
            banner.SetActive(true);
            
            // x and y are reset to 0 so each run starts from the same spot. Both tween targets are
            // computed from this reset position, offset on y by ANIMATION_OFFSET (55).
            banner.transform.localPosition = new Vector3( 0, 0, banner.transform.localPosition.z);
            tweenChain = new GoTweenChain();

            Vector3 upPosition = banner.transform.localPosition - new Vector3(0,   ANIMATION_OFFSET, 0);
            GoTween upTween = banner.transform.localPositionTo(0.5f, upPosition);
            upTween.easeType = ease;
            tweenChain.append(upTween);

            // Timeline: a 0.5 s move, a 4 s hold, then a 0.5 s move, 5 s in all. After that the
            // handler hides the banner and clicks work again.
            tweenChain.appendDelay(4);

            Vector3 downPosition = banner.transform.localPosition + new Vector3(0,  ANIMATION_OFFSET , 0);

            GoTween downTween = banner.transform.localPositionTo(0.5f, downPosition);
            downTween.easeType = ease;
            tweenChain.append(downTween);
            tweenChain.setOnCompleteHandler((tween) => {
                m_isAnimated = false;
                banner.SetActive(false);
            });

            tweenChain.play();
        }

        void OnDestroy ()
        {
            // Completes a running chain so it does not keep moving this object's banner after
            // destruction.
            if( tweenChain != null)
            {
                tweenChain.complete();
            }
        }
    }
}
