/*
 * Turns the bar's button presses into the public Action events and shows back what the machine
 * tells it. Start subscribes each tk2dUIItem that is set to a handler that raises the matching
 * Action, and wires the spin button through initSpinButton; the machine subscribes to those
 * Actions and calls the setters here. A balance label counts toward its value: setBalance or
 * setPremiumBalance stores a target and a per-second rate, and Update moves the shown number a
 * whole step each frame until it reaches the target. Once quick spin is disabled, the spin button
 * is initialised at the default speed and spin presses are reported at the default speed.
 */
using System;
using System.Collections;
using TMPro;
using MelriRia;
using UnityEngine;

/// <summary>
/// The machine's menu bar: balance, premium balance, level, bet, lines, total bet, win, free spins,
/// jackpots and inbox labels, and the spin, bet, lines, max bet, store, lobby, settings and other
/// buttons. Each button press is raised as an event the machine listens to; the machine in turn
/// sets what the labels show and which buttons are enabled. Balances count to a new value over a
/// given time; the label parts a prefab does not have are skipped.
/// </summary>
public class MachineGUI : MonoBehaviour
{
	/// <summary>
	/// setButtonEnabled appends one of these suffixes to a sprite base name, so "Bt_Bet_Up" becomes
	/// "Bt_Bet_Up_01" when enabled and "Bt_Bet_Up_00" when disabled.
	/// </summary>
	public const string BUTTON_ENABLED_SUFFIX = "_01";
	public const string BUTTON_DISABLED_SUFFIX = "_00";

	/// <summary>
	/// Where a label has both a TextMeshPro field and a GameObject field, setText writes the
	/// TextMeshPro when it is set, and otherwise an ITextComponent on the object; the lines, inbox
	/// and more-games labels have only the TextMeshPro field.
	/// </summary>
	[Header("Labels")]
	public TextMeshPro balanceLabel;
	public GameObject balanceLabelObject;
	public TextMeshPro premiumBalanceLabel;
	public GameObject premiumBalanceLabelObject;
	public TextMeshPro levelLabel;
	public GameObject levelLabelObject;
	/// <summary>
	/// getLevelStarTransform returns this when set, else the level label object's transform, else
	/// the bar's own transform.
	/// </summary>
	public Transform levelStar;
	/// <summary>
	/// setScore sets only its local x scale, to the level progress from 0 to 1, and keeps y and z.
	/// </summary>
	public Transform levelProgressFill;
	public TextMeshPro betLabel;
	public GameObject betLabelObject;
	public TextMeshPro totalBetLabel;
	public GameObject totalBetLabelObject;
	public TextMeshPro linesLabel;
	public TextMeshPro winLabel;
	public GameObject winLabelObject;
	public TextMeshPro inboxCountLabel;
	public GameObject inboxCountBadge;
	public TextMeshPro moreGamesLabel;

	/// <summary>
	/// listen skips any button left unset, so no event is raised for it.
	/// </summary>
	[Header("Buttons")]
	public SpinButton spinButton;
	/// <summary>
	/// A click raises onSpinPressed with the spin button's current speed, and does nothing when
	/// spinButton is unset.
	/// </summary>
	public tk2dUIItem reelsSpinButton;
	public tk2dUIItem betUpButton;
	public tk2dUIItem betDownButton;
	public tk2dUIItem linesButton;
	public tk2dUIItem linesUpButton;
	public tk2dUIItem linesDownButton;
	public tk2dUIItem maxBetToggleButton;
	/// <summary>
	/// This button and coinStoreCollectButton both raise onCollectPressed.
	/// </summary>
	public tk2dUIItem collectButton;
	public TextMeshPro collectLabel;
	public tk2dUIItem coinStoreCollectButton;
	public TextMeshPro coinStoreCollectLabel;
	public tk2dUIItem moreGamesButton;
	public tk2dUIItem openStoreButton;
	public tk2dUIItem openPremiumStoreButton;
	public tk2dUIItem facebookConnectButton;
	public tk2dUIItem settingsButton;
	public tk2dUIItem fanPageButton;
	public tk2dUIItem contactUsButton;
	public tk2dUIItem payTableButton;
	public tk2dUIItem gambleButton;
	public tk2dUIItem moreCoinsButton;
	public tk2dUIItem inboxButton;
	/// <summary>
	/// Shown or hidden by setBetUpButtonState's isLocked, whatever the bet up button's enabled
	/// state.
	/// </summary>
	public GameObject betUpLock;

