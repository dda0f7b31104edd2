/*
 * Shows one quick-hit jackpot: its amount label, on/off artwork and a minimum-bet tooltip.
 * setAmountForJackpot stores the new amount at once and runs a GoTween on valueProp; the setter
 * rewrites the label on each step, so the text counts toward the amount. setStatusForJackpot swaps
 * artwork and sounds and fades text only when the active state flips. On deactivation it shows the
 * tooltip and calls onInfoClick, which flashes the tooltip, and a coroutine fades it out after a
 * delay. shouldEnableTooltips can turn this flashing off and hide the tooltip at once.
 */
using System.Collections;
using UnityEngine;
using TMPro;


namespace MelriRia
{
    public class QuickHitJackpotItem : MonoBehaviour
    {
        /// <summary>
        /// Holds the latest target amount, set before the label tween starts, so it can differ from
        /// the number shown while valueProp is still tweening.
        /// </summary>
        public long currentJackpotAmount { get; private set; }
        public TextMeshPro jackpotAmount;
        public tk2dSprite jackpotSprite;
        [SerializeField]
        string jackpotSpriteName = "pagoda";

        public GameObject roofObject;
        public tk2dSprite symbolNumberSprite;
        public string symbolSpriteNamePrefix;
        [SerializeField]
        string onSuffix = "_on";
        [SerializeField]
        string offSuffix = "_off";

        /// <summary>
        /// currentIsActive starts false, so a first call with false runs no transition.
        /// wasInitialised stays false until the first setStatusForJackpot ends, which mutes the
        /// sounds on that first call.
        /// </summary>
        bool currentIsActive;
        bool wasInitialised;
        public AudioClip activationSoundEffect;
        public AudioClip disableSoundEffect;

        public tk2dUIItem infoButton;

        Coroutine activeCoroutine;
        public tk2dSprite tooltipSprite;
        public SpriteRenderer tooltipSpriteRenderer;
        public TextMeshPro tooltipText;
        [SerializeField]
        string toolTipTextPrefix = "MIN BET: ";
        [SerializeField]
        string toolTipTextSuffix = " TO QUALIFY";
        public bool shouldChangeColorOnDisable;


        /// <summary>
        /// Alpha the amount text fades to when the jackpot turns inactive and shouldFadeText is on.
        /// </summary>
        public float m_FadeAmount = .75f;
        Color baseAmountColor;
        public bool shouldFadeText;

        bool enableTooltips = true;

        void Awake()
        {
            infoButton.OnClick += onInfoClick;
            // Captured once so setStatusForJackpot can restore the color after graying the amount.
            baseAmountColor = jackpotAmount.color;
        }

        public void setAmountForJackpot( long amount)
        {
            currentJackpotAmount = amount;

            // A running count tween is destroyed first, so two tweens never write valueProp at
            // once.
            if (valueTween != null)
            {
                valueTween.destroy();
            }

            GoTweenConfig tweenConfig = new GoTweenConfig();
            // Animates valueProp toward the new amount over timeToTweenValues seconds. For
            // example, with 1,000 shown, a new amount of 2,000 and the default 1 s, the label
            // counts up to 2,000 in one second.
            LongTweenProperty valueProperty = new LongTweenProperty("valueProp", currentJackpotAmount, false);
            tweenConfig.addTweenProperty(valueProperty);
            valueTween = new GoTween(this, timeToTweenValues, tweenConfig, null);
            Go.addTween(valueTween);
        }

        public int minimumBetRequirement
        {
            // Write-only: the value is formatted into the tooltip text with a space between
            // prefix, number and suffix, and nothing is stored.
            set
            {
                if (tooltipText != null)
                {
                    tooltipText.text = string.Format("{0} {1} {2}", toolTipTextPrefix, Tools.getNumericFormatString(value), toolTipTextSuffix);
                }
            }
        }

        public void setStatusForJackpot(bool isActive)
        {
            // The color is set on every call, even when the state does not change.
            if (shouldChangeColorOnDisable)
            {
                if (isActive)
                {
                    jackpotAmount.color = baseAmountColor;
                }
                else
                {
                    jackpotAmount.color = Color.gray;
                }
            }

            // Active to inactive: off artwork, hidden roof, faded text and a visible tooltip. The
            // tooltip must be made active before onInfoClick, or onInfoClick returns early.
            if (currentIsActive && !isActive)
            {
                if (disableSoundEffect != null && wasInitialised)
                {
                    SoundManager.sharedManager().playEffect(this.disableSoundEffect);
                }
                
                if (jackpotSprite != null)
                {
                    jackpotSprite.SetSprite(jackpotSpriteName + offSuffix);
                }
                
                if (roofObject != null)
                {
                    roofObject.SetActive(false);
                }
                
                if (shouldFadeText)
                {
                    Go.addTween(jackpotAmount.Fade(.6f, m_FadeAmount));
                }
                
                if (symbolNumberSprite != null)
                {
                    symbolNumberSprite.SetSprite(symbolSpriteNamePrefix + offSuffix);
                }
                
                if (tooltipSpriteRenderer != null)
                {
                    tooltipSpriteRenderer.gameObject.SetActive(true);
                }
                else if (tooltipSprite != null)
                {
                    tooltipSprite.gameObject.SetActive(true);
                }

                onInfoClick();
            }
            else if (!currentIsActive)
            {
                // Inactive to active. A call that keeps the state unchanged skips both branches.
                if (isActive)
                {
                    if (activationSoundEffect != null && wasInitialised)
                    {
                        SoundManager.sharedManager().playEffect(this.activationSoundEffect);
                    }

                    if (jackpotSprite != null)
                    {
                        jackpotSprite.SetSprite(jackpotSpriteName + onSuffix);
                    }

                    if (roofObject != null)
                    {
                        roofObject.SetActive(true);
                    }

                    if (shouldFadeText)
                    {
                        Go.addTween(jackpotAmount.Fade(.6f, 1));
                    }

                    if (symbolNumberSprite != null)
                    {
                        symbolNumberSprite.SetSprite(symbolSpriteNamePrefix + onSuffix);
                    }

                    // Hiding the tooltip object also makes later onInfoClick calls return early.
                    if (tooltipSpriteRenderer != null)
                    {
                        tooltipSpriteRenderer.gameObject.SetActive(false);
                    }
                    else if (tooltipSprite != null)
                    {
                        tooltipSprite.gameObject.SetActive(false);
                    }
                }
            }

            // On the first call no transition fade may have run, for example a first call with
            // false, so the text alpha is set from the state directly.
            if (!wasInitialised && shouldFadeText)
            {
                if (isActive)
                {
                    Go.addTween(jackpotAmount.Fade(.6f, 1));
                }
                else
                {
                    Go.addTween(jackpotAmount.Fade(.6f, m_FadeAmount));
                }
            }

            // wasInitialised is set after the sound checks. currentIsActive is stored last so the
            // next call compares against this one.
            wasInitialised = true;
            currentIsActive = isActive;
        }

