/*
 * Adds an auto-spin toggle to the MachineGUI spin controls. Pressing the auto-spin button flips
 * f_isAutoSpinInProgress through showAutoSpin or disableAutoSpin, then calls onAutoSpin or
 * onAutoSpinStopped. While the flag is set, manual spin presses are dropped, and in-spin state
 * changes leave the auto-spin button alone.
 */
using System;
using MelriRia;
using UnityEngine;
using TMPro;
using Object = UnityEngine.Object;


public class MachineGUIVertical : MachineGUI
{
    public AutoSpinButton AutoSpinBtn;
    /// <summary>
    /// Set only by showAutoSpin and cleared only by disableAutoSpin.
    /// </summary>
    protected bool f_isAutoSpinInProgress;

    public GameObject payTableForGroundGO;
    
    protected override void Start()
    {
        base.Start();
        AutoSpinBtn.onPress += onAutoSpinPressed;
    }

    protected override void initSpinButton(SPIN_SPEED_SETTINGS initial_speen_speed)
    {
        // Only the SpinPressed handler is hooked, and the initial speed argument is not used.
        spinButton.onSpin += SpinPressed;    
    }

    public override void SpinPressed(SPIN_SPEED_SETTINGS speed)
    {
        if (!f_isAutoSpinInProgress)
            base.SpinPressed(speed);
    }

    public override void setButtonsToInSpinState(bool isInSpin, MachineType machineType, bool enableStopSpin)
    {
        base.setButtonsToInSpinState(isInSpin, machineType, enableStopSpin);

        // During auto-spin the button is neither disabled nor re-enabled, so it stays pressable
        // and a second press stops auto-spin.
        if (isInSpin)
        {
            if (!f_isAutoSpinInProgress)
                Tools.disableButton(AutoSpinBtn.UIButton, "Bt_Auto_Spin_00");
        }
        else
        {
            if (!f_isAutoSpinInProgress)
                Tools.enableButton(AutoSpinBtn.UIButton, "Bt_Auto_Spin_01");
        }
    }

    private void onAutoSpinPressed()
    {
        // showAutoSpin sets the flag before onAutoSpin runs, so SpinPressed ignores every spin
        // press from then on.
        if (!f_isAutoSpinInProgress)
        {
            AutoSpinBtn.setButtonPressedState(true);
            showAutoSpin();
            onAutoSpin();
        }
        else
        {
            AutoSpinBtn.setButtonPressedState(false);
            disableAutoSpin();
            onAutoSpinStopped();
        }
    }

    public override void showAutoSpin()
    {
        f_isAutoSpinInProgress = true;
        AutoSpinBtn.SetParticleState(true);
    }

    public override void disableAutoSpin()
    {
        f_isAutoSpinInProgress = false;
        AutoSpinBtn.SetParticleState(false);
    }
}
