/*
 * A spin button that spins on release and has no hold-for-auto-spin or quick toggle wiring. Its
 * text goes straight to headText, and the auto-spin display methods do nothing.
 */
using UnityEngine;

public class SpinButtonVertical : SpinButton
{

    protected override void Awake()
    {
       base.Awake();
    }

    protected override void RegisterButtonEvents()
    {
        // Replaces the base registration, so no press timer or toggle handler is attached and the
        // spin fires on release.
        UIButton.OnUp += spinPressed;
    }

    protected override void spinPressed()
    {
        onSpin(base.getChosenSpinSpeed());
    }


    public override void SetButtonText(string text)
    {
        // Uses headText directly, so it must be assigned even if headITextComponent is set.
        headText.SetText(text);
    }

    public override void ShowAutoSpin()
    {
    }

    public override void StopAutoSpin()
    {
    }

}
