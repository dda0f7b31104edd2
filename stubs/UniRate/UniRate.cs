// Stand-in for the UniRate rate-us prompt plug-in (global class UniRate), not rebuilt: it keeps the settings, labels and events it is given and counts logged events, but never shows the rate-us prompt by itself; the game's own rate window answers it through SendMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniRate : MonoBehaviour
{
	public delegate void OnUserAttemptToRateDelegate();

	public delegate void OnUserDeclinedToRateDelegate();

	public delegate void OnPromptedForRatingDelegate();

	public event OnUserAttemptToRateDelegate OnUserAttemptToRate;

	public event OnUserDeclinedToRateDelegate OnUserDeclinedToRate;

	/// <summary>Would ask the game to show its own prompt; the stand-in never raises it.</summary>
	public event OnPromptedForRatingDelegate OnPromptedForRating;

	public int eventsUntilPrompt;
	public float daysUntilPrompt;
	public int usesUntilPrompt;
	public float usesPerWeekForPrompt;
	public float remindPeriod;
	public bool autoLocalization;
	public bool promptAtLaunch;
	public bool onlyPromptIfLatestVersion;
	public bool useCustomizedPromptView;

	public string cancelButtonLabel;
	public string remindButtonLabel;
	public string rateButtonLabel;
	public string messageTitle;
	public string message;

	/// <summary>The game's rate-us event configurations, kept as given.</summary>
	public List<object> RateUsEventsList = new List<object>();

	private static UniRate s_Instance;

	private int m_EventCount;
	private readonly Dictionary<eRateUsEvents, int> m_EventCountByType = new Dictionary<eRateUsEvents, int>();
	private bool m_RatedThisVersion;
	private bool m_DeclinedThisVersion;
	private DateTime m_LastReminded;

	/// <summary>True once the instance has been destroyed (as at quit), so callers don't make a new one.</summary>
	public static bool wasDestroyed { get; private set; }

	public static UniRate Instance
	{
		get
		{
			if (s_Instance == null)
			{
				Create();
			}
			return s_Instance;
		}
	}

	public static void Create()
	{
		if (s_Instance != null)
		{
			return;
		}
		GameObject go = new GameObject("UniRate");
		DontDestroyOnLoad(go);
		UniRate uniRate = go.AddComponent<UniRate>();
		if (s_Instance == null)
		{
			s_Instance = uniRate;
		}
	}

	private void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
		}
		wasDestroyed = false;
	}

	private void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
			wasDestroyed = true;
		}
	}

	/// <summary>Counts the event; the prompt is never shown from here.</summary>
	public void LogEvent(bool canPromptForRating, eRateUsEvents rateUsEvent)
	{
		m_EventCount++;
		int count;
		m_EventCountByType.TryGetValue(rateUsEvent, out count);
		m_EventCountByType[rateUsEvent] = count + 1;
	}

	// The three answers of a customised prompt view, sent by name with SendMessage.

	private void UniRateUserWantToRate()
	{
		m_RatedThisVersion = true;
		if (OnUserAttemptToRate != null)
		{
			OnUserAttemptToRate();
		}
	}

	private void UniRateUserWantRemind()
	{
		m_LastReminded = DateTime.Now;
	}

	private void UniRateUserDeclinedPrompt()
	{
		m_DeclinedThisVersion = true;
		if (OnUserDeclinedToRate != null)
		{
			OnUserDeclinedToRate();
		}
	}
}
