/*
 * Lobby collect button that shows either a collect label or a countdown, switching the coin and
 * the collect art only on state transitions; pressing it forwards to OnCollectPress.
 */
using System;
using UnityEngine;
using TMPro;

public class VideoPokerLobbyCollectButton : MonoBehaviour
{
    private static readonly int UNINITIALIZED_STATE = 0;
    private static readonly int CAN_COLLECT_STATE = 1;
    private static readonly int TIMER_STATE = 2;
    /// <summary>
    /// Starts uninitialized so the first Display with canCollect true counts as a transition.
    /// </summary>
    private int previousState = UNINITIALIZED_STATE;
    
    public tk2dUIItem button;
    
    public TextMeshPro timeText;
	
	public GameObject m_coin;

    public tk2dSprite buttonGraphic;
    public GameObject collectSprite;
    
    public System.Action OnCollectPress;
    
    public GameObject collectTextObject;
    public GameObject timerObject;

    public string CollectSprite;
    public string CollectedSprite;

    private tk2dSprite collectTk2dSprite;
    
    void Awake()
    {
        // Pressing down, not a click, triggers collection; OnCollectPress must be assigned before
        // then.
        button.OnDown +=  OnCollect;
        collectTk2dSprite = collectSprite.GetComponent<tk2dSprite>();
    }

    void Start()
    {

    }
       
    void OnCollect()
    {
        OnCollectPress();
    }

    void OnDestroy()
    {
        button.OnClick -= OnCollectPress;
    }
    
    public void Display(bool canCollect, string newTimeString)
    {
        // A first call with canCollect false skips onStateChange and leaves m_coin as it was,
        // though the timer branch still sets the collected sprite.
        if ((previousState == CAN_COLLECT_STATE && !canCollect) ||
            (previousState == UNINITIALIZED_STATE && canCollect) ||
            (previousState == TIMER_STATE && canCollect))
        {
            onStateChange(canCollect);
        }

        if (canCollect)
        {
            timerObject.SetActive(false);
            collectTextObject.SetActive(true);
            previousState = CAN_COLLECT_STATE;
            // Only the collect branch reactivates the whole button object; the timer branch never
            // deactivates it.
            this.gameObject.SetActive(true);
            collectSprite.SetActive(true);
        }
        else
        {
            previousState = TIMER_STATE;
            timerObject.SetActive(true);
            collectTextObject.SetActive(false);
            // The countdown text is updated on every timer-state call, not only on transitions.
            timeText.text = newTimeString;
            collectTk2dSprite.SetSprite(CollectedSprite);
        }

    }

    private void onStateChange(bool canCollect)
    {
        if (canCollect)
        {
			m_coin.SetActive(true);
			collectTk2dSprite.SetSprite(CollectSprite);
        }
        else
        {
			m_coin.SetActive(false);
            collectTk2dSprite.SetSprite(CollectedSprite);
        }
    }

    public void setEnabled(bool isEnabled)
    {
        button.enabled = isEnabled;
    }
}
