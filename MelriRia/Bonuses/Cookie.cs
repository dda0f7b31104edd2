/*
 * Drives one clickable cookie in a bonus pick. Taps are forwarded to onCookieTouch, and CrackOpen
 * reveals the prize by showing the win text and ribbon and marking the cookie revealed. Reset
 * hides the text and ribbon and re-enables the button. ResetToVIP does the same but keeps the
 * button disabled through a shrink, sprite swap and grow-back animation. The caller decides what
 * each touch means and supplies the CookieData.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia.Bonuses
{
public class Cookie : MonoBehaviour
{

    /// <summary>
    /// Stored by CrackOpen, which also calls it straight away once the reveal is set up.
    /// </summary>
    public Action onAnimationEnd;

    public tk2dUIItem cookieButton;
    public tk2dTextMesh cookieText;
    public GameObject ribbonSprite;
    public GameObject cookieButtonImage;
    public SpriteRenderer spriteRenderer;
    public CookieData cookieData;
    /// <summary>
    /// Picks which of the two cookie sprite names is used after the VIP shrink.
    /// </summary>
    public bool isLeft;

    public EventHandler onCookieTouch { get; set; }

    public EventHandler onCookieAnimationEnd { get; set; }

    public List<Sprite> sprites { get; set; }
    /// <summary>
    /// Set to true by CrackOpen.
    /// </summary>
    public bool wasRevealed { get; protected set; }

    private enum WinSound
    {
        NONE,
        SPARK,
        WIN
    }

    // Use this for initialization
    void Start()
    {
        // The text and ribbon start hidden until CrackOpen shows them.
        cookieText.gameObject.SetActive(false);
        cookieButton.OnClick += OnCookieClick;
        tk2dSprite tempRibbonSprite = ribbonSprite.GetComponent<tk2dSprite>();
        tempRibbonSprite.GetComponent<Renderer>().enabled = false;
    }

    public void OnCookieClick()
    {
        // Passes this cookie as the sender, so one handler can serve several cookies.
        onCookieTouch(this, null);
    }

    public void Disable()
    {
        cookieButton.enabled = false;
    }

    public void Enable()
    {
        cookieButton.enabled = true;
    }

    public void ResetToVIP()
    {

        Reset();
        // Reset has just enabled the button, so it is disabled again to stop picks mid-animation;
        // the completion callback re-enables it.
        Disable();
        switchToVipCookie(() =>
        {
            Enable();
        });

    }

    public void Reset()
    {
        cookieButton.enabled = true;
        cookieText.gameObject.SetActive(false);
        tk2dSprite tempRibbonSprite = ribbonSprite.GetComponent<tk2dSprite>();
        tempRibbonSprite.GetComponent<Renderer>().enabled = false;
     
    }

    void switchToVipCookie(Action onCompletion)
    {
        // Captured before the shrink, so the second tween can restore the cookie to this size.
        Vector3 originalScale = cookieButtonImage.transform.localScale;
        GoTweenConfig tweenConfig = new GoTweenConfig();
        tweenConfig.setEaseType(GoEaseType.ElasticIn);
        ScaleTweenProperty scaleProperty = new ScaleTweenProperty(new Vector3(0, 0, 0));
        tweenConfig.addTweenProperty(scaleProperty);
        // One-second elastic shrink to zero. At its end, while the cookie is invisible, the sprite
        // is swapped to the left or right cookie art.
        GoTween tween = new GoTween(cookieButtonImage.transform, 1f, tweenConfig,(c) =>
        {
            tk2dSprite currentCookie = cookieButtonImage.GetComponent<tk2dSprite>();
            if (isLeft)
            {
                currentCookie.SetSprite("cookie");
            }
            else
            {
                currentCookie.SetSprite("cookie-2");
            }
        });

        GoTweenConfig tweenConfig2 = new GoTweenConfig();
        tweenConfig2.setEaseType(GoEaseType.ElasticOut);
        ScaleTweenProperty scaleProperty2 = new ScaleTweenProperty(originalScale);
        tweenConfig2.addTweenProperty(scaleProperty2);
        // Half-second elastic grow back to the original scale, followed by the completion
        // callback.
        GoTween tween2 = new GoTween(cookieButtonImage.transform, 0.5f, tweenConfig2,(c) =>
        {
            if (onCompletion != null)
            {
                onCompletion();
            }
        });
        // Chaining keeps the grow from starting until the shrink and swap are done.
        GoTweenChain chain = new GoTweenChain();
        chain.append(tween);
        chain.append(tween2);
        chain.play();
    }

    public void CrackOpen(CookieData cookieData, Action onAnimationEnd)
    {

        this.onAnimationEnd = onAnimationEnd;
        wasRevealed = true;
        cookieText.gameObject.SetActive(true);
        cookieButton.enabled = false;
        string display = string.Empty;

        // A zero or negative winAmount leaves the text empty, so only positive prizes show a
        // number.
        if (0 < cookieData.winAmount)
        {

            display = cookieData.winAmount.ToString();
        }

        WinSound sound = WinSound.NONE;
        if (cookieData.type == CookieType.VIP)
        {
            sound = WinSound.SPARK;
        }
        else if (cookieData.type != CookieType.END)
        {
            sound = WinSound.WIN;
        }
        // Enabling the ribbon renderer marks the cookie as revealed on screen.
        tk2dSprite tempRibbonSprite = ribbonSprite.GetComponent<tk2dSprite>();
        tempRibbonSprite.GetComponent<Renderer>().enabled = true;
        cookieText.text = display;

        // This is invoked right away rather than after an animation, so the callback must not be
        // null.
        onAnimationEnd();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
}
