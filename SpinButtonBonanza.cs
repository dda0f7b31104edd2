/*
 * A spin button variant that handles spins, holds and quick-speed changes but no text. Awake
 * registers events and starts at DEFAULT speed without picking text components. Showing or
 * stopping auto spin only flips the flag that blocks new hold timers.
 */
using System.Collections;
using UnityEngine;



public class SpinButtonBonanza : SpinButton
{

    protected override void Awake()
    {
        RegisterButtonEvents();
        e_spinSpeed = SPIN_SPEED_SETTINGS.DEFAULT;
    }

    protected override void RegisterButtonEvents()
    {
        base.RegisterButtonEvents();
        // btn_quick must be assigned here, since this line dereferences it without a null check.
        btn_quick.OnToggle += onQuickToggle;
    }

    protected override IEnumerator AutoSpinCoroutine()
    {
        yield return new WaitForSeconds(HoldDownDurationForAutoSpin);
        UIButton.Exit();
        onAutoSpin();
    }

    protected override void spinPressed()
    {
        base.spinPressed();
    }

    public override void ShowAutoSpin()
    {
        // No particles, callbacks or text changes; only further hold timers are suppressed.
        isAutoSpinShown = true;
    }

    public override void StopAutoSpin()
    {
        isAutoSpinShown = false;
    }

    public override SPIN_SPEED_SETTINGS getChosenSpinSpeed()
    {
        return e_spinSpeed;
    }

    public override void updateTextualPositions()
    {
    }

    public override void SetButtonText(string text)
    {
    }
}
