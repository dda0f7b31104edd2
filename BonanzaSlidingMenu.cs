/*
 * Shows and hides a content panel by scaling it between zero and full size, flipping an arrow
 * sprite at the same time. Start hooks Toggle to the button's click, and Toggle picks animateOpen
 * or animateClose from m_IsActive. The finish callback, onOpen or onClose, updates the state
 * flags. m_IsInTransition blocks further toggles from the first click until that callback runs.
 */
using UnityEngine;

public class BonanzaSlidingMenu : MonoBehaviour
{
    /// <summary>
    /// Changes only in the finish callbacks, so during a transition it still holds the previous
    /// state.
    /// </summary>
    private bool m_IsActive = false;
    private bool m_IsInTransition = false;

    public tk2dSprite arrowSprite;

    public GameObject contentHolderObject;

    public tk2dUIItem toggleButton;

	// Use this for initialization
	void Start ()
    {
        toggleButton.OnClick += Toggle;
        // Starting at zero scale and inactive matches m_IsActive being false, so the first Toggle
        // opens from nothing.
        contentHolderObject.transform.localScale = Vector3.zero;
        contentHolderObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Toggle()
    {
        if (m_IsInTransition)
        {
            return;
        }
        m_IsInTransition = true;

        if (!m_IsActive)
        {
            // Activated before the tween so the panel is visible while it grows; on close it is
            // deactivated only in onClose, after it has shrunk.
            contentHolderObject.SetActive(true);
            animateOpen(onOpen);
        }
        else
        {
            animateClose(onClose);
        }      
    }

    private void animateOpen(System.Action<AbstractGoTween> onFinish)
    {
        GoTweenFlow flow = new GoTweenFlow();

        GoTween scaleIn = contentHolderObject.transform.scaleTo(0.24f, Vector3.one);

        // Turned off while the tweens run; onOpen and onClose turn it back on.
        arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = false;

        GoTweenChain arrowFlip = new GoTweenChain();

        // The arrow shrinks for 0.12s, turns 180 degrees while at zero size, then grows for 0.12s,
        // so its flip takes the same 0.24s as the panel scale.
        GoTween arrowShrink = arrowSprite.transform.scaleTo(0.12f, Vector3.zero)
            .setOnCompleteHandler(t => {
                arrowSprite.transform.Rotate(new Vector3(0f, 0f, 180f));
            });

        GoTween arrowGrow = arrowSprite.transform.scaleTo(0.12f, Vector3.one);

        arrowFlip.append(arrowShrink).append(arrowGrow);

        scaleIn.setOnCompleteHandler(onFinish);

        Go.addTween(scaleIn);
        arrowFlip.play();
    }

    private void animateClose(System.Action<AbstractGoTween> onFinish)
    {
        GoTweenFlow flow = new GoTweenFlow();

        GoTween scaleOut = contentHolderObject.transform.scaleTo(0.24f, Vector3.zero);

        arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = false;
        
        GoTweenChain arrowFlip = new GoTweenChain();

        GoTween arrowShrink = arrowSprite.transform.scaleTo(0.12f, Vector3.zero)
            .setOnCompleteHandler(t => {
                arrowSprite.transform.Rotate(new Vector3(0f, 0f, 180f));
            });
        GoTween arrowGrow = arrowSprite.transform.scaleTo(0.12f, Vector3.one);

        arrowFlip.append(arrowShrink).append(arrowGrow);

        scaleOut.setOnCompleteHandler(onFinish);

        Go.addTween(scaleOut);
        arrowFlip.play();
    }

    private void onOpen(AbstractGoTween tween)
    {
        m_IsInTransition = false;
        m_IsActive = true;
        arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = true;
        Debug.Log("onOpen");
    }

    private void onClose(AbstractGoTween tween)
    {
        m_IsInTransition = false;
        m_IsActive = false;
        arrowSprite.GetComponent<BonanzaTrailBottomMenuScaleAnimation>().enabled = true;
        contentHolderObject.SetActive(false);
        Debug.Log("onClose");
    }
}
