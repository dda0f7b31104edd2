// Stand-in for 2D Toolkit's legacy tk2dButton (plug-in not shipped): no touch is read from the screen; a press goes
// through SimulateClick, which raises ButtonPressedEvent while the button is active and enabled.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonPressedEvent;

	public void SimulateClick()
	{
		if (!isActiveAndEnabled) return;
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
	}
}
