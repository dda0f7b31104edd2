/*
 * Forwards a click to the assigned clicked delegate, if one is set.
 */
using UnityEngine;
using System;

public class ClickButton : MonoBehaviour, IClickableButton {

	public Action clicked;
    public void Clicked()
    {
        if (clicked != null)
        {
            clicked();
        }
    }
}
