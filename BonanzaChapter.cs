/*
 * Turns saved challenge completion into a status for each child challenge node and a state for the
 * whole chapter. Awake gathers the child challenge nodes and the text components under the three
 * progress objects, so it must run before Create. Create walks every node, counts medals in three
 * tiers and compares the counts with the serialized requirements. It then picks which progress
 * counters and the gate door to show. The completion flag it sets is what isChapterComplete
 * reports later, and click callbacks go through the write-only OnChallengeClick property.
 */
using MelriRia;
using UnityEngine;
using System;
using System.Collections.Generic;

public class BonanzaChapter : MonoBehaviour, IChapter
{
    public int chapterIndex = 0;
    public GameObject bronzeProgressObject;
    public GameObject silverProgressObject;
    public GameObject goldProgressObject;
    public GameObject gateDoorObject;

    /// <summary>
    /// A requirement of 0 is always met, since the counts never go below zero; with all three at 0,
    /// any chapter whose previous one is complete counts as complete at once.
    /// </summary>
    [SerializeField]
    private int m_RequiredBronzeMedals = 0;

    [SerializeField]
    private int m_RequiredSilverMedals = 0;

    [SerializeField]
    private int m_RequiredGoldMedals = 0;

    /// <summary>
    /// Only written when lastChapterComplete is true, so a Create call for a locked chapter keeps
    /// whatever value an earlier call left.
    /// </summary>
    private bool m_IsChapterComplete = false;

    private ITextComponent m_BronzeProgress;
    private ITextComponent m_SilverProgress;
    private ITextComponent m_GoldProgress;

    /// <summary>
    /// GetComponentsInChildren also includes components on this object itself; an empty array
    /// leaves every count at 0.
    /// </summary>
    private IChallengeNode[] m_ChallengeNodes;


    ////////////////////////////////////////////////////////////////////////
    /// PRIVATE
    ////////////////////////////////////////////////////////////////////////

    // Events
    private Action<IChapter, IChallengeNode> m_OnChallengeClick;

    ////////////////////////////////////////////////////////////////////////
    /// PUBLIC
    ////////////////////////////////////////////////////////////////////////
    public Action<IChapter, IChallengeNode> OnChallengeClick
    {
        set
        {
            // Assigning replaces any earlier handler instead of adding to it.
            m_OnChallengeClick = value;
        }
    }

    private void Awake()
    {
        // Create reads this array, so calling Create before Awake hits a null array in the
        // foreach.
        m_ChallengeNodes = GetComponentsInChildren<IChallengeNode>();

        // Each progress object needs an ITextComponent on itself or a child, or the text
        // assignments in Create's in-progress case fail on null.
        m_BronzeProgress = bronzeProgressObject.GetComponentInChildren<ITextComponent>();
        m_SilverProgress = silverProgressObject.GetComponentInChildren<ITextComponent>();
        m_GoldProgress = goldProgressObject.GetComponentInChildren<ITextComponent>();
    }

    private void Start()
    {

    }