        public void onInfoClick()
        {
            // Returns while an assigned tooltip object is inactive, which is while the jackpot is
            // active. With neither object assigned it carries on.
            if (tooltipSpriteRenderer != null && !tooltipSpriteRenderer.gameObject.activeSelf)
            {
                return;
            }
            else if (tooltipSprite != null && !tooltipSprite.gameObject.activeSelf)
            {
                return;
            }
            
            if (enableTooltips)
            {
                // The pending fade coroutine and running fade tweens are stopped and alpha is
                // reset to 1. Repeated clicks therefore restart the 2.5 s timer instead of
                // stacking fades.
                if (activeCoroutine != null)
                {
                    StopCoroutine(activeCoroutine);
                }

                Go.killAllTweensWithTarget(tooltipText);
                if (tooltipSprite != null)
                {
                    Go.killAllTweensWithTarget(tooltipSprite);
                    tooltipSprite.color = new Color(tooltipSprite.color.r, tooltipSprite.color.g, tooltipSprite.color.b, 1);
                }
                if (tooltipSpriteRenderer != null)
                {
                    Go.killAllTweensWithTarget(tooltipSpriteRenderer);
                    tooltipSpriteRenderer.color = new Color(tooltipSpriteRenderer.color.r, tooltipSpriteRenderer.color.g, tooltipSpriteRenderer.color.b, 1);
                }
                if (tooltipText != null)
                {
                    tooltipText.color = new Color(tooltipText.color.r, tooltipText.color.g, tooltipText.color.b, 1);
                    // The fade-out coroutine starts only when tooltipText is assigned.
                    activeCoroutine = StartCoroutine(tooltipFadeInAnimation());
                }
            }
        }

        IEnumerator tooltipFadeInAnimation()
        {
            // After 2.5 s, Fade(1, 0) tweens each tooltip part to zero alpha.
            yield return new WaitForSeconds(2.5f);
            if (tooltipSprite != null)
            {
                Go.addTween(tooltipSprite.Fade(1, 0));
            }

            if (tooltipSpriteRenderer != null)
            {
                Go.addTween(tooltipSpriteRenderer.Fade(1, 0));
            }

            Go.addTween(tooltipText.Fade(1, 0));
        }

        public void shouldEnableTooltips(bool shouldEnableTooltips)
        {
            // Disabling cancels any pending fade and sets the tooltip alpha to 0 at once. The
            // objects stay active, so onInfoClick passes its early check but does nothing while
            // enableTooltips is false.
            if (shouldEnableTooltips)
            {
                enableTooltips = true;
            }
            else
            {
                enableTooltips = false;
                if (activeCoroutine != null)
                {
                    StopCoroutine(activeCoroutine);
                }

                Go.killAllTweensWithTarget(tooltipText);
                
                if (tooltipSprite != null)
                {
                    Go.killAllTweensWithTarget(tooltipSprite);
                    tooltipSprite.color = new Color(tooltipSprite.color.r, tooltipSprite.color.g, tooltipSprite.color.b, 0);
                }
                
                if (tooltipSpriteRenderer != null)
                {
                    Go.killAllTweensWithTarget(tooltipSpriteRenderer);
                    tooltipSpriteRenderer.color = new Color(tooltipSpriteRenderer.color.r, tooltipSpriteRenderer.color.g, tooltipSpriteRenderer.color.b, 0);
                }
        
                if (tooltipText != null)
                {
                    tooltipText.color = new Color(tooltipText.color.r, tooltipText.color.g, tooltipText.color.b, 0);
                }
            }
        }

        /// <summary>
        /// Tween target: each step stores the value and rewrites the label as winAmountPrefix plus
        /// the formatted number.
        /// </summary>
        public long valueProp {
            get {
                return jackpotSavedValue;
            }
            set {
                jackpotSavedValue = value;
                jackpotAmount.text = winAmountPrefix + Tools.getNumericFormatString(jackpotSavedValue);
            }
        }
        
        GoTween valueTween;
        public string winAmountPrefix = string.Empty;
        long jackpotSavedValue;
        public float timeToTweenValues = 1f;

        void OnDestroy()
        {
            // Destroys the tween so it does not keep writing to this object's label after
            // destruction.
            if( valueTween != null ) {
                valueTween.destroy();
            }
        }
    }
}
