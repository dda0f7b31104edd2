/*
 * Drives a Spine dragon skeleton and a sliding win banner in response to slot entry-point events.
 * Scatter, bonus and jackpot wins all play the same fire-breath animation. The scatter-spin wing
 * flap plays once and then waits for resetEntryPointsData to re-arm it. Line wins add up to a
 * running total that is compared against the bet, and each of four tiers plays its animation, roar
 * and banner at most once between resets. Awake caches the skeleton and the banner positions that
 * the other methods use.
 */
using MelriRia;
using UnityEngine;

#pragma warning disable 0618
public class DragonMatchEntryPointsAnimator : MonoBehaviour, IEntryPointsAnimator
{
	public bool shouldAnimateOnScatterSpin = true;
	public bool ShouldAnimateOnScatterSpin{ get{ return shouldAnimateOnScatterSpin; } set{ shouldAnimateOnScatterSpin = value; }}

	Spine.Unity.SkeletonAnimation dragonAnimationScript;

	public AudioClip wingFlapSound;
	public AudioClip fireBreathSound;
	public AudioClip soundRoarOne;
	public AudioClip soundRoarTwo;

	public AudioClip greatSound;
	public AudioClip awesomeSound;
	public AudioClip superbSound;
	public AudioClip bonanzaSound;

	public Sprite greatSprite;
	public Sprite awesomeSprite;
	public Sprite superbSprite;
	public Sprite bonanzaSprite;

	public GameObject winScreenEntry;
	public GameObject winScreenFinishPoint;
	public GameObject winScreenFirstStopPoint;
	public GameObject winScreenSecondStopPoint;

	bool isFirstScatter;
	Vector3 originalWinScreenPos;
	Vector3 finishWinScreenPos;

	long totalLineWin;

	/// <summary>
	/// One-shot flags, one per tier, which only resetEntryPointsData clears.
	/// </summary>
	bool wasGreatPlayed;
	bool wasAwesomePlayed;
	bool wasSuperbPlayed;
	bool wasBonanzaPlayed;

	public void onWinCoroutineStart()
	{
	}

	public void beforeAllLinesShow()
	{

	}

	void Awake()
	{
		// These world positions are read once, so later moves of the marker objects are not picked
		// up.
		finishWinScreenPos = winScreenFinishPoint.transform.position;
		originalWinScreenPos = winScreenEntry.transform.position;
		dragonAnimationScript = GetComponent<Spine.Unity.SkeletonAnimation>();
		MelriRia.SoundManager.sharedManager ().playEffect (wingFlapSound);
	}

	public void resetEntryPointsData()
	{
		// Re-arms the wing flap and every tier, and sets the running line win back to zero.
		shouldAnimateOnScatterSpin = true;
		totalLineWin = 0;
		wasGreatPlayed = false;
		wasSuperbPlayed = false;
		wasBonanzaPlayed = false;
		wasAwesomePlayed = false;
	}

	public void runScatterWinAnimation()
	{
		runSpecialSymbolWin();
	}

	public void runBonusWinAnimation()
	{
		runSpecialSymbolWin();
	}

	public void runJackpotWinAnimation()
	{
		runSpecialSymbolWin();
	}

	public void runScatterSpinAnimation()
	{
		// Plays the wing flap only on the first scatter spin after a reset, then queues the
		// looping Idle animation.
		if(shouldAnimateOnScatterSpin)
		{
			shouldAnimateOnScatterSpin = false;
			dragonAnimationScript.state.SetAnimation (0, "wings_flap_double", false);
			dragonAnimationScript.state.AddAnimation (0, "Idle", true, 0f);
			MelriRia.SoundManager.sharedManager ().playEffect (wingFlapSound);
		}
	}