    /// <summary>
    /// Sets each challenge node's status and this chapter's medal display; challenge_data must hold
    /// every id a node returns, or the indexer throws.
    /// </summary>
    public void Create(bool lastChapterComplete, BonanzaChapterData chapter_data, Dictionary<string, BonanzaChallengeData> challenge_data)
    {
        int completedNodesForBronze = 0;
        int completedNodesForSilver = 0;
        int completedNodesForGold = 0;
        foreach (IChallengeNode node in m_ChallengeNodes)
        {
            // Status 0 is unlocked with no medal, 1 to 3 count bronze, silver and gold, and -1 is
            // locked.
            int nodeStatus = 0;

            if (lastChapterComplete)
            {
                // Each node must return at least three ids, checked from the third down so the
                // highest medal wins; with the first and third complete but not the second, the
                // node still gets status 3.
                string[] ids = node.GetChallengeIds();

                // Medals are cumulative: a completed third id counts for all three tiers, so a
                // gold node also counts toward bronze and silver.
                if (challenge_data[ids[2]].complete)
                {
                    nodeStatus = 3;
                    completedNodesForBronze++;
                    completedNodesForSilver++;
                    completedNodesForGold++;
                }
                else if (challenge_data[ids[1]].complete) 
                {
                    nodeStatus = 2;
                    completedNodesForBronze++;
                    completedNodesForSilver++;
                }
                else if (challenge_data[ids[0]].complete) 
                {
                    nodeStatus = 1;
                    completedNodesForBronze++;
                }
                else 
                {
                    // A node with no medals stays locked if any of its required challenges is
                    // incomplete; with none required it remains 0.
                    string[] required = node.GetRequiredChallengeIds();
                    if (required.Length > 0)
                    {
                        foreach (string id in required)
                        {
                            if (!challenge_data[id].complete)
                            {
                                nodeStatus = -1;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                nodeStatus = -1;
            }

            node.Create("?", nodeStatus);
        }

        // 0 is a locked chapter with the gate shown, 1 is in progress with counters, and 2 is
        // complete with everything hidden.
        int operation = 1;
        if (!lastChapterComplete)
        {
            operation = 0;
        }
        else
        {
            // For example, with 3 bronze, 2 silver and 1 gold required and nodes at status 3, 2, 1
            // and 1, the counts are bronze 4, silver 2 and gold 1, so the chapter is complete and
            // operation becomes 2.
            m_IsChapterComplete = (completedNodesForBronze >= m_RequiredBronzeMedals &&
                                   completedNodesForGold >= m_RequiredGoldMedals &&
                                   completedNodesForSilver >= m_RequiredSilverMedals);

            if (m_IsChapterComplete)
            {
                operation = 2;
            }
        }

        switch (operation) {
            // In progress keeps the gate door shown along with the counters.
            case 1:
            bronzeProgressObject.SetActive(true);
            silverProgressObject.SetActive(true);
            goldProgressObject.SetActive(true);
            gateDoorObject.SetActive(true);
        
            // The count is capped at the requirement, so 5 completed with 3 required shows "3/3".
            m_BronzeProgress.text = string.Format("{0}/{1}", Mathf.Min(completedNodesForBronze, m_RequiredBronzeMedals), m_RequiredBronzeMedals);
            m_SilverProgress.text = string.Format("{0}/{1}", Mathf.Min(completedNodesForSilver, m_RequiredSilverMedals), m_RequiredSilverMedals);
            m_GoldProgress.text = string.Format("{0}/{1}", Mathf.Min(completedNodesForGold, m_RequiredGoldMedals), m_RequiredGoldMedals);
                break;
            case 2:
                bronzeProgressObject.SetActive(false);
                silverProgressObject.SetActive(false);
                goldProgressObject.SetActive(false);
                gateDoorObject.SetActive(false);
        break;
            // Reached only for operation 0, the locked chapter.
            default:
                bronzeProgressObject.SetActive(false);
                silverProgressObject.SetActive(false);
                goldProgressObject.SetActive(false);
                gateDoorObject.SetActive(true);
            break;
        }
    }

    ////////////////////////////////////////////////////////////////////////
    /// EVENTS
    ////////////////////////////////////////////////////////////////////////
    void onChallengeClick(IChallengeNode challenge)
    {
        // Throws if OnChallengeClick was never assigned.
        m_OnChallengeClick(this, challenge);
    }



    public IChallengeNode[] GetChallengeNodes()
    {
        // Returns the stored array itself, so changes a caller makes to its elements change this
        // chapter's node list.
        return m_ChallengeNodes;
    }

    public void SetChapterCompleteImmediate()
    {
    }

    public void SetChapterCompleteAnimation(Action onComplete)
    {
    }

    public void SetChapterActiveImmediate()
    {
    }

    public void SetChapterActiveAnimation(Action onComplete)
    {
    }

    public int GetChapterIndex()
    {
        return chapterIndex;
    }

    public bool isChapterComplete()
    {
        // Reflects the most recent Create that ran with lastChapterComplete true, and false before
        // any such call.
        return m_IsChapterComplete;
    }
}
