/*
 * Drives the lobby's balance-tier widget: tier sprites, progress bar, crown, a tooltip showing a
 * bet range, and the count of accumulated premium currency. setTier draws the first tier directly.
 * Later tier changes fade the widget out, swap sprites in fixImagesForCurrentTier, and fade it
 * back in. A coroutine slides the gem counter out and back every 9 seconds while the accumulated
 * amount is positive. shootPremiumCurrencyAnimation flies a gem along a path and reports through a
 * callback, and tweens on the widget's parts are killed or destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using TMPro;
using MelriRia;

public class PandaBalanceTierComponentUI : MonoBehaviour
{
    /// <summary>
    /// Tooltip background colours, indexed by tier in popUpChangingTier; the 10 entries cover tiers
    /// 0 to 9.
    /// </summary>
    public static Color32[] colorsList = new Color32[]{
         new Color32(220, 87,  239, 255),
         new Color32(128, 2,   160, 255),
         new Color32(252, 132, 108, 255),
         new Color32(187, 11 , 83, 255),
         new Color32(111, 207, 2 , 255),
         new Color32(0  , 118, 44, 255),
         new Color32(253, 249, 4 , 255),
         new Color32(255, 161, 3 , 255),
         new Color32(0, 168, 255 , 255),
         new Color32(2, 82, 173  , 255),
    };

    public tk2dSprite leftTier;
    public tk2dSprite rightTier;
    public tk2dSprite midTier;
    public tk2dSprite crown;
    public tk2dSprite midTierBg;
    public tk2dClippedSprite progBar;
    public tk2dSprite progBarBG;
    public GameObject tooltip;
    public TextMeshPro minTextMesh;
    public TextMeshPro maxTextMesh;
    public tk2dUIItem popupButton;
    /// <summary>
    /// Raised through onTierClick when popupButton is clicked; null means there is no listener.
    /// </summary>
    public Action onPopupClicked;
    GoTween crownTweenUp;
    GoTween crownTweenDown;
    GoTween crownParentTweenFor;
    GoTween crownParentTweenBack;
    public GameObject maskObject;
    public TextMeshPro collectedValue;
    public GameObject flyingGemPrefab;
    /// <summary>
    /// Offset from this widget's position where the flying gem starts.
    /// </summary>
    public Vector3 premiumCurrencyOffsetVector;
    GoTween sliderTweenLeftA;
    GoTween sliderTweenLeftB;
    GoTween sliderTweenRightA;
    GoTween sliderTweenRightB;
    /// <summary>
    /// False until the first setTier call, which skips the fade animation.
    /// </summary>
    bool wasTierSetBefore;
    int currentTier;
    /// <summary>
    /// Local copy of the accumulated premium amount; the slider coroutine animates only while it is
    /// above 0.
    /// </summary>
    long amountOfGemsAccumulated;

    GoTweenChain chain;
    GoTween moveLeft;
    GoTween moveRight;
    public GameObject tierGemSlider;

    /// <summary>
    /// Resting local position of the tooltip, restored before and after each tooltip animation.
    /// </summary>
    Vector3 intialTooltipPos;
    GoTweenChain tooltipChain;
    public tk2dSprite tooltipBG;
    public GameObject levelObj;
    public GameObject gemsObj;
    public GameObject coinsObj;
    public Vector3 movementVector;

    void Awake()
    {
        popupButton.OnClick += onTierClick;
        if(tooltip != null){
            intialTooltipPos = tooltip.transform.localPosition;
        }
    }

	IEnumerator Start ()
	{
        // Waits 2 s, then checks every 9 s; the loop ends only when the object is destroyed, which
        // stops the coroutine.
        yield return new WaitForSeconds(2f);
	    while (true)
	    {
	        if (amountOfGemsAccumulated > 0 && this != null)
	        {
                // Positions are relative. The slider moves -50 then -90 (total -140) on the way
                // out and +90 then +50 on the way back, ending where it started. The mask moves
                // -60 and then +60.
                sliderTweenLeftA = tierGemSlider.transform.localPositionTo(0.125f, new Vector3(-50f, 0f, 0f), true);
	            sliderTweenLeftB = tierGemSlider.transform.localPositionTo(0.375f, new Vector3(-90f, 0f, 0f), true);
	            sliderTweenLeftA.easeType = GoEaseType.SineIn;
	            sliderTweenLeftB.easeType = GoEaseType.SineOut;


	            sliderTweenRightA = tierGemSlider.transform.localPositionTo(0.375f, new Vector3(90f, 0f, 0f), true);
	            sliderTweenRightB = tierGemSlider.transform.localPositionTo(0.125f, new Vector3(50f, 0f, 0f), true);
	            sliderTweenRightA.easeType = GoEaseType.SineIn;
	            sliderTweenRightB.easeType = GoEaseType.SineOut;


                moveLeft = maskObject.transform.localPositionTo(0.375f, new Vector3(-60f, 0f, 0f), true);
	            moveLeft.easeType = GoEaseType.SineInOut;

	            moveRight = maskObject.transform.localPositionTo(0.375f, new Vector3(60f, 0f, 0f), true);
	            moveRight.easeType = GoEaseType.SineInOut;

	            chain = new GoTweenChain();


	            // slideOut lasts 0.5 s, since its last move starts at 0.125 s and runs 0.375 s. A
	            // 3 s hold and a 0.5 s slideBack follow, so one 4 s cycle fits inside the 9 s
	            // wait.
	            var slideOut = new GoTweenFlow();
	            var slideBack = new GoTweenFlow();

	            slideOut.insert(0f, sliderTweenLeftA)
                     .insert(0.125f,moveLeft)
                     .insert(0.125f, sliderTweenLeftB);

	            slideBack.insert(0f, sliderTweenRightA)
	                 .insert(0f, moveRight)
                     .insert(0.375f, sliderTweenRightB);

                // The tween fields are overwritten each cycle, so OnDestroy reaches only the
                // latest chain and mask tweens.
                chain.append(slideOut).appendDelay(3f).append(slideBack);
	            chain.play();

	        }
		    yield return new WaitForSeconds(9);
	    }
       

        
	}


    /// <summary>
    /// progress is the filled fraction used as the bar's clip width; 0.25 shows a quarter-filled
    /// bar.
    /// </summary>
    public void setTier(int tier, float progress, bool isMaxTier)
    {
        if (wasTierSetBefore == false)
        {
            wasTierSetBefore = true;
            currentTier = tier;
            fixImagesForCurrentTier(isMaxTier, progress);
        }
        else
        {
            // A changed tier fades the parts out over 0.4 s, with starts staggered up to 0.2 s.
            // Sprites are swapped when the fade-out completes, then after a 0.1 s pause everything
            // fades back in. An unchanged tier only updates the bar.
            if (tier != currentTier)
            {
                currentTier = tier;

                GoTweenFlow fadeOutFlow = new GoTweenFlow();
                GoTween fadeOutLeftTier = leftTier.Fade(0.2f,0f);
                GoTween fadeOutRightTier = rightTier.Fade(0.2f,0f);
                GoTween fadeOutMidTier = midTier.Fade(0.2f,0f);
                GoTween fadeOutBg = midTierBg.Fade(0.2f,0f);
                GoTween fadeOutProg = progBar.Fade(0.2f,0f);
                GoTween fadeOutProgBG = progBarBG.Fade(0.2f,0f);
                GoTween fadeOutGemCount = collectedValue.Fade(0.2f,0f);
                GoTween fadeOutGemSlider = tierGemSlider.GetComponent<SpriteRenderer>().Fade(0.2f,0f);
                
                fadeOutFlow.insert(0f, fadeOutLeftTier)
                           .insert(0.1f, fadeOutMidTier)
                           .insert(0.2f, fadeOutRightTier)
                           .insert(0.1f, fadeOutBg)
                           .insert(0.1f, fadeOutProg)
                           .insert(0.1f, fadeOutProgBG)
                           .insert(0.1f, fadeOutGemCount)
                           .insert(0.1f, fadeOutGemSlider);
                              
                // Sprites are swapped while the widget is faded out, so the new tier's images
                // appear only during the fade-in.
                fadeOutFlow.setOnCompleteHandler(t1 =>
                {
                    fixImagesForCurrentTier(isMaxTier, progress);
                });

                GoTweenFlow fadeInFlow = new GoTweenFlow();
                GoTween fadeInLeftTier = leftTier.Fade(0.2f, 1f);
                GoTween fadeInRightTier = rightTier.Fade(0.2f, 1f);
                GoTween fadeInMidTier = midTier.Fade(0.2f, 1f);
                GoTween fadeInBg = midTierBg.Fade(0.2f, 1f);
                GoTween fadeInProg = progBar.Fade(0.2f, 1f);
                GoTween fadeInProgBG = progBarBG.Fade(0.2f, 1f);
                GoTween fadeInGemCount = collectedValue.Fade(0.2f, 1f);
                GoTween fadeInGemSlider = tierGemSlider.GetComponent<SpriteRenderer>().Fade(0.2f, 1f);

                fadeInFlow.insert(0f, fadeInLeftTier)
                           .insert(0.1f, fadeInMidTier)
                           .insert(0.2f, fadeInRightTier)
                           .insert(0.1f, fadeInBg)
                           .insert(0.1f, fadeInProg)
                           .insert(0.1f, fadeInProgBG)
                           .insert(0.1f, fadeInGemCount)
                           .insert(0.1f, fadeInGemSlider);

                GoTweenChain tierChangeChain = new GoTweenChain();

                tierChangeChain.append(fadeOutFlow).appendDelay(0.1f).append(fadeInFlow);
                tierChangeChain.play();
            }
            else
            {
                progBar.ClipRect = new Rect(0, 0, progress, 1);
            }
        }
    }


    private void fixImagesForCurrentTier(bool isMaxTier, float progress)
    {
        // Tier 0 has no lower neighbour, so the left sprite is hidden; otherwise it shows the
        // previous tier mirrored. Example: tier 3 shows tier_2_side on the left and tier_4_side on
        // the right.
        if (currentTier == 0)
        {
            leftTier.gameObject.SetActive(false);
        }
        else
        {
            leftTier.SetSprite("tier_" + (currentTier - 1) + "_side");
            leftTier.FlipX = true;
            leftTier.gameObject.SetActive(true);
        }
        // At max tier there is no next tier, so the right sprite and the progress bar's parent are
        // hidden and the crown is shown.
        if (isMaxTier)
        {
            rightTier.gameObject.SetActive(false);
            midTierBg.SetSprite("black_bg");
            crown.gameObject.SetActive(true);
            progBar.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            rightTier.gameObject.SetActive(true);
            midTierBg.SetSprite("black_bg");
            rightTier.SetSprite("tier_" + (currentTier + 1) + "_side");
            crown.gameObject.SetActive(false);
            progBar.transform.parent.gameObject.SetActive(true);
        }
       
        midTier.SetSprite("tier_" + currentTier);
        progBar.ClipRect = new Rect(0, 0, progress, 1);
    }


    /// <summary>
    /// Without forcePopup, a call for the current tier does nothing. Both bet values are shown
    /// formatted in the tooltip.
    /// </summary>
    public  void popUpChangingTier(int tier, int newMinBet, int newMaxBet, bool forcePopup)
    {
        if (!forcePopup && tier == currentTier)
        {
            return;
        }
        tooltipBG.color = colorsList[tier];
        maxTextMesh.text = Tools.getNumericFormatString(newMaxBet);
        minTextMesh.text = Tools.getNumericFormatString(newMinBet);
        // Completing the running chain ends it before a new one starts from the resting position.
        if (tooltipChain != null)
        {
            tooltipChain.complete();    
        }
        tooltipChain = new GoTweenChain();
        tooltip.transform.localPosition = intialTooltipPos;
        // The tooltip rises 120 units in 0.5 s, stays 8 s, then drops the same 120 units in 0.2 s.
        tooltipChain.append(tooltip.transform.localPositionTo(0.5f, new Vector3(0f, 120f, 0f), true))
            .appendDelay(8f);
        tooltipChain.append(tooltip.transform.localPositionTo(0.2f, new Vector3(0f, -120f, 0f), true));
        tooltipChain.setOnCompleteHandler(t =>
        {
            // Covers the case where the tooltip is destroyed before the chain ends.
            if (tooltip != null)
            {
                tooltip.transform.localPosition = intialTooltipPos;
                tooltipChain = null;
            }
        });
        tooltipChain.play();
    }

    void onTierClick()
    {
        if (onPopupClicked != null)
        {
            onPopupClicked.Invoke();
        }
    }


    void OnDestroy()
    {
        // Stops the widget's tweens so none keeps acting on this component's objects after
        // destruction.
        Go.killAllTweensWithTarget(crown.gameObject.transform);
        Go.killAllTweensWithTarget(crown.gameObject.transform.parent.transform);
        Go.killAllTweensWithTarget(leftTier);
        Go.killAllTweensWithTarget(rightTier);
        Go.killAllTweensWithTarget(midTier);
        Go.killAllTweensWithTarget(midTierBg);
        Go.killAllTweensWithTarget(progBar);
        Go.killAllTweensWithTarget(progBarBG);
        Go.killAllTweensWithTarget(maskObject);
        Go.killAllTweensWithTarget(collectedValue);
        Go.killAllTweensWithTarget(tierGemSlider.transform);
        if (tooltip != null)
        {
            Go.killAllTweensWithTarget(tooltip.transform);
        }
        // The latest slider chain and mask tweens from the coroutine are destroyed as well.
        if (this.chain!=null)
        {
            this.chain.destroy();
        }
        if (moveRight!=null)
        {
            this.moveRight.destroy();
        }

        if (moveLeft!=null)
        {
            this.moveLeft.destroy();
        }

    }

    /// <summary>
    /// Replaces the amount, while addToAccumulatedPremiumAmount adds to it; both refresh the text
    /// in a short three-digit format.
    /// </summary>
    public void setAccumulatedPremiumAmount(long accumulatedAmount)
    {
        this.amountOfGemsAccumulated = accumulatedAmount;
        this.collectedValue.text = Tools.convertToThreeDigitWithDecimal(amountOfGemsAccumulated);
    }

    public void addToAccumulatedPremiumAmount(long amountToAdd)
    {
        this.amountOfGemsAccumulated += amountToAdd;
        this.collectedValue.text = Tools.convertToThreeDigitWithDecimal(amountOfGemsAccumulated);
    }


    public void shootPremiumCurrencyAnimation(Action onAnimationComplete)
    {

        // The prefab needs a ParticleSystem child, which the completion handler looks up.
        GameObject flyingGem = (GameObject)Instantiate(flyingGemPrefab);
        flyingGem.transform.position = transform.position + premiumCurrencyOffsetVector;
        flyingGem.transform.localScale = new Vector3(5.0f, 5.0f, 1.0f);
        
        // The gem scales from 5 to 35 over 1.25 s, then shrinks to 1 over 0.25 s, a total of 1.5 s
        // that matches the path tween.
        GoTween goUpTween = flyingGem.transform.scaleTo(1.25f, new Vector3(35.0f, 35.0f, 1f), false);
        GoTween goDownTween = flyingGem.transform.scaleTo(0.25f, new Vector3(1.0f, 1.0f, 1.0f), false);

        GoTweenChain scaleChainTween = new GoTweenChain();
        scaleChainTween.append(goUpTween)
                       .append(goDownTween);
      
        // Path points are offsets from the start, each with a lower z than the one before.
        Vector3[] path = {
            flyingGem.transform.position,    // start here
            flyingGem.transform.position + new Vector3(0.0f,-112.5f,-5f),  // Node 1
            flyingGem.transform.position + new Vector3(400.0f,-62.5f,-8f),  // Node 2
            flyingGem.transform.position + new Vector3(180.0f,37.5f,-9f)
        };

        GoTween posTween = Go.to(flyingGem.transform, 1.5f, new GoTweenConfig().positionPath(new GoSpline(path, false)));
        posTween.easeType = GoEaseType.SineIn;
         posTween.setOnCompleteHandler((t) => {
                     ParticleSystem particleSystem = flyingGem.GetComponentInChildren<ParticleSystem>();
            // The particles are reparented to this widget so they outlive the gem: the gem is
            // destroyed after 0.1 s and the particles after 1 s.
            particleSystem.transform.parent = this.transform;
            Destroy(particleSystem.gameObject, 1f);
            Destroy(flyingGem, .1f);
            onAnimationComplete.Invoke();   
        });
         // The scale chain plays on its own; the path tween, created with Go.to, is also passed to
         // Go.addTween.
         scaleChainTween.play();

        Go.addTween(posTween);
    }
}
