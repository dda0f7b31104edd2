/*
 * Runs a step-by-step tutorial over live HUD objects that are handed in by setTutorialData. That
 * call must come before the first continue click, because it disables the HUD buttons and stores
 * the objects and their original positions. Each continue click advances a fixed step order. The
 * step cross-fades one panel into the next, brings the HUD object for that step in front by
 * setting its z to eight units before this screen, and returns the previous one to its saved
 * position. Each continue button is live only during its own step. The closing step fades the
 * screen out, re-enables the HUD buttons and invokes onScreenClosing.
 */
using System;
using MelriRia;
using TMPro;
using UnityEngine;
using Screen = MelriRia.Screen;

public class BalanceTierSystemTutorialScreen : MonoBehaviour
{
	/// <summary>
	/// The step order is WELCOME, STAGES, GIFTS, DIAMONDS, BETS, CLOSING, which differs from the
	/// declaration order of the screen fields below.
	/// </summary>
	private enum eTutorialStep
	{
		WELCOME,
		STAGES,
		GIFTS,
		DIAMONDS,
		BETS,
		CLOSING
	}

	public Action onScreenClosing;

	public tk2dUIItem continueButtonWelcome;

	public tk2dUIItem continueButtonStages;

	public tk2dUIItem continueButtonDiamonds;

	public tk2dUIItem continueButtonBets;

	public tk2dUIItem continueButtonGifts;

	private eTutorialStep tutorialStep = eTutorialStep.WELCOME;

	public GameObject welcomeScreen;

	public GameObject stagesScreen;

	public GameObject diamondsScreen;

	public GameObject betsScreen;

	public GameObject giftsScreen;

	public GameObject stagesArrow;

	public GameObject diamondsArrow;

	public GameObject betsArrow;

	public GameObject giftsArrow;

	public TextMeshPro numberOfTiersText;

	private GameObject m_MinMaxTooltip;

	private GameObject m_TierObject;

	private GameObject m_PremiumBalanceObject;

	private GameObject m_BalanceObject;

	private int m_Tier;

	private int m_MinBet;

	private int m_MaxBet;

	/// <summary>
	/// Captured in setTutorialData so each highlighted object can be put back once its step is
	/// over.
	/// </summary>
	private Vector3 originalTierPos;

	private Vector3 originalMinMaxPos;

	private Vector3 originalPremiumBalancePos;

	private Vector3 originalBalancePos;

	private Screen screen;

	private void Awake()
	{
		screen = GetComponent<Screen>();
		continueButtonWelcome.OnClick += onContinue;
		continueButtonStages.OnClick += onContinue;
		continueButtonDiamonds.OnClick += onContinue;
		continueButtonBets.OnClick += onContinue;
		continueButtonGifts.OnClick += onContinue;
	}

	/// <summary>
	/// Each arrow bobs forever between its start position and a relative offset, ping-ponging every
	/// 0.5 s. The config is rebuilt for each arrow, so every tween gets its own offset.
	/// </summary>
	private void Start()
	{
		GoTweenConfig goTweenConfig = new GoTweenConfig
		{
			iterations = -1,
			loopType = GoLoopType.PingPong,
			easeType = GoEaseType.SineInOut
		};
		goTweenConfig.position(new Vector3(-10f, -10f, 0f), isRelative: true);
		Go.to(betsArrow.transform, 0.5f, goTweenConfig);
		goTweenConfig = new GoTweenConfig
		{
			iterations = -1,
			loopType = GoLoopType.PingPong,
			easeType = GoEaseType.SineInOut
		};
		goTweenConfig.position(new Vector3(-10f, 10f, 0f), isRelative: true);
		Go.to(stagesArrow.transform, 0.5f, goTweenConfig);
		goTweenConfig = new GoTweenConfig
		{
			iterations = -1,
			loopType = GoLoopType.PingPong,
			easeType = GoEaseType.SineInOut
		};
		goTweenConfig.position(new Vector3(0f, 10f, 0f), isRelative: true);
		Go.to(diamondsArrow.transform, 0.5f, goTweenConfig);
		goTweenConfig = new GoTweenConfig
		{
			iterations = -1,
			loopType = GoLoopType.PingPong,
			easeType = GoEaseType.SineInOut
		};
		goTweenConfig.position(new Vector3(-10f, 10f, 0f), isRelative: true);
		Go.to(giftsArrow.transform, 0.5f, goTweenConfig);
	}