	[Header("Sprites")]
	public string betUpSpriteName = "Bt_Bet_Up";
	public string betDownSpriteName = "Bt_Bet_Down";
	public string linesUpSpriteName = "Bt_Lines_Up";
	public string linesDownSpriteName = "Bt_Lines_Down";
	public string maxBetSpriteName = "Bt_Max_Bet";
	public string maxBetSelectedSpriteName = "Bt_Max_Bet_Selected";
	public string gambleSpriteName = "Bt_Gamble";

	[Header("Free spins")]
	public GameObject freeSpinsContainer;
	public TextMeshPro freeSpinsLabel;
	public TextMeshPro addedFreeSpinsLabel;

	[Header("Jackpots")]
	public GameObject jackpotGUIObject;
	public TextMeshPro jackpotLabel;
	/// <summary>
	/// getProgressiveJackpotItem returns the first entry whose JackpotType matches, so a later
	/// entry of the same type is never updated.
	/// </summary>
	public ProgressiveJackpItem[] progressiveJackpotItems = new ProgressiveJackpItem[0];
	public GameObject jackpotEligibleBanner;
	public GameObject jackpotNotEligibleBanner;

	[Header("Average bet")]
	public GameObject averageBetBox;
	public TextMeshPro averageBetLabel;

	[Header("Balance tier")]
	public PandaBalanceTierComponentUI balanceTierComponentUI;
	public GameObject balanceTierPopupPrefab;

	/// <summary>
	/// Each Action is invoked only when it is not null, so a press with no subscriber does nothing.
	/// </summary>
	public Action onBetDownPressed;
	public Action onBetUpPressed;
	public Action onLinesUpPressed;
	public Action onLinesDownPressed;
	public Action onLinesPressed;
	public Action onMaxBetPressed;
	/// <summary>
	/// SpinPressed passes DEFAULT here whenever quick spin is disabled, whatever speed the button
	/// reports.
	/// </summary>
	public Action<SPIN_SPEED_SETTINGS> onSpinPressed;
	/// <summary>
	/// Forwards the speed the spin button reports as it is.
	/// </summary>
	public Action<SPIN_SPEED_SETTINGS> onSpinSpeedChanged;
	public Action onCollectPressed;
	public Action onMoreGamesPressed;
	public Action onOpenStorePressed;
	public Action onOpenPremiumStorePressed;
	public Action OnFacebookConnectPressed;
	public Action onSettingsPressed;
	public Action onFanPagePressed;
	public Action onContactUsPressed;
	public Action onPayTableButtonPressed;
	public Action onGambleButtonPressed;
	public Action onAutoSpin;
	public Action onAutoSpinStopped;
	public Action onMoreCoinsPressed;
	public Action onInboxPressed;
	public Action<GameObject> onBalanceTierClicked;

	private MachineSettings m_MachineSettings;
	/// <summary>
	/// Start passes this to initSpinButton, so a setInitialSpinSpeed call made before Start decides
	/// the first speed.
	/// </summary>
	private SPIN_SPEED_SETTINGS m_InitialSpinSpeed = SPIN_SPEED_SETTINGS.DEFAULT;
	/// <summary>
	/// Set by disableQuickSpin; nothing here sets it back to false.
	/// </summary>
	private bool m_IsQuickSpinDisabled;

	/// <summary>
	/// The value each balance label shows; Update moves it toward the target below.
	/// </summary>
	private long m_DisplayedBalance;
	private long m_TargetBalance;
	private float m_BalanceCountRate;
	/// <summary>
	/// Rates are in balance units per second, computed from the gap and duration when a count
	/// starts.
	/// </summary>
	private long m_DisplayedPremiumBalance;
	private long m_TargetPremiumBalance;
	private float m_PremiumBalanceCountRate;
	/// <summary>
	/// Fraction of a unit carried between frames, so slow rates still advance.
	/// </summary>
	private float m_BalanceRemainder;
	private float m_PremiumBalanceRemainder;

	private Coroutine m_JackpotBarRoutine;
	private Coroutine m_EligibilityBannerRoutine;

	public long displayedBalance
	{
		get { return m_DisplayedBalance; }
	}

	public long displayedPremiumBalance
	{
		get { return m_DisplayedPremiumBalance; }
	}

