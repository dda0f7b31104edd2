/*
 * Runs a bonus screen where a sack flies along a path and the player taps it to collect a coin
 * reward. A caller sets the close callback, the coin amount and the coin target, then calls
 * StartMoving. StartMoving waits 0.2 s and tweens the sack along sackPath at sackSpeed. If the
 * tween ends with no tap, the screen closes and the callback gets (0, false). A tap stops the
 * flight and particles, shows a rising "+amount" label and shoots a stream of coins to the target.
 * When the last coin lands, it closes the screen and reports (m_coinAmount, true).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
public class BeatleFlyingSack : MonoBehaviour, IFlyingSackScreen
{
    public GameObject scoreTextObj;
    private ITextComponent scoreText;
    public GameObject m_SackObject;
    public GameObject coinPrefab;
    public float sackSpeed = 1000f;
    public AudioClip pressedSound;

    private Vector3 shootingCoinMidPoint;


    public ParticleSystem particles;
    public GoDummyPath sackPath;
    public GameObject m_instructionsScreen;

    private Vector3 m_coinTargetPosition;
    private long m_coinAmount;
    private Screen screen;
    private Animator sackAnimator;
    private System.Action<long, bool> onClosed;
    private bool m_sackWasPressed;
    private GoSpline m_spline;
    private tk2dUIItem button;
    private GoTween pathTween;

    private void Awake()
    {
        SoundManager.sharedManager().stopSpinSound();
        screen = GetComponent<Screen>();
        scoreTextObj.SetActive(false);
        m_sackWasPressed = false;
        m_coinAmount = 0L;

        // If the key exists with "yes", the instructions are hidden. If the key is missing, it is
        // written now, so the instructions show on the first visit only.
        if (PlayerPreferencesWriter.HasKey("seen flying sack instructions")) {
            if (PlayerPreferencesWriter.GetString("seen flying sack instructions") == "yes") {
				//user seen instructions already
				m_instructionsScreen.SetActive(false);
			}
		} else {
			PlayerPreferencesWriter.SetString ("seen flying sack instructions", "yes");
			PlayerPreferencesWriter.Save ();
		}

        sackAnimator = m_SackObject.GetComponentInChildren<Animator>();
        scoreText = scoreTextObj.GetComponent(typeof(ITextComponent)) as ITextComponent;
        button = m_SackObject.GetComponentInChildren<tk2dUIItem>();
        button.OnDown += startEndSequence;
    }

    private void startEndSequence()
    {
        // Repeated taps start the end sequence only once. The flag also stops the path-complete
        // handler from closing the screen with a zero result.
        if (!m_sackWasPressed)
        {
            m_instructionsScreen.SetActive(false);
            m_sackWasPressed = true;
            // Strips the path tween's properties so it no longer drives the sack's position.
            pathTween.clearTweenProperties();
            particles.Stop();
            var position = m_SackObject.gameObject.transform.position;
            StartCoroutine("endSequence", position);
        }
    }

    private IEnumerator endSequence(Vector3 position)
    {
        SoundManager.sharedManager().playEffect(pressedSound);
        
        showWin(m_coinAmount);
        float duration = shotCoinsAtBalacne();
        yield return new WaitForSeconds(duration);
        onClose();
    }

    float shotCoinsAtBalacne()
    {
        int numberOfCoins = 20;
        float durationPerCoin = 0.25f;
        float delayPerCoin = 0.1f;
        StartCoroutine(
            shootingRoutine(
                m_SackObject.transform.position,
                shootingCoinMidPoint,
                m_coinTargetPosition,
                durationPerCoin,
                delayPerCoin,
                numberOfCoins,
                coinPrefab));
        // The last coin starts after (n-1) delays and then flies for one duration. With 20 coins
        // that is (20-1)*0.1 + 0.25 = 2.15 s.
        float totalDuration = (numberOfCoins - 1) * delayPerCoin + durationPerCoin;
        return totalDuration;
    }

    /// <summary>
    /// Keeps the target's x and y but takes the sack's z, so the coins fly in the sack's depth
    /// plane. The midpoint is offset by -50 on x and +10 on y to bend the path. Until this is
    /// called, both points are Vector3.zero.
    /// </summary>
    public void informAboutCoinTargetPosition(Vector3 targetPosition)
    {
        m_coinTargetPosition =
            new Vector3(targetPosition.x, targetPosition.y, m_SackObject.gameObject.transform.position.z);
        shootingCoinMidPoint = m_coinTargetPosition + new UnityEngine.Vector3(-50, 10f, 0);
    }

    public void StartMoving()
    {
        StartCoroutine(startMovingRoutine());
    }

    IEnumerator startMovingRoutine()
    {
        yield return new WaitForSeconds(0.2f);
        // Every node gets the sack's z, so the spline stays flat in that plane.
        List<Vector3> nodes = sackPath.nodes;
        for (int i = 0; i < nodes.Count; i++)
        {
            nodes[i] = new Vector3(nodes[i].x, nodes[i].y, m_SackObject.transform.position.z);
        }

        m_spline = new GoSpline(nodes);
        m_spline.buildPath();
        // Deriving the duration from the length keeps the speed constant: a 2000-unit path at the
        // default 1000 units/s takes 2 s.
        float duration = m_spline.pathLength / sackSpeed;
        pathTween = m_SackObject.transform.FollowPath(duration, m_spline);
        pathTween.setOnCompleteHandler(delegate (AbstractGoTween tween)
        {
            // Only an untapped sack closes the screen here; after a tap, the end sequence handles
            // closing and reporting.
            if (!m_sackWasPressed)
            {
                screen.Close(delegate
                {
                    if (onClosed != null)
                    {
                        onClosed(0, false);
                    }
                });
            }
        });
        Go.addTween(pathTween);
    }

    public void setOnClosedAction(System.Action<long, bool> action)
    {
        onClosed = action;
    }

    public void setInitialCoinAmount(long coinAmount, long totalBet)
    {
        m_coinAmount = coinAmount;
    }

    public void onClose()
    {
        screen.Close();
        if (onClosed != null)
        {
            onClosed(m_coinAmount, true);
        }
    }

    private void showWin(long amount)
    {
        scoreTextObj.SetActive(true);
        scoreText.text = "+" + amount;

        scoreTextObj.transform.position = m_SackObject.transform.position + new UnityEngine.Vector3(0, 0, -3);

        var tweenConfig = new GoTweenConfig();
        tweenConfig.setEaseType(GoEaseType.ExpoInOut);
        // The label moves by (0, 100, 0) over 3 s. When a TextMeshPro is present, it also fades
        // out over the same 3 s.
        var positionTween = new PositionTweenProperty(new Vector3(0, 100, 0), true, true);
        tweenConfig.addTweenProperty(positionTween);
        tweenConfig.setEaseType(GoEaseType.QuadOut);

        float duration = 3f;

        GoTween riseTween = new GoTween(
            scoreText.transform,
            duration,
            tweenConfig,
            delegate (AbstractGoTween tween)
            {
                scoreTextObj.SetActive(false);
            });

        TMPro.TextMeshPro scoreTMPro = scoreTextObj.GetComponent<TMPro.TextMeshPro>();
        if (scoreTMPro != null)
        {
            Go.addTween(scoreTMPro.Fade(duration, 0f));
        }
        Go.addTween(riseTween);
    }

    private IEnumerator shootingRoutine(
        Vector3 from,
        Vector3 mid,
        Vector3 to,
        float durationPerCoin,
        float delayPerCoin,
        int numberOfCoins,
        GameObject coinPrefab)
    {
        List<Vector3> nodes = new List<Vector3>() {from, mid, to};
        GoSpline spline = new GoSpline(nodes);
        spline.buildPath();
        for (int i = 0; i < numberOfCoins; i++)
        {
            var coin = Instantiate(coinPrefab);
            coin.transform.position = from + new Vector3(0, 0, -0.001f); //Force z bufffer
            GoTween shootTween = coin.transform.FollowPath(durationPerCoin, spline);
            // On arrival each coin plays the hit sound, is hidden at once and is destroyed 0.1 s
            // later. The tween's target is cast back to the Transform the tween was built on.
            shootTween.setOnCompleteHandler(delegate (AbstractGoTween returningTween)
            {
                SoundManager.sharedManager().playEffect("Sounds/coin_hit_balance_tune");
                var coinTransform = (Transform)((GoTween)returningTween).target;
                GameObject coinObject = coinTransform.gameObject;
                coinObject.SetActive(false);
                Destroy(coinObject, 0.1f);
            });
            shootTween.easeType = GoEaseType.ExpoOut;
            Go.addTween(shootTween);

            yield return new WaitForSeconds(delayPerCoin);
        }
    }


}
}