	/// <summary>
	/// The HUD buttons of all three objects are disabled so the player cannot use the HUD under the
	/// tutorial. closeScreen enables them again.
	/// </summary>
	public void setTutorialData(GameObject minMaxTooltip, GameObject tierObject, GameObject balanceObject, GameObject premiumBalanceObject, int tier, int minBet, int maxBet)
	{
		tk2dUIItem[] hudButtons = tierObject.GetComponentsInChildren<tk2dUIItem>();
		foreach (tk2dUIItem item in hudButtons)
		{
			item.enabled = false;
		}
		hudButtons = premiumBalanceObject.GetComponentsInChildren<tk2dUIItem>();
		foreach (tk2dUIItem item in hudButtons)
		{
			item.enabled = false;
		}
		hudButtons = balanceObject.GetComponentsInChildren<tk2dUIItem>();
		foreach (tk2dUIItem item in hudButtons)
		{
			item.enabled = false;
		}
		m_MinMaxTooltip = minMaxTooltip;
		m_TierObject = tierObject;
		m_PremiumBalanceObject = premiumBalanceObject;
		m_BalanceObject = balanceObject;
		m_Tier = tier;
		m_MinBet = minBet;
		m_MaxBet = maxBet;
		originalTierPos = m_TierObject.transform.position;
		originalMinMaxPos = m_MinMaxTooltip.transform.position;
		originalPremiumBalancePos = m_PremiumBalanceObject.transform.position;
		originalBalancePos = m_BalanceObject.transform.position;
		// Fills the format placeholder in the tier count text with the number of tier definitions,
		// e.g. "{0}" becomes "10" when ten definitions exist.
		numberOfTiersText.text = string.Format(numberOfTiersText.text, AppSettingsManager.Instance.BalanceTiersDefinitionsList.Count.ToString());
	}

