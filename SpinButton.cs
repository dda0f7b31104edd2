/*
 * A spin button built on a tk2dUIItem. A click fires onSpin with the current speed. Holding the
 * button down for HoldDownDurationForAutoSpin seconds fires onAutoSpin, and releasing it first
 * cancels that hold timer. A quick toggle switches between QUICK and DEFAULT speed and reports the
 * change. Awake picks which localized text components to drive. Start records the SPIN text
 * position and derives a STOP position offset vertically from the button, and ShowAutoSpin,
 * StopAutoSpin and SetButtonText then place the head text accordingly.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpinButton : MonoBehaviour
{
    
	/// <summary>
	/// Seconds the button must stay pressed before auto spin fires.
	/// </summary>
	protected float HoldDownDurationForAutoSpin = 1.0f;
    public LocalisedText headText;
    public LocalisedText autoSpinText;
    public LocalisedITextComponent headITextComponent;
    public LocalisedITextComponent autoSpinITextComponent;
	public tk2dUIItem UIButton;
	public ParticleSystem AutoSpinParticles;

	public Action onAutoSpin = null;
	public Action stopAutoSpin = null;
	public Action<SPIN_SPEED_SETTINGS> onSpin = null;
	public Action<SPIN_SPEED_SETTINGS> spinSpeedChanged = null;
	public Action onShowAutoSpin = null;
	public Action onStopAutoSpin = null;
	
	/// <summary>
	/// Holds the running hold timer so onSpinUp can stop that same instance.
	/// </summary>
	protected IEnumerator autoSpinCoroutine = null;
	/// <summary>
	/// While true, pressing down starts no new hold timer.
	/// </summary>
	protected bool isAutoSpinShown = false;

    private Vector3 SpinTextPosition;
    private Vector3 StopTextPosition;
    private bool isTextPositionsUpdated;
	public SPIN_SPEED_SETTINGS e_spinSpeed;
	public tk2dUIToggleButton btn_quick;
	public float stopTextYOffset;
    private ILocalisedText headTextComponent;
    private ILocalisedText autoSpinTextComponent;
    private int updateCount = 0;

    protected virtual void Awake()
    {
        // Prefers the LocalisedText fields when assigned and falls back to the ITextComponent
        // variants, so at least one of each pair must be set.
        headTextComponent = headText == null ? (ILocalisedText)headITextComponent : (ILocalisedText)headText;
        autoSpinTextComponent = autoSpinText == null ? (ILocalisedText)autoSpinITextComponent : (ILocalisedText)autoSpinText;
        RegisterButtonEvents();
    }

    private void Start()
    {
    	setDefaultTextPositions();
    }

    public virtual void onSpinPressedOutsideThisButton()
    {
    }

    public void Init(SPIN_SPEED_SETTINGS spin_speed)
    {
        e_spinSpeed = spin_speed;

        if (btn_quick != null)
        {
            // Syncs the toggle with the chosen speed without any other state change.
            btn_quick.IsOn = (e_spinSpeed == SPIN_SPEED_SETTINGS.QUICK);
        }
    }

	protected virtual void RegisterButtonEvents()
    {
		// Press starts the hold timer, click spins and release cancels the timer. Auto spin
		// therefore fires only if the button is still held when the delay ends.
		UIButton.OnDown += onSpinDown;
		UIButton.OnClick += spinPressed;
		UIButton.OnUp += onSpinUp;
        if (btn_quick != null)
        {
            btn_quick.OnToggle += onQuickToggle;
        }
	}


    void Update()
    {
        if (updateCount < 5)
        {
            updateCount++;
        }
    }
	
	protected virtual void spinPressed()
	{
        if (!isTextPositionsUpdated)
        {
            updateTextualPositions();
        }
        // onSpin must be assigned before any click, because it is invoked without a null check.
        onSpin(e_spinSpeed);
    }
	
	public virtual void ShowAutoSpin()
	{
		if (onShowAutoSpin != null) {
			onShowAutoSpin();
		}

        if (!isTextPositionsUpdated) {
            updateTextualPositions();
        }
        isAutoSpinShown = true;
        // The text is first put at the SPIN position and then moved to the STOP position, so it
        // ends at StopTextPosition.
        headTextComponent.gameObject.transform.position = SpinTextPosition;
        autoSpinTextComponent.SetText(string.Empty);
        headTextComponent.transform.position = StopTextPosition;
        headTextComponent.SetText("STOP");
		AutoSpinParticles.Play();
	}

	public virtual void StopAutoSpin()
	{
		if (onStopAutoSpin != null) {
			onStopAutoSpin();
		}
		
		isAutoSpinShown = false;

		AutoSpinParticles.Stop();
        headTextComponent.gameObject.transform.position = SpinTextPosition;
        // Restores the idle look: the SPIN label at its original position and the hold hint below
        // it.
        autoSpinTextComponent.SetText("Hold For Auto");
        headTextComponent.SetText("SPIN");
    }

	
	protected virtual IEnumerator AutoSpinCoroutine()
	{
		yield return new WaitForSeconds(HoldDownDurationForAutoSpin);
		// UIButton.Exit() is called before onAutoSpin, so the long press is ended on the button
		// before auto spin starts.
		UIButton.Exit();
		onAutoSpin();
	}
	
	protected virtual void onSpinUp()
	{
		StopCoroutine(autoSpinCoroutine);
	}
	
	private void onSpinDown()
	{
        if (!isAutoSpinShown)
        {
            autoSpinCoroutine = AutoSpinCoroutine();
            StartCoroutine(autoSpinCoroutine);
        }
	}

    public virtual void updateTextualPositions()
    {
        if (!isTextPositionsUpdated)
        {
            setDefaultTextPositions();
            isTextPositionsUpdated = true;
        }
    }   
    public virtual void SetButtonText(string text)
    {
        headTextComponent.SetText(text);
        
        // Only SPIN and STOP reposition the head text. Any other text is set where the head text
        // already is.
        switch (text)
        {
            case "SPIN":
                autoSpinTextComponent.SetText("Hold For Auto");
                headTextComponent.gameObject.transform.position = SpinTextPosition;
                break;
            case "STOP":
            // The hint is cleared for STOP only when auto spin is not shown, since ShowAutoSpin
            // has already cleared it otherwise.
            if (!isAutoSpinShown)
            {
                autoSpinTextComponent.SetText(string.Empty);
            }
            headTextComponent.transform.position = StopTextPosition;
                break;
        }
    }

    private void setDefaultTextPositions()
    {
        SpinTextPosition = headTextComponent.gameObject.transform.position;
        // The STOP position keeps the SPIN text's x and z and takes the button's y plus
        // stopTextYOffset. For example, a button at y 2 with offset −0.5 gives y 1.5.
        StopTextPosition = new Vector3(SpinTextPosition.x,UIButton.gameObject.transform.position.y+stopTextYOffset,SpinTextPosition.z);
        isTextPositionsUpdated = true;
    }

	public virtual SPIN_SPEED_SETTINGS getChosenSpinSpeed(){
		return e_spinSpeed;
    }

	protected void onQuickToggle(tk2dUIToggleButton btn){
        // Reads btn_quick rather than the passed button, so the speed follows the assigned toggle.
        if (btn_quick.IsOn)
        {
            e_spinSpeed = SPIN_SPEED_SETTINGS.QUICK;
        }
        else
        {
            e_spinSpeed = SPIN_SPEED_SETTINGS.DEFAULT;
        }

		if (spinSpeedChanged != null) {
			spinSpeedChanged(e_spinSpeed);
		}
    }

    public virtual void disableButton()
    {
        // Passes the sprite name for the disabled look; enableButton passes the enabled one.
        MelriRia.Tools.disableButton(UIButton, "Bt_spin00");
    }

    public virtual void enableButton()
    {
        MelriRia.Tools.enableButton(UIButton, "Bt_spin01");
    }
}
