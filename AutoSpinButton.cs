using System;
using UnityEngine;

/// <summary>
/// The auto-spin button of the vertical machine GUI. A click raises onPress; the GUI then shows the
/// button pressed (its sprite) and its particles while auto-spin runs.
/// </summary>
public class AutoSpinButton : MonoBehaviour
{
    public tk2dUIItem UIButton;
    public tk2dSprite buttonSprite;
    public string pressedSpriteName = "Bt_Auto_Spin_02";
    public string releasedSpriteName = "Bt_Auto_Spin_01";
    public ParticleSystem[] particles = new ParticleSystem[0];

    public event Action onPress;

    void Awake()
    {
        if (UIButton != null)
        {
            UIButton.OnClick += onClick;
        }
    }

    private void onClick()
    {
        if (onPress != null)
        {
            onPress();
        }
    }

    public void setButtonPressedState(bool isPressed)
    {
        if (buttonSprite != null)
        {
            buttonSprite.SetSprite(isPressed ? pressedSpriteName : releasedSpriteName);
        }
    }

    public void SetParticleState(bool isOn)
    {
        foreach (ParticleSystem particleSystem in particles)
        {
            if (particleSystem == null)
            {
                continue;
            }
            if (isOn)
            {
                particleSystem.Play();
            }
            else
            {
                particleSystem.Stop();
            }
        }
    }
}