	/// <summary>
	/// Handlers are added with +=, and the balance tier lambda reads balanceTierPopupPrefab when
	/// clicked, so a prefab assigned after Start is still used.
	/// </summary>
	protected virtual void Start()
	{
		if (spinButton != null)
		{
			initSpinButton(m_InitialSpinSpeed);
		}
		listen(reelsSpinButton, () => { if (spinButton != null) { SpinPressed(spinButton.e_spinSpeed); } });
		listen(betUpButton, () => raise(onBetUpPressed));
		listen(betDownButton, () => raise(onBetDownPressed));
		listen(linesButton, () => raise(onLinesPressed));
		listen(linesUpButton, () => raise(onLinesUpPressed));
		listen(linesDownButton, () => raise(onLinesDownPressed));
		listen(maxBetToggleButton, () => raise(onMaxBetPressed));
		listen(collectButton, () => raise(onCollectPressed));
		listen(coinStoreCollectButton, () => raise(onCollectPressed));
		listen(moreGamesButton, () => raise(onMoreGamesPressed));
		listen(openStoreButton, () => raise(onOpenStorePressed));
		listen(openPremiumStoreButton, () => raise(onOpenPremiumStorePressed));
		listen(facebookConnectButton, () => raise(OnFacebookConnectPressed));
		listen(settingsButton, () => raise(onSettingsPressed));
		listen(fanPageButton, () => raise(onFanPagePressed));
		listen(contactUsButton, () => raise(onContactUsPressed));
		listen(payTableButton, () => raise(onPayTableButtonPressed));
		listen(gambleButton, () => raise(onGambleButtonPressed));
		listen(moreCoinsButton, () => raise(onMoreCoinsPressed));
		listen(inboxButton, () => raise(onInboxPressed));
		if (balanceTierComponentUI != null)
		{
			balanceTierComponentUI.onPopupClicked += () =>
			{
				if (onBalanceTierClicked != null)
				{
					onBalanceTierClicked(balanceTierPopupPrefab);
				}
			};
		}
	}

	/// <summary>
	/// Leaves a null button without any handler.
	/// </summary>
	private static void listen(tk2dUIItem button, Action onClick)
	{
		if (button != null)
		{
			button.OnClick += onClick;
		}
	}

