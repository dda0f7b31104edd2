/*
 * Runs the pick bonus shown when the side bar completes. The player clicks hidden tiles, each
 * revealing a symbol that flies into one of the phoenix buckets, and the final pick always lands
 * in the bucket matching the win's multiplier. init builds the whole pick order up front, and each
 * click consumes the next entry through onPhoenixClick and phoenixPickRoutine. After the last pick
 * a summary screen shows the win, and collecting closes both the summary and this screen.
 */
using UnityEngine;
using System.Collections;

public class PhoenixSymbolSideBarWinScreen : MonoBehaviour {

    [SerializeField] private MelriRia.OneTimeParticleTrail[] m_ShootParticles;
    [SerializeField] private tk2dSprite[] m_SymbolRevealSprites;
    [SerializeField] private GameObject m_SelectionItemsContainer;
    private tk2dUIItem[] m_SelectionItems;
    [SerializeField] private ItemSelectionBucket[] m_PhoenixBuckets;

    /// <summary>
    /// Pick order as bucket indexes, one entry per click; m_SelectionIndexesCounter points at the
    /// next entry to use.
    /// </summary>
    System.Collections.Generic.List<int> m_SelectionIndexes;
    private int m_SelectionIndexesCounter;
    [SerializeField] private MelriRia.NightOfTheWolfBonusSummary m_WinScreen;
    [SerializeField] private GameObject m_PickParticlePrefab;
    [SerializeField] private tk2dUIItem m_Instructions;

    private MelriRia.SymbolSideBarSideExperienceWin m_WinData;
    private bool m_BonusEnded;

    [Space(10f)]
    [SerializeField] private AudioClip m_LoopingSound;
    [SerializeField] private AudioClip m_RevealSound;
    [SerializeField] private AudioClip m_WinSound;
    [SerializeField] private AudioClip m_PhoenixGainSound;
    [SerializeField] private AudioClip m_OnCollectSound;
    [SerializeField] private AudioClip m_StartSound;

    void Awake ()
    {
        // Inactive children are collected too.
        m_SelectionItems = m_SelectionItemsContainer.GetComponentsInChildren<tk2dUIItem>(true);
        
        for(int i=0; i<m_SelectionItems.Length; i++)
        {
            // A copy of i, so each handler captures its own tile; disabling the item keeps that
            // tile from being picked twice.
            int idx = i;
            m_SelectionItems[i].OnClick += delegate() {
                StartCoroutine(onPhoenixClick(idx));
                m_SelectionItems[idx].enabled = false;
            };
        }

        // Clicking the instructions starts the looping music and removes the instructions.
        m_Instructions.GetComponent<tk2dUIItem>().OnClick += delegate() {
            MelriRia.SoundManager.sharedManager().crossInBackgroundMusic(m_LoopingSound);
            Destroy(m_Instructions.gameObject);
        };
    }

    private void onCollect() {
        GetComponent<MelriRia.Screen>().Close();
    }

