/*
 * Shows a collect prompt that slides up into view when collecting is allowed. Otherwise it shows a
 * countdown text, then after three seconds slides the panel back down and deactivates it.
 * SetPanelStatus is the single entry point. _slideTweenActive blocks new requests while either
 * slide tween runs, and _slideOutCoroutineStarted keeps only one delayed slide-out pending at a
 * time.
 */
using UnityEngine;
using System.Collections;

public class LegendSlotsLobbyCollectPanel : MonoBehaviour
{
    public tk2dTextMesh _collectText;
    public tk2dTextMesh _collectTimeText;

    private bool _slideTweenActive;
    private string _initialCollectText;
    private bool _slideOutCoroutineStarted;

	// Use this for initialization
	void Awake ()
    {
        _slideTweenActive = false;
        _slideOutCoroutineStarted = false;
        _initialCollectText = _collectText.text;
	}
	
	// Use this for initialization
	void Start ()
    {
        // The panel starts hidden, so the first SetPanelStatus(true) passes the state check below
        // and slides it in.
        gameObject.SetActive(false);
        _collectText.enabled = true;
        _collectTimeText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void SetPanelStatus(bool enabled, string collectTimeString)
    {
        // Ignored when the panel is already in the requested state or mid-slide. The panel stays
        // active during the three-second wait before sliding out, so an enable request in that
        // window is ignored too.
        if (enabled == gameObject.activeInHierarchy || _slideTweenActive)
            return;

        if (enabled)
        {
            _collectText.gameObject.SetActive(true);
            _collectTimeText.gameObject.SetActive(false);

            Vector3 newPanelPosition = gameObject.transform.localPosition;
            // Drops the panel by its own renderer height so that SlideIn starts from below its
            // resting spot.
            newPanelPosition.y -= gameObject.GetComponent<Renderer>().bounds.size.y;
            gameObject.transform.localPosition = newPanelPosition;

            SlideIn();
        }
        else
        {
            _collectText.gameObject.SetActive(false);
            _collectTimeText.gameObject.SetActive(true);
            _collectTimeText.text = collectTimeString;

            // Repeated disable calls during the wait only refresh the countdown text; they never
            // queue a second slide-out.
            if (!_slideOutCoroutineStarted)
            {
                StartCoroutine(StartPanelSlideOutCoroutine(collectTimeString));
            }
        }
    }

    private IEnumerator StartPanelSlideOutCoroutine(string collectTimeString)
    {
        _slideOutCoroutineStarted = true;
        yield return new WaitForSeconds(3);
        SlideOut(() =>
            {
                _slideOutCoroutineStarted = false;
            });
    }

    private void SlideIn()
    {
        _slideTweenActive = true;
        gameObject.SetActive(true);

        GoTweenConfig tweenConfig = new GoTweenConfig();

        PositionTweenProperty posTweenProp = new PositionTweenProperty(
            new Vector3(0, 61, transform.position.z),
            false, true);

        tweenConfig.addTweenProperty(posTweenProp);
        tweenConfig.setEaseType(GoEaseType.SineInOut);

        // Two-second slide toward y 61. The completion callback clears the busy flag so
        // SetPanelStatus accepts requests again.
        var tween = new GoTween(transform, 2, tweenConfig,
            (tweenx) =>
            {
                _slideTweenActive = false;
            });

        Go.addTween(tween);
    }

    private void SlideOut(System.Action onCompletion)
    {
        _slideTweenActive = true;

        GoTweenConfig tweenConfig = new GoTweenConfig();

        PositionTweenProperty posTweenProp = new PositionTweenProperty(
            new Vector3(0, -gameObject.GetComponent<Renderer>().bounds.size.y, transform.position.z), false, true);

        tweenConfig.addTweenProperty(posTweenProp);
        tweenConfig.setEaseType(GoEaseType.SineInOut);

        // Four-second slide down by the renderer height. When it finishes, the panel is
        // deactivated before the flags clear, so the next enable request sees it inactive and
        // slides it in.
        var tween = new GoTween(transform, 4, tweenConfig,
            (tweenx) =>
            {
                gameObject.SetActive(false);
                _slideTweenActive = false;
                onCompletion();
            });

        Go.addTween(tween);
    }
}