	private static void raise(Action action)
	{
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// Wires the spin button: its spins, its speed toggle and its auto spin.
	/// </summary>
	protected virtual void initSpinButton(SPIN_SPEED_SETTINGS initialSpinSpeed)
	{
		// Both Init and the SpinPressed check read m_IsQuickSpinDisabled, so a disabled quick spin
		// holds for presses and for the button's own state.
		spinButton.Init(m_IsQuickSpinDisabled ? SPIN_SPEED_SETTINGS.DEFAULT : initialSpinSpeed);
		// Going through the virtual SpinPressed lets a subclass override handle presses of the
		// spin button too.
		spinButton.onSpin += SpinPressed;
		spinButton.spinSpeedChanged += (SPIN_SPEED_SETTINGS speed) =>
		{
			if (onSpinSpeedChanged != null)
			{
				onSpinSpeedChanged(speed);
			}
		};
		// The button is put into auto spin state before onAutoSpin runs, and out of it before
		// onAutoSpinStopped runs.
		spinButton.onAutoSpin += () =>
		{
			showAutoSpin();
			raise(onAutoSpin);
		};
		spinButton.stopAutoSpin += () =>
		{
			disableAutoSpin();
			raise(onAutoSpinStopped);
		};
	}

	public virtual void SpinPressed(SPIN_SPEED_SETTINGS speed)
	{
		if (onSpinPressed != null)
		{
			// A subclass that overrides this without calling the base skips the DEFAULT speed
			// check.
			onSpinPressed(m_IsQuickSpinDisabled ? SPIN_SPEED_SETTINGS.DEFAULT : speed);
		}
	}

	/// <summary>Tells the spin button that a spin started without a press on it.</summary>
	public void onPerformSpin()
	{
		if (spinButton != null)
		{
			spinButton.onSpinPressedOutsideThisButton();
		}
	}

	public void setMachineSettings(MachineSettings machineSettings)
	{
		m_MachineSettings = machineSettings;
		// The average bet box starts hidden for each machine; only onBetChangeFromSpinService
		// shows it again.
		if (averageBetBox != null)
		{
			averageBetBox.SetActive(false);
		}
	}

	public void setInitialSpinSpeed(SPIN_SPEED_SETTINGS spinSpeed)
	{
		// Stored for a later Start, and applied at once when the spin button exists.
		m_InitialSpinSpeed = spinSpeed;
		if (spinButton != null)
		{
			spinButton.Init(m_IsQuickSpinDisabled ? SPIN_SPEED_SETTINGS.DEFAULT : spinSpeed);
		}
	}

	/// <summary>Quick spins are off for this machine: the toggle goes and spins run at the default speed.</summary>
	public void disableQuickSpin()
	{
		// Set before Init so later Init calls and spin presses also use the default speed.
		m_IsQuickSpinDisabled = true;
		if (spinButton != null)
		{
			spinButton.Init(SPIN_SPEED_SETTINGS.DEFAULT);
			if (spinButton.btn_quick != null)
			{
				spinButton.btn_quick.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// During a spin the bet, lines and max bet buttons are off; the spin button stays on only
	/// when the spin can be stopped.
	/// </summary>
	public virtual void setButtonsToInSpinState(bool isInSpin, MachineType machineType, bool enableStopSpin)
	{
		// Each of these buttons is enabled exactly when not in a spin; for example isInSpin true
		// gives betUpButton the sprite "Bt_Bet_Up_00".
		setButtonEnabled(betUpButton, !isInSpin, betUpSpriteName);
		setButtonEnabled(betDownButton, !isInSpin, betDownSpriteName);
		setButtonEnabled(linesUpButton, !isInSpin, linesUpSpriteName);
		setButtonEnabled(linesDownButton, !isInSpin, linesDownSpriteName);
		setButtonEnabled(maxBetToggleButton, !isInSpin, maxBetSpriteName);
		if (linesButton != null)
		{
			// The lines button only has its enabled flag switched, with no sprite change.
			linesButton.enabled = !isInSpin;
		}
		// The spin button is disabled only when a spin runs and cannot be stopped; when not in a
		// spin, and when in a spin with enableStopSpin true, it is enabled.
		if (isInSpin && !enableStopSpin)
		{
			DisableSpinButton();
		}
		else
		{
			EnableSpinButton();
		}
	}

	private static void setButtonEnabled(tk2dUIItem button, bool isEnabled, string spriteName)
	{
		if (isEnabled)
		{
			Tools.enableButton(button, spriteName + BUTTON_ENABLED_SUFFIX);
		}
		else
		{
			Tools.disableButton(button, spriteName + BUTTON_DISABLED_SUFFIX);
		}
	}

	public void DisableSpinButton()
	{
		if (spinButton != null)
		{
			spinButton.disableButton();
		}
	}

	public void EnableSpinButton()
	{
		if (spinButton != null)
		{
			spinButton.enableButton();
		}
	}

	public void EnableGambleButton()
	{
		setButtonEnabled(gambleButton, true, gambleSpriteName);
	}

	public void DisableGambleButton()
	{
		setButtonEnabled(gambleButton, false, gambleSpriteName);
	}

	public virtual void showAutoSpin()
	{
		if (spinButton != null)
		{
			spinButton.ShowAutoSpin();
		}
	}

	public virtual void disableAutoSpin()
	{
		if (spinButton != null)
		{
			spinButton.StopAutoSpin();
		}
	}

	/// <summary>
	/// Enabled state and lock are set separately, so the bet up button can be disabled with or
	/// without the lock shown.
	/// </summary>
	public void setBetUpButtonState(bool state, bool isLocked)
	{
		setButtonEnabled(betUpButton, state, betUpSpriteName);
		if (betUpLock != null)
		{
			betUpLock.SetActive(isLocked);
		}
	}

	public void setBetDownButtonState(bool state)
	{
		setButtonEnabled(betDownButton, state, betDownSpriteName);
	}

	public void setLineUpButtonState(bool state)
	{
		setButtonEnabled(linesUpButton, state, linesUpSpriteName);
	}

	public void setLineDownButtonState(bool state)
	{
		setButtonEnabled(linesDownButton, state, linesDownSpriteName);
	}

	public void setMaxBetButtonState(bool state)
	{
		setButtonEnabled(maxBetToggleButton, state, maxBetSpriteName);
	}

	/// <summary>The max bet toggle shows as selected while the bet is at the player's maximal bet.</summary>
	public void updateMaxBetToggle(int maxBetForPlayerIndex, int currentBetIndex)
	{
		// Only while the toggle is enabled; for example maxBetForPlayerIndex 5 with
		// currentBetIndex 5 or more shows the selected sprite, and 4 shows "Bt_Max_Bet_01".
		if (maxBetToggleButton != null && maxBetToggleButton.enabled)
		{
			Tools.replaceSprite(maxBetToggleButton, currentBetIndex >= maxBetForPlayerIndex ? maxBetSelectedSpriteName : maxBetSpriteName + BUTTON_ENABLED_SUFFIX);
		}
	}

	public void showMaxBetSelected()
	{
		if (maxBetToggleButton != null)
		{
			Tools.replaceSprite(maxBetToggleButton, maxBetSelectedSpriteName);
		}
	}

	/// <summary>A new maximal bet was unlocked: the max bet button pops.</summary>
	public void showNewMaxBet()
	{
		if (maxBetToggleButton != null)
		{
			// Scales the button to 1.3 over 0.15 seconds, then to 1 over 0.15 seconds, 0.3 seconds
			// in all; it ends at unit scale.
			Transform buttonTransform = maxBetToggleButton.transform;
			GoTweenChain chain = new GoTweenChain();
			chain.append(buttonTransform.scaleTo(0.15f, Vector3.one * 1.3f));
			chain.append(buttonTransform.scaleTo(0.15f, Vector3.one));
			chain.play();
		}
	}

	#region labels

	/// <summary>
	/// With both label and labelObject unset, nothing is written.
	/// </summary>
	private static void setText(TextMeshPro label, GameObject labelObject, string text)
	{
		if (label != null)
		{
			label.text = text;
			return;
		}
		if (labelObject != null)
		{
			ITextComponent textComponent = (ITextComponent)labelObject.GetComponent(typeof(ITextComponent));
			if (textComponent != null)
			{
				textComponent.text = text;
			}
		}
	}

	/// <summary>
	/// Gives Vector3.zero when neither label nor object is set, so coin animations then aim at the
	/// world origin.
	/// </summary>
	private static Vector3 positionOf(Component label, GameObject labelObject)
	{
		if (label != null)
		{
			return label.transform.position;
		}
		return labelObject != null ? labelObject.transform.position : Vector3.zero;
	}

	/// <summary>Counts the shown balance to the new balance over duration (at once for 0).</summary>
	public void setBalance(long balance, float duration = 0f)
	{
		// The target is stored before the duration check, so Update stops counting at this value.
		m_TargetBalance = balance;
		if (duration <= 0f)
		{
			setBalanceImmediate(balance);
			return;
		}
		// The rate comes from the value now shown, so a call during a count restarts timing from
		// there; for example shown 1000, target 4000, duration 2 gives 1500 per second, about 25
		// per frame at 60 frames per second.
		m_BalanceCountRate = Mathf.Abs(m_TargetBalance - m_DisplayedBalance) / duration;
	}

	public void setBalanceImmediate(long balance)
	{
		m_TargetBalance = balance;
		m_DisplayedBalance = balance;
		// Clears the carried fraction so it does not add to the next count.
		m_BalanceRemainder = 0f;
		setText(balanceLabel, balanceLabelObject, balance.getNumericFormatString());
	}

	/// <summary>Counts the shown balance up by amount over duration, whatever the player's balance is.</summary>
	public void addToDisplayedBalance(long amount, float duration = 0f)
	{
		// Adds to the target, not the shown value, so calls during a count add up: target 1000,
		// then add 500 and add 300 gives 1800.
		setBalance(m_TargetBalance + amount, duration);
	}

	public void setPremiumBalance(long premiumBalance, float duration = 0f)
	{
		m_TargetPremiumBalance = premiumBalance;
		if (duration <= 0f)
		{
			setPremiumBalanceImmediate(premiumBalance);
			return;
		}
		m_PremiumBalanceCountRate = Mathf.Abs(m_TargetPremiumBalance - m_DisplayedPremiumBalance) / duration;
	}

	public void setPremiumBalanceImmediate(long premiumBalance)
	{
		m_TargetPremiumBalance = premiumBalance;
		m_DisplayedPremiumBalance = premiumBalance;
		m_PremiumBalanceRemainder = 0f;
		setText(premiumBalanceLabel, premiumBalanceLabelObject, premiumBalance.getNumericFormatString());
	}

	public void addToDisplayedPremiumBalance(long amount)
	{
		// No duration is passed, so the premium label jumps to the new value at once.
		setPremiumBalance(m_TargetPremiumBalance + amount);
	}

	protected virtual void Update()
	{
		// Each balance is only written while its shown value differs from its target.
		if (m_DisplayedBalance != m_TargetBalance)
		{
			m_DisplayedBalance = countTowards(m_DisplayedBalance, m_TargetBalance, m_BalanceCountRate, ref m_BalanceRemainder);
			setText(balanceLabel, balanceLabelObject, m_DisplayedBalance.getNumericFormatString());
		}
		if (m_DisplayedPremiumBalance != m_TargetPremiumBalance)
		{
			m_DisplayedPremiumBalance = countTowards(m_DisplayedPremiumBalance, m_TargetPremiumBalance, m_PremiumBalanceCountRate, ref m_PremiumBalanceRemainder);
			setText(premiumBalanceLabel, premiumBalanceLabelObject, m_DisplayedPremiumBalance.getNumericFormatString());
		}
	}

	/// <summary>
	/// The whole part of the accumulated remainder is the step and the fraction stays; for example
	/// 30 per second at 0.02 seconds per frame gives 0.6 and no step, then 1.2 and a step of 1 with
	/// 0.2 left.
	/// </summary>
	private static long countTowards(long current, long target, float ratePerSecond, ref float remainder)
	{
		remainder += ratePerSecond * Time.deltaTime;
		long step = (long)remainder;
		remainder -= step;
		if (step <= 0)
		{
			return current;
		}
		if (current < target)
		{
			// Min and Max stop the count at the target, so a large step never passes it.
			return Math.Min(target, current + step);
		}
		return Math.Max(target, current - step);
	}

	public Vector3 getBalanceLabelPosition()
	{
		return positionOf(balanceLabel, balanceLabelObject);
	}

	public Vector3 getPremiumBalanceLabelPosition()
	{
		return positionOf(premiumBalanceLabel, premiumBalanceLabelObject);
	}

	public void shootCoinsAnimationFromPosition(Vector3 from)
	{
		Tools.ShootCoinsAt(from, getBalanceLabelPosition(), 2.0f, 20, this);
	}

	public void shootPremiumCoinsAnimationFromPosition(Vector3 from)
	{
		Tools.ShootPremiumCoinsAt(from, getPremiumBalanceLabelPosition(), 2.0f, 20, this);
	}

	public void setLevel(int level)
	{
		setText(levelLabel, levelLabelObject, level.ToString());
	}

	/// <summary>The level bar fills with the share of the score the next level needs.</summary>
	public void setScore(long score, int level)
	{
		// Nothing happens when the bar has no fill transform.
		if (levelProgressFill == null)
		{
			return;
		}
		double needed = LevelComponent.getLevelUpNeededScore(level);
		// Score 250 with 1000 needed fills 0.25; a needed score of 0 or less shows a full bar, and
		// Clamp01 keeps the fill within 0 to 1.
		float progress = needed > 0 ? Mathf.Clamp01((float)(score / needed)) : 1f;
		Vector3 scale = levelProgressFill.localScale;
		levelProgressFill.localScale = new Vector3(progress, scale.y, scale.z);
	}

	public Transform getLevelStarTransform()
	{
		if (levelStar != null)
		{
			return levelStar;
		}
		return levelLabelObject != null ? levelLabelObject.transform : transform;
	}

	public Vector3 getSpinButtonPosition()
	{
		return spinButton != null ? spinButton.transform.position : Vector3.zero;
	}

	public void setBet(long bet)
	{
		setText(betLabel, betLabelObject, bet.getNumericFormatString());
	}

	public void setTotalBet(long totalBet, bool isMaxBet)
	{
		setText(totalBetLabel, totalBetLabelObject, totalBet.getNumericFormatString());
		// isMaxBet false leaves the toggle sprite as it was; updateMaxBetToggle sets it back.
		if (isMaxBet)
		{
			showMaxBetSelected();
		}
	}

	public void setLines(int lines)
	{
		if (linesLabel != null)
		{
			linesLabel.text = lines.ToString();
		}
	}

	/// <summary>
	/// Shows the average bet the next spin is played at (a side experience's follow-up spin),
	/// or hides the box.
	/// </summary>
	public void onBetChangeFromSpinService(long averageBet, bool shouldShow)
	{
		if (averageBetBox != null)
		{
			averageBetBox.SetActive(shouldShow);
		}
		// The label is only written when shown, so a hidden box keeps its old text.
		if (shouldShow && averageBetLabel != null)
		{
			averageBetLabel.text = averageBet.getNumericFormatString();
		}
	}

	public void setWinAmount(long winAmount, long totalBet)
	{
		// A win of zero or less empties the label; totalBet is not read.
		setText(winLabel, winLabelObject, winAmount > 0 ? winAmount.getNumericFormatString() : string.Empty);
	}

	// The delayed reset after a spin press keeps what the new spin has already won.
	public void resetWinAmount(long winAmount, long totalBet)
	{
		setWinAmount(winAmount, totalBet);
	}

	public Vector3 getWinTextPosition()
	{
		return positionOf(winLabel, winLabelObject);
	}

	public void setMoreGamesButtonText(string text)
	{
		if (moreGamesLabel != null)
		{
			moreGamesLabel.text = text;
		}
	}

	public void SetInboxCount(int count)
	{
		// The badge hides at zero or less, but the label text is still written.
		if (inboxCountBadge != null)
		{
			inboxCountBadge.SetActive(count > 0);
		}
		if (inboxCountLabel != null)
		{
			inboxCountLabel.text = count.ToString();
		}
	}

	public void setCollectState(bool canCollect, string collectText)
	{
		if (collectButton != null)
		{
			// Switches only the enabled flag, with no sprite change.
			collectButton.enabled = canCollect;
		}
		if (collectLabel != null)
		{
			collectLabel.text = collectText;
		}
	}

	public void setCoinStoreCollectState(bool canCollect, string collectText, bool hasTakenCoinStoreBonus)
	{
		if (coinStoreCollectButton != null)
		{
			coinStoreCollectButton.enabled = canCollect;
		}
		if (coinStoreCollectLabel != null)
		{
			coinStoreCollectLabel.text = collectText;
		}
	}

	#endregion

	#region free spins

	public void setFreeSpins(int freeSpins, bool isGift)
	{
		if (freeSpinsContainer != null)
		{
			// The counter hides at zero or less free spins while its label is still updated.
			freeSpinsContainer.SetActive(freeSpins > 0);
		}
		if (freeSpinsLabel != null)
		{
			freeSpinsLabel.text = freeSpins.ToString();
		}
	}

	/// <summary>Pops "+N" over the free spins counter for the free spins just added.</summary>
	public void addedFreeSpinsAnimation(int addedFreeSpins, bool isGift = false)
	{
		if (addedFreeSpinsLabel == null || addedFreeSpins <= 0)
		{
			return;
		}
		// The label scales from zero to full size over 0.3 seconds, stays one second, shrinks over
		// 0.2 seconds, and is deactivated when the chain completes.
		addedFreeSpinsLabel.text = "+" + addedFreeSpins;
		addedFreeSpinsLabel.gameObject.SetActive(true);
		Transform labelTransform = addedFreeSpinsLabel.transform;
		labelTransform.localScale = Vector3.zero;
		GoTweenChain chain = new GoTweenChain();
		chain.append(labelTransform.scaleTo(0.3f, Vector3.one));
		chain.appendDelay(1f);
		chain.append(labelTransform.scaleTo(0.2f, Vector3.zero));
		chain.setOnCompleteHandler(tween => addedFreeSpinsLabel.gameObject.SetActive(false));
		chain.play();
	}

	public bool IsfreeSpinsContainerActive()
	{
		return freeSpinsContainer != null && freeSpinsContainer.activeSelf;
	}

	#endregion

	#region jackpots

	public GameObject getJackpotGUI()
	{
		return jackpotGUIObject;
	}

	public void setJackpot(long jackpot)
	{
		if (jackpotLabel != null)
		{
			jackpotLabel.text = jackpot.getNumericFormatString();
		}
	}

	/// <summary>Shows the jackpot bar for the given seconds.</summary>
	public void popOutJackpotBar(float seconds)
	{
		if (jackpotGUIObject == null)
		{
			return;
		}
		// Stopping the earlier routine keeps its hide from cutting a new show short: 5 seconds at
		// time 0 then 5 seconds at time 3 hides at 8, not 5.
		if (m_JackpotBarRoutine != null)
		{
			StopCoroutine(m_JackpotBarRoutine);
		}
		m_JackpotBarRoutine = StartCoroutine(showForSeconds(jackpotGUIObject, seconds));
	}

	private IEnumerator showForSeconds(GameObject shown, float seconds)
	{
		// A routine stopped by a newer call never runs its hide; the newer routine hides the
		// object.
		shown.SetActive(true);
		yield return new WaitForSeconds(seconds);
		shown.SetActive(false);
	}

	public void setProgressiveJackpotAmount(eJackpotType jackpotType, long amount)
	{
		IProgressiveJackpotItem item = getProgressiveJackpotItem(jackpotType);
		if (item != null)
		{
			item.SetJackpotAmount(amount);
		}
	}

	public void setProgressiveJackpotStatus(eJackpotType jackpotType, bool isQualified)
	{
		IProgressiveJackpotItem item = getProgressiveJackpotItem(jackpotType);
		if (item != null)
		{
			item.SetJackpotQualifiedStatus(isQualified);
		}
	}

	private IProgressiveJackpotItem getProgressiveJackpotItem(eJackpotType jackpotType)
	{
		// Null entries are skipped.
		foreach (ProgressiveJackpItem item in progressiveJackpotItems)
		{
			if (item != null && item.JackpotType == jackpotType)
			{
				return item;
			}
		}
		return null;
	}

	public void shouldEnableQuickHitTooltips(bool shouldEnable)
	{
		QuickHitJackpotGUI quickHitGUI = jackpotGUIObject != null ? jackpotGUIObject.GetComponentInChildren<QuickHitJackpotGUI>() : null;
		if (quickHitGUI != null)
		{
			quickHitGUI.shouldEnableToolTips(shouldEnable);
		}
	}

	/// <summary>Shows for the given seconds whether the bet qualifies for the jackpot.</summary>
	public void showJackpotEligibiltyBanner(float seconds, bool isEligible)
	{
		GameObject banner = isEligible ? jackpotEligibleBanner : jackpotNotEligibleBanner;
		// The other banner is hidden first, even when the chosen banner is unset.
		GameObject other = isEligible ? jackpotNotEligibleBanner : jackpotEligibleBanner;
		if (other != null)
		{
			other.SetActive(false);
		}
		if (banner == null)
		{
			return;
		}
		// One routine serves both banners, so a new call stops the earlier timer whichever banner
		// it showed.
		if (m_EligibilityBannerRoutine != null)
		{
			StopCoroutine(m_EligibilityBannerRoutine);
		}
		m_EligibilityBannerRoutine = StartCoroutine(showForSeconds(banner, seconds));
	}

	#endregion

	#region balance tier

	public void enableTierComponent(bool isEnabled)
	{
		if (balanceTierComponentUI != null)
		{
			balanceTierComponentUI.gameObject.SetActive(isEnabled);
		}
	}

	public void setTierChange(int tier, bool isMaxTier, float progress)
	{
		if (balanceTierComponentUI != null)
		{
			// The tier UI takes progress before isMaxTier, the reverse of this method's order.
			balanceTierComponentUI.setTier(tier, progress, isMaxTier);
		}
	}

	public void popOutTierTooltip(int tier, int lowBetInTier, int highBetInTier, bool forcePopUp)
	{
		if (balanceTierComponentUI != null)
		{
			balanceTierComponentUI.popUpChangingTier(tier, lowBetInTier, highBetInTier, forcePopUp);
		}
	}

	public void setTierSystemCollectedPremiumAmount(long amount)
	{
		if (balanceTierComponentUI != null)
		{
			balanceTierComponentUI.setAccumulatedPremiumAmount(amount);
		}
	}

	public void addTierSystemAccumulated(long amount)
	{
		if (balanceTierComponentUI != null)
		{
			balanceTierComponentUI.addToAccumulatedPremiumAmount(amount);
		}
	}

	public void shootTierPremiumCurrencyAnimation(Action onAnimationComplete)
	{
		if (balanceTierComponentUI != null)
		{
			// The tier UI is trusted to call onAnimationComplete when its animation ends.
			balanceTierComponentUI.shootPremiumCurrencyAnimation(onAnimationComplete);
		}
		else if (onAnimationComplete != null)
		{
			// Without a tier UI the callback runs at once, so the caller's flow goes on.
			onAnimationComplete();
		}
	}

	#endregion
}