    void Start() {
        // Stops the background music and plays the start sound as the screen opens.
        MelriRia.SoundManager.sharedManager().crossInBackgroundMusic(null);
        MelriRia.SoundManager.sharedManager().playEffect(m_StartSound);
    }
    public void init(MelriRia.SymbolSideBarSideExperienceWin win) {
        m_WinData = win;

        // Multipliers 20, 10 and 5 map to buckets 0, 1 and 2; any other value keeps bucket 0.
        int winningBucketIndex = 0;
        switch (win.data.multiplier) {
            case 20:
                winningBucketIndex = 0;
                break;
            case 10:
                winningBucketIndex = 1;
                break;
            case 5:
                winningBucketIndex = 2;
                break;
        }

        m_SelectionIndexes = new System.Collections.Generic.List<int>(12);
        // The winning bucket gets three entries and each other bucket a random 0 to 3, since
        // Random.Range with int bounds excludes the maximum.
        for(int i = 0; i < m_PhoenixBuckets.Length; ++i) {
            int selectedTimes = 3;
            if (i != winningBucketIndex)
            {
                selectedTimes = Random.Range(0, 4);
            }

            for(int j = 0; j < selectedTimes; ++j) {
                m_SelectionIndexes.Add(i);
            }
        }

        int count = m_SelectionIndexes.Count;
        // Only the first m_PhoenixBuckets.Length positions are swapped with a random slot. With
        // three buckets, winning bucket 1 and random counts 2 and 1 for the others, the list
        // [0,0,1,1,1,2] has its first three slots swapped.
        for(int i = 0; i < m_PhoenixBuckets.Length; ++i) {
            int swapIndex = Random.Range(0, count);
            int swapped = m_SelectionIndexes[swapIndex];
            m_SelectionIndexes[swapIndex] = m_SelectionIndexes[i];
            m_SelectionIndexes[i] = swapped;
        }
        // Appended after the swaps, so the last pick is always the winning bucket. That bucket
        // ends with four entries while the others have at most three; the example above becomes
        // seven picks.
        m_SelectionIndexes.Add(winningBucketIndex);
    }

	
    IEnumerator phoenixPickRoutine(int index, int selectionIndexesCounter) {
        MelriRia.SoundManager.sharedManager().playEffect(m_RevealSound);
        GameObject pickParticle = Instantiate(m_PickParticlePrefab);
        pickParticle.transform.parent = m_SelectionItems[index].transform;
        pickParticle.transform.localPosition = -4 * Vector3.forward;

        // The reveal sprite and shoot particle are chosen by the bucket index at this pick step,
        // not by which tile was clicked.
        tk2dSprite numberSprite = Instantiate(m_SymbolRevealSprites[m_SelectionIndexes[selectionIndexesCounter]]);
        numberSprite.transform.parent = m_SelectionItems[index].transform;
        numberSprite.transform.localPosition = -0.1f * Vector3.forward;
        numberSprite.transform.localScale = Vector3.one;
        GoTween revealTween = Go.to(numberSprite, 1f, new GoTweenConfig().colorProp("color", new Color(1, 0, 1)));
        yield return StartCoroutine(revealTween.waitForCompletion());
        // The tile's renderer is hidden only after the reveal tween has finished.
        m_SelectionItems[index].GetComponent<Renderer>().enabled = false;

        MelriRia.OneTimeParticleTrail shootParticle = Instantiate(m_ShootParticles[m_SelectionIndexes[selectionIndexesCounter]]);
        shootParticle.transform.localScale = Vector3.zero;
        shootParticle.transform.position = m_SelectionItems[index].transform.position + -3 * Vector3.forward;
        Vector3 target = m_PhoenixBuckets[m_SelectionIndexes[selectionIndexesCounter]].transform.position;
        target.z = shootParticle.transform.position.z;
        // The middle node sits 200 units left or right at random, which bends the flight path.
        var nodes = new Vector3[] { shootParticle.transform.position, shootParticle.transform.position + ((Random.value < 0.5f) ? Vector3.left : Vector3.right) * 200, target };
        GoTween tween = Go.to(shootParticle.transform, 0.5f, new GoTweenConfig().
            positionPath(new GoSpline(nodes), false, false, GoLookAtType.None, null).
            onComplete(delegate(AbstractGoTween _t) {
            // selectionIndexesCounter is the value passed in, so this handler credits the right
            // bucket even after later clicks advance the field.
            m_PhoenixBuckets[m_SelectionIndexes[selectionIndexesCounter]].addItemToBucket();
            shootParticle.DestroyParticles();
            // The bucket needs a child named "sprite"; it flashes from grey to white and back.
            tk2dSprite barSprite = m_PhoenixBuckets[m_SelectionIndexes[selectionIndexesCounter]].transform.Find("sprite").GetComponent<tk2dSprite>();
            Go.killAllTweensWithTarget(barSprite);
            barSprite.color = new Color(0.5f, 0.5f, 0.5f, 1);
            Go.to(barSprite, 0.5f, new GoTweenConfig().
                colorProp("color", new Color(1, 1, 1)).
                setIterations(2, GoLoopType.PingPong));
            MelriRia.SoundManager.sharedManager().playEffect(m_PhoenixGainSound);
        }));
        // The reveal sprite dims to 75% alpha while the particle flies.
        Color col = numberSprite.color;
        col.a = 0.75f;
        Go.to(numberSprite, 0.5f, new GoTweenConfig().colorProp("color", col));
        yield return StartCoroutine(tween.waitForCompletion());
    }

    IEnumerator onPhoenixClick(int index) {
        if (m_BonusEnded)
            yield break;
        // The last entry ends the bonus. With seven entries, clicks one to six take the else
        // branch and the seventh sees 6 + 1 >= 7. All tiles are disabled, this pick is awaited,
        // then the winning bucket pulses and the summary appears two seconds later.
        if(m_SelectionIndexesCounter+1>=m_SelectionIndexes.Count) {
            m_BonusEnded = true;
            foreach (var c in m_SelectionItems) {
                c.enabled = false;
            }
            yield return StartCoroutine(phoenixPickRoutine(index, m_SelectionIndexesCounter));
            Go.to(m_PhoenixBuckets[m_SelectionIndexes[m_SelectionIndexesCounter]].transform, 0.5f,
                new GoTweenConfig().scale(1.2f).
                setIterations(5, GoLoopType.PingPong).
                setEaseType(GoEaseType.SineInOut));
            yield return new WaitForSeconds(2);
            showEndScreen();

        } else {
            // Not awaited, so several picks can animate at once; the counter advances immediately.
            StartCoroutine(phoenixPickRoutine(index, m_SelectionIndexesCounter));
            ++m_SelectionIndexesCounter;
        }
    }

    private void showEndScreen() {

        MelriRia.SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
        MelriRia.SoundManager.sharedManager().playEffect(m_WinSound);
        var screen = (MelriRia.NightOfTheWolfBonusSummary)Instantiate(m_WinScreen);

        // The summary scales in from zero over half a second.
        Go.from(screen.transform, 0.5f, new GoTweenConfig().scale(0f));

        screen.runSummary(m_WinData.data.multiplier, m_WinData.data.progressiveValue, m_WinData.getWinAmount(), 0);

        // Collecting closes the summary and then this screen; the side bar displayer is waiting on
        // this screen's onClose.
        screen.GetComponentInChildren<tk2dUIItem>().OnClick += delegate() {
            MelriRia.SoundManager.sharedManager().playEffect(m_OnCollectSound);
            screen.GetComponent<MelriRia.Screen>().Close();
            MelriRia.SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            GetComponent<MelriRia.Screen>().Close();
        };
    }
}