	public void runWinLinesAnimation(ISpinResult spinResult)
	{
		// The total grows across calls until a reset, so several wins can together cross a tier.
		// With a bet of 100, wins of 3000 and 2500 give 5500 / 100 = 55, which triggers great.
		totalLineWin += spinResult.lineWinAmount;
		var betMultiplier = totalLineWin / spinResult.bet;
		// The tier bands are [50,100), [100,175), [175,250) and 250 and up, so a single call
		// triggers at most one tier. A jump from 40 to 200 plays only superb and skips great and
		// awesome.
		if (50 <= betMultiplier && betMultiplier < 100 && !wasGreatPlayed)
		{
			dragonAnimationScript.state.SetAnimation (0, "head_node_up", false);
			dragonAnimationScript.state.AddAnimation (0, "Idle", true, 0f);
			MelriRia.SoundManager.sharedManager ().playEffectFromClip (soundRoarOne);
			wasGreatPlayed = true;
			// The sprite is set on the template object, so the copy made in runWinScreenAnimation
			// carries it.
			winScreenEntry.GetComponent<SpriteRenderer>().sprite = greatSprite;
			runWinScreenAnimation(greatSound);
		}
		if (100 <= betMultiplier && betMultiplier < 175 && !wasAwesomePlayed)
		{
			dragonAnimationScript.state.SetAnimation (0, "head_node_up", false);
			dragonAnimationScript.state.AddAnimation (0, "Idle", true, 0f);
			MelriRia.SoundManager.sharedManager ().playEffectFromClip (soundRoarTwo);
			wasAwesomePlayed = true;
			winScreenEntry.GetComponent<SpriteRenderer>().sprite = awesomeSprite;
			runWinScreenAnimation(awesomeSound);
		}
		if (175 <= betMultiplier && betMultiplier < 250 && !wasSuperbPlayed)
		{
			dragonAnimationScript.state.SetAnimation (0, "head_node_down", false);
			dragonAnimationScript.state.AddAnimation (0, "Idle", true, 0f);
			MelriRia.SoundManager.sharedManager ().playEffectFromClip (soundRoarOne);
			wasSuperbPlayed = true;
			winScreenEntry.GetComponent<SpriteRenderer>().sprite = superbSprite;
			runWinScreenAnimation(superbSound);
		}
		if (250 <= betMultiplier && !wasBonanzaPlayed)
		{
			dragonAnimationScript.state.SetAnimation (0, "fire_short_middle", false);
			dragonAnimationScript.state.AddAnimation (0, "Idle", true, 0f);
			MelriRia.SoundManager.sharedManager ().playEffectFromClip (fireBreathSound);
			wasBonanzaPlayed = true;
			winScreenEntry.GetComponent<SpriteRenderer>().sprite = bonanzaSprite;
			runWinScreenAnimation(bonanzaSound);
		}
	}

	void runSpecialSymbolWin()
	{
		dragonAnimationScript.state.SetAnimation (0, "fire_short_middle", false);
		dragonAnimationScript.state.AddAnimation (0, "Idle", true, 0f);
		MelriRia.SoundManager.sharedManager ().playEffect (fireBreathSound);
	}

	void runWinScreenAnimation(AudioClip clipToPlay)
	{
		// The banner copy starts wherever the template sits, then chains three moves: 0.2 s eased
		// to the first stop, 0.5 s to the second stop, and 0.2 s to the finish point cached in
		// Awake, 0.9 s in all. The copy is destroyed after 2 s, so it rests at the finish for
		// about 1.1 s.
		GameObject winScreenEntryInstance = (GameObject)Instantiate(winScreenEntry);

		GoTweenChain chain = new GoTweenChain();
		GoTweenConfig moveToFirstPointConfig = new GoTweenConfig();
		moveToFirstPointConfig.setEaseType(GoEaseType.SineOut);
		moveToFirstPointConfig.addTweenProperty(new PositionTweenProperty(winScreenFirstStopPoint.transform.position, relative: false, snapping: false));
		GoTween firstPointTween = new GoTween(winScreenEntryInstance.transform, 0.2f, moveToFirstPointConfig, (tween) => { });

		GoTween secondPointTween = winScreenEntryInstance.transform.positionTo(0.5f, winScreenSecondStopPoint.transform.position, false);

		GoTween finalPointTween = winScreenEntryInstance.transform.positionTo(0.2f, finishWinScreenPos, false);


		chain.append(firstPointTween);
		chain.append(secondPointTween);
		chain.append(finalPointTween);

		chain.play();

		MelriRia.SoundManager.sharedManager().playEffectFromClip(clipToPlay);
		Destroy(winScreenEntryInstance, 2.0f);
	}

	public void runBigWinAnimation(IWin win)
	{

	}

}