	/// <summary>
	/// Advances one step per click, then runs that step's transition. Every step first turns off
	/// the clicked button and its BoxCollider. The next button is turned on only in the callback
	/// after the next panel's fade with 1f, so clicks during a transition do nothing.
	/// </summary>
	private void onContinue()
	{
		if (tutorialStep == eTutorialStep.WELCOME)
		{
			tutorialStep = eTutorialStep.STAGES;
		}
		else if (tutorialStep == eTutorialStep.STAGES)
		{
			tutorialStep = eTutorialStep.GIFTS;
		}
		else if (tutorialStep == eTutorialStep.GIFTS)
		{
			tutorialStep = eTutorialStep.DIAMONDS;
		}
		else if (tutorialStep == eTutorialStep.DIAMONDS)
		{
			tutorialStep = eTutorialStep.BETS;
		}
		else
		{
			// Both BETS and any later state lead to CLOSING.
			tutorialStep = eTutorialStep.CLOSING;
		}
		switch (tutorialStep)
		{
		case eTutorialStep.STAGES:
		{
			continueButtonWelcome.enabled = false;
			continueButtonWelcome.gameObject.GetComponent<BoxCollider>().enabled = false;
			// The callbacks chain, so the next panel's fade with 1f starts only after the current
			// panel's fade with 0f completes.
			welcomeScreen.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				stagesScreen.transform.fadeOutRecursively(0.3f, 1f, delegate
				{
					continueButtonStages.enabled = true;
					continueButtonStages.gameObject.GetComponent<BoxCollider>().enabled = true;
				});
			});
			m_TierObject.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				// The object's x and y are kept and only its z changes, to eight units before this
				// screen, so it draws over the tutorial panels while its step is shown.
				m_TierObject.transform.position = new Vector3(m_TierObject.transform.position.x, m_TierObject.transform.position.y, base.transform.position.z - 8f);
				m_TierObject.transform.fadeOutRecursively(0.3f, 1f, null);
			});
			break;
		}
		case eTutorialStep.GIFTS:
		{
			continueButtonStages.enabled = false;
			continueButtonStages.gameObject.GetComponent<BoxCollider>().enabled = false;
			m_BalanceObject.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				m_BalanceObject.transform.position = new Vector3(m_BalanceObject.transform.position.x, m_BalanceObject.transform.position.y, base.transform.position.z - 8f);
				m_BalanceObject.transform.fadeOutRecursively(0.3f, 1f, null);
			});
			stagesScreen.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				giftsScreen.transform.fadeOutRecursively(0.3f, 1f, delegate
				{
					continueButtonGifts.enabled = true;
					continueButtonGifts.gameObject.GetComponent<BoxCollider>().enabled = true;
				});
			});
			m_TierObject.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				// Restoring happens inside the fade callback, so the previous step's object moves
				// back only after its fade with 0f.
				m_TierObject.transform.position = originalTierPos;
				m_TierObject.transform.fadeOutRecursively(0.3f, 1f, null);
			});
			break;
		}
		case eTutorialStep.DIAMONDS:
		{
			continueButtonGifts.enabled = false;
			continueButtonGifts.gameObject.GetComponent<BoxCollider>().enabled = false;
			m_PremiumBalanceObject.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				m_PremiumBalanceObject.transform.position = new Vector3(m_PremiumBalanceObject.transform.position.x, m_PremiumBalanceObject.transform.position.y, base.transform.position.z - 8f);
				m_PremiumBalanceObject.transform.fadeOutRecursively(0.3f, 1f, null);
			});
			giftsScreen.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				diamondsScreen.transform.fadeOutRecursively(0.3f, 1f, delegate
				{
					continueButtonDiamonds.enabled = true;
					continueButtonDiamonds.gameObject.GetComponent<BoxCollider>().enabled = true;
				});
			});
			m_BalanceObject.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				m_BalanceObject.transform.position = originalBalancePos;
				m_BalanceObject.transform.fadeOutRecursively(0.3f, 1f, null);
			});
			break;
		}
		case eTutorialStep.BETS:
		{
			continueButtonDiamonds.enabled = false;
			continueButtonDiamonds.gameObject.GetComponent<BoxCollider>().enabled = false;
			// This relies on the tooltip's child order: the second tk2dSprite takes the tier
			// colour, so m_Tier must be a valid index into colorsList. The third and fourth
			// TextMeshPro children show the minimum and maximum bet.
			m_MinMaxTooltip.GetComponentsInChildren<tk2dSprite>()[1].color = PandaBalanceTierComponentUI.colorsList[m_Tier];
			m_MinMaxTooltip.GetComponentsInChildren<TextMeshPro>()[2].text = Tools.getNumericFormatString(m_MinBet);
			m_MinMaxTooltip.GetComponentsInChildren<TextMeshPro>()[3].text = Tools.getNumericFormatString(m_MaxBet);
			m_MinMaxTooltip.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				// Unlike the other steps, the tooltip is also raised 120 units in y.
				// originalMinMaxPos undoes both changes in the closing step.
				m_MinMaxTooltip.transform.position = new Vector3(m_MinMaxTooltip.transform.position.x, m_MinMaxTooltip.transform.position.y + 120f, base.transform.position.z - 8f);
				m_MinMaxTooltip.transform.fadeOutRecursively(0.3f, 1f, null);
			});
			diamondsScreen.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				betsScreen.transform.fadeOutRecursively(0.3f, 1f, delegate
				{
					continueButtonBets.enabled = true;
					continueButtonBets.gameObject.GetComponent<BoxCollider>().enabled = true;
				});
			});
			m_PremiumBalanceObject.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				m_PremiumBalanceObject.transform.position = originalPremiumBalancePos;
				m_PremiumBalanceObject.transform.fadeOutRecursively(0.3f, 1f, null);
			});
			break;
		}
		case eTutorialStep.CLOSING:
		{
			continueButtonBets.enabled = false;
			continueButtonBets.gameObject.GetComponent<BoxCollider>().enabled = false;
			// closeScreen runs only after this screen's own fade completes.
			base.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				closeScreen();
			});
			// The tooltip's fade back uses 0.1 s instead of 0.3 s.
			m_MinMaxTooltip.transform.fadeOutRecursively(0.3f, 0f, delegate
			{
				m_MinMaxTooltip.transform.position = originalMinMaxPos;
				m_MinMaxTooltip.transform.fadeOutRecursively(0.1f, 1f, null);
			});
			break;
		}
		}
	}

	/// <summary>
	/// Re-enables every HUD button that setTutorialData disabled, then hands control back through
	/// onScreenClosing when a listener is assigned.
	/// </summary>
	private void closeScreen()
	{
		tk2dUIItem[] hudButtons = m_TierObject.GetComponentsInChildren<tk2dUIItem>();
		foreach (tk2dUIItem item in hudButtons)
		{
			item.enabled = true;
		}
		hudButtons = m_PremiumBalanceObject.GetComponentsInChildren<tk2dUIItem>();
		foreach (tk2dUIItem item in hudButtons)
		{
			item.enabled = true;
		}
		hudButtons = m_BalanceObject.GetComponentsInChildren<tk2dUIItem>();
		foreach (tk2dUIItem item in hudButtons)
		{
			item.enabled = true;
		}
		if (onScreenClosing != null)
		{
			onScreenClosing();
		}
	}
}
