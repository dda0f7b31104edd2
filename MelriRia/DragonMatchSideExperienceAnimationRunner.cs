/*
 * Plays the on-reel animation for the match side experience, choosing one of two paths from the
 * symbol list. If any entry is a plain wild, each changed symbol has its sprite hidden and is
 * given a wild animation at once. Otherwise, when special wilds are present, a scene dragon
 * shouts, lights four fire effects and shoots fireballs at the special-wild symbols in batches of
 * three; each hit swaps the symbol for its wild animation. Awake must find the dragon and its
 * references before any animation runs, and completion of the tween chain both stops the fires and
 * ends the wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
public class DragonMatchSideExperienceAnimationRunner : MonoBehaviour, ISideExperienceAnimationRunner
{
    /// <summary>
    /// Wild animation prefabs chosen by the symbol's sprite name, item_01 to item_06 in order.
    /// </summary>
    public GameObject m_item01Animation;
    public GameObject m_item02Animation;
    public GameObject m_item03Animation;
    public GameObject m_item04Animation;
    public GameObject m_item05Animation;
    public GameObject m_item06Animation;
    /// <summary>
    /// Spawned at each hit point and removed half a second later.
    /// </summary>
    public GameObject m_fireBallHitAnimation;
	/// <summary>
	/// Fireball prefab, cloned once per special wild.
	/// </summary>
	public GameObject fireBallShot;
    public AudioClip dragonShout;
    public AudioClip dragonExperienceBackgroundMusic;
    public AudioClip dragonBreathBuildUp;
    public AudioClip fireBallShootSound;
    public AudioClip fireBallHitSound;
    public AudioClip dragonSpawnAnimationSound;

    //fire
    private GameObject bottomFire;
    /// <summary>
    /// Fire effects taken from the dragon's DragonReferenceHolder in Awake. They start before the
    /// shooting and stop when the tween chain completes.
    /// </summary>
    private GameObject topFire;
    private GameObject leftFire;
    private GameObject rightFire;
    private GameObject dragon;
    private GameObject fireSpawnPosition;
    private Spine.Unity.SkeletonAnimation dragonAnimationScript;

    /// <summary>
    /// Fixed timings exposed through the animation runner interface.
    /// </summary>
    public float animationDuration
    {
        get { return 1.0f; }
    }

    public float animationStartDelay
    {
        get { return 0.03f; }
    }

    public float wildAnimationDuration
    {
        get { return 0.5f; }
    }

    void Awake()
    {
        // Needs an active object named Dragon with a FireSpawnPosition child and a
        // DragonReferenceHolder; if the object, the child or the holder is missing, a lookup here
        // throws.
        dragon = GameObject.Find("Dragon");
        fireSpawnPosition = dragon.gameObject.transform.Find("FireSpawnPosition").gameObject;
        dragonAnimationScript = dragon.GetComponent<Spine.Unity.SkeletonAnimation>();
        bottomFire = dragon.GetComponent<DragonReferenceHolder>().bottomFire;
        topFire = dragon.GetComponent<DragonReferenceHolder>().topFire;
        leftFire = dragon.GetComponent<DragonReferenceHolder>().leftFire;
        rightFire = dragon.GetComponent<DragonReferenceHolder>().rightFire;
    }

    public IEnumerator runSideExperienceAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
    {
        // Plain wilds take precedence: if the list has any WILD entry, special wilds in the same
        // list are not animated.
        if( isRegularWildAnimation(symbolList) )
        {
            foreach (MatchAnySideExperienceSymbolData symbolData in symbolList)
            {
                // Only symbols whose identifier changed are swapped; the others keep their sprite.
                if( symbolData.identifierWasChanged )
                {
                    SoundManager.sharedManager().playEffectAndBlockForInterval(dragonSpawnAnimationSound, "wildReveal", 0.2f);

                    var wildAnimation = getCorrectWildAnimation(symbolData.symbol);
                    var item = Instantiate(wildAnimation);
                    // Placed 4 units along z from the symbol and parented to it, so it follows the
                    // symbol's transform.
                    item.transform.position = symbolData.symbol.transform.position + new Vector3(0, 0, 4);
                    item.transform.parent = symbolData.symbol.transform;                   

                    //hide the original item on the reel
                    symbolData.symbol.sprite.gameObject.SetActive(false);
                }
            }
            yield return null;
        }
        else if( isSpecialWildAnimation(symbolList) )
        {
            // The special path waits for the whole dragon sequence to finish before this coroutine
            // ends.
            Symbol[] symbolDataArray = getSymbolsToWildArray(symbolList);
            yield return StartCoroutine(mainDragonAnimationCoroutine(symbolDataArray));
        }
        yield break;
    }

    GameObject getCorrectWildAnimation(Symbol symbol)
    {
        string spriteName = symbol.spriteName;

        switch (spriteName)
        {
            case ("item_01"): return m_item01Animation;
            case ("item_02"): return m_item02Animation;
            case ("item_03"): return m_item03Animation;
            case ("item_04"): return m_item04Animation;
            case ("item_05"): return m_item05Animation;
            case ("item_06"): return m_item06Animation;
        }

        // Any other sprite name logs an error and returns null.
        LogManager.sharedManager.LogError("match any side experience, unknown sprite for WILD symbol");

        return null;
    }

    IEnumerator mainDragonAnimationCoroutine(Symbol[] symbolDataArray)
    {
        // The three stages run strictly one after another: shout, then fires, then shots.
        yield return StartCoroutine(this.shoutCoroutine());
        yield return StartCoroutine(this.fireCoroutine());
        yield return StartCoroutine(this.dragonShootingCoroutine(symbolDataArray));

    }

	/// <summary>
	/// Takes about six seconds in all. After a 2 s pause, the head animation and shout play; after
	/// another 2 s the dragon returns to a looping idle with the feature music, followed by 2 s
	/// more.
	/// </summary>
	IEnumerator shoutCoroutine()
	{
        SoundManager.sharedManager().stopSpinSound();
		yield return new WaitForSeconds(2f);
		dragonAnimationScript.loop = false;
		dragonAnimationScript.state.SetAnimation(0, "head_node_up", false);
        dragonAnimationScript.state.AddAnimation(0, "Idle", true, 0f);
        SoundManager.sharedManager().playEffectFromClip(dragonShout);
        yield return new WaitForSeconds(2f);
        dragonAnimationScript.loop = true;
        dragonAnimationScript.AnimationName = "Idle";
        SoundManager.sharedManager().crossInBackgroundMusic(dragonExperienceBackgroundMusic);
        yield return new WaitForSeconds(2f);
		yield break;
	}

	IEnumerator fireCoroutine()
	{
		// The four fire effects start together and run through the whole shooting stage. They are
		// stopped in animationSequenceRoutine.
		topFire.GetComponent<SeventyOneSquared.PDUnity> ().Play ();
		bottomFire.GetComponent<SeventyOneSquared.PDUnity> ().Play ();
		leftFire.GetComponent<SeventyOneSquared.PDUnity> ().Play ();
		rightFire.GetComponent<SeventyOneSquared.PDUnity> ().Play ();
		yield return new WaitForSeconds(5f);
		yield break;
	}

	IEnumerator dragonShootingCoroutine(Symbol[] symbolDataArray)
	{
		Vector3 position = this.fireSpawnPosition.transform.position;
        var spawnPoint = new Vector3(position.x, this.fireSpawnPosition.transform.position.y, this.fireSpawnPosition.transform.position.z - 5f);
		int symbolsCounter = 0;
		int numOfWilds = symbolDataArray.Length;
		int threeCounter = 0;
		float animationTimer;

		if (numOfWilds == 6)
		{
			animationTimer = 2f;
		}
		else if (numOfWilds == 9)
		{
			animationTimer = 3f;
		}
		else
		{
			animationTimer = 4f;
		}

		// fireBalls holds only the current batch and is cleared after each one.
		// fireBallsForSetting keeps every fireball in creation order, so a tween id can find its
		// own.
		List<GameObject> fireBalls = new List<GameObject>();
		GoTweenChain tweenChain = new GoTweenChain();
		int id = 0;
		List<GameObject> fireBallsForSetting = new List<GameObject>();
        GameObject fireBall;

        // Wilds are split into batches of three, with the last batch taking the rest: seven wilds
        // give batches of 3, 3 and 1.
        while (numOfWilds > 0)
        {

            fireBall = Instantiate(this.fireBallShot);
            fireBall.transform.position = this.fireSpawnPosition.transform.position;
            // Hidden until its tween begins.
            fireBall.SetActive(false);
            fireBalls.Add(fireBall);
            threeCounter++;
            numOfWilds--;

            if (threeCounter == 3 || numOfWilds == 0)
            {

                GoTweenFlow animationFlow = new GoTweenFlow();
                List<GameObject> firesBallsForFlow = new List<GameObject>();


                for (int i = 0; i < threeCounter; i++)
                {
                    // symbolsCounter keeps running across batches, so the second batch targets
                    // array entries 3 to 5.
                    Vector3 diff = symbolDataArray[symbolsCounter].gameObject.transform.position - fireBalls[i].gameObject.transform.position;
                    diff.Normalize();

                    float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
                    fireBalls[i].gameObject.transform.rotation = Quaternion.Euler(0f, 0f, rot_z + 90);

                    // Each shot flies to its symbol in 0.3 s. id, symbolsCounter and the position
                    // in fireBallsForSetting all grow by one per fireball, so a tween's id indexes
                    // both its fireball and its target symbol.
                    GoTween tween = fireBalls[i].transform.positionTo(0.3f, symbolDataArray[symbolsCounter].transform.position);
                    tween.id = id;
                    fireBallsForSetting.Add(fireBalls[i]);

                    tween.setOnBeginHandler((shotTween) =>
                    {
                        SoundManager.sharedManager().playEffectAndBlockForInterval(fireBallShootSound, "shootSound", 0.2f);
                        fireBallsForSetting[shotTween.id].gameObject.SetActive(true);
                    });

                    tween.setOnCompleteHandler((shotTween) =>
                    {
                        SoundManager.sharedManager().playEffectAndBlockForInterval(dragonSpawnAnimationSound, "wildReveal", 0.2f);
                        runFireHitAnimation(symbolDataArray[shotTween.id], fireBallsForSetting[shotTween.id]);
                    });

                    id++;
                    // All shots of a batch are inserted at 1.5 s, so they fly together after the
                    // build-up animation that starts with the flow.
                    animationFlow.insert(1.5f, tween);
                    symbolsCounter++;
                }

                animationFlow.setOnBeginHandler((animTween) =>
                {
                    dragonAnimationScript.state.SetAnimation(0, "fire_ball_build_up", false);
                    dragonAnimationScript.state.AddAnimation(0, "Idle", true, 0f);
                    SoundManager.sharedManager().playEffectFromClip(dragonBreathBuildUp);
                });

                tweenChain.append(animationFlow);
                // A 2 s pause separates each batch from the next.
                tweenChain.appendDelay(2f);

                threeCounter = 0;
                fireBalls.Clear();
            }
        }

		tweenChain.play();
		// Waits for the whole chain, then returns the sound to the spin sound.
		yield return StartCoroutine(this.animationSequenceRoutine(tweenChain));
        SoundManager.sharedManager().crossInSpinSound();
	}

    void runFireHitAnimation(Symbol symbolHit, GameObject fireBall)
    {
        SoundManager.sharedManager().playEffectFromClip(fireBallHitSound);
      
        Destroy(fireBall);

        GameObject wildAnimation = null;
        GameObject referenceWildAnimation = null;
        referenceWildAnimation = getCorrectWildAnimation(symbolHit);

        GameObject blowUpObject = null;
        // The fireball is already destroyed on impact. The explosion sits 3 units along z and the
        // wild animation 4 units, both parented to the symbol.
        blowUpObject = Instantiate(m_fireBallHitAnimation);
        blowUpObject.transform.position = symbolHit.transform.position + new Vector3(0, 0, 3);
        blowUpObject.transform.parent = symbolHit.transform;
        // The explosion removes itself after 0.5 s, while the wild animation stays on the symbol.
        StartCoroutine(destroyFireBallRoutine(blowUpObject));
       
        wildAnimation = Instantiate(referenceWildAnimation);
        wildAnimation.transform.position = symbolHit.transform.position + new Vector3(0, 0, 4);
        wildAnimation.transform.parent = symbolHit.transform;

        //hide the original item on the reel
        symbolHit.sprite.gameObject.SetActive(false);
    }

    IEnumerator destroyFireBallRoutine(GameObject blowUpObject)
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(blowUpObject);
        yield break;
    }

    IEnumerator animationSequenceRoutine(GoTweenChain chain)
    {
        bool shouldAnimationEnd = false;

        // Completion stops all four fire effects and releases the wait loop below; the routine
        // then holds for 2 s more before returning.
        chain.setOnCompleteHandler((tweener) =>
        {
            topFire.GetComponent<SeventyOneSquared.PDUnity>().Stop();
            bottomFire.GetComponent<SeventyOneSquared.PDUnity>().Stop();
            leftFire.GetComponent<SeventyOneSquared.PDUnity>().Stop();
            rightFire.GetComponent<SeventyOneSquared.PDUnity>().Stop();
            shouldAnimationEnd = true;
        });

        // Checked once per frame until the chain's completion handler runs.
        while (!shouldAnimationEnd)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(2f);
        yield break;
    }

    /// <summary>
    /// True if any entry is a plain wild.
    /// </summary>
    private bool isRegularWildAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
    {
        foreach (MatchAnySideExperienceSymbolData symbolData in symbolList)
        {
            if (symbolData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.WILD)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True if any entry is a special wild.
    /// </summary>
    private bool isSpecialWildAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
    {
        foreach (MatchAnySideExperienceSymbolData symbolData in symbolList)
        {
            if (symbolData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
            {
                return true;
            }
        }

        return false;
    }

    private Symbol[] getSymbolsToWildArray(List<MatchAnySideExperienceSymbolData> symbolList)
    {
        int count = 0;
        foreach (MatchAnySideExperienceSymbolData symbolData in symbolList)
        {
            if (symbolData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
            {
                count++;
            }
        }

        Symbol[] symbols = new Symbol[count];
        foreach (MatchAnySideExperienceSymbolData symbolData in symbolList)
        {
            if (symbolData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
            {
                // Filled from the end, so the array is in reverse list order: special wilds A, B
                // and C give C, B, A, which is the order in which they are shot.
                symbols[count-1] = symbolData.symbol;
                count--;
            }
        }

        return symbols;
    }
}
}
