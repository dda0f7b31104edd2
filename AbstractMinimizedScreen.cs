/*
 * Contract for minimized screens: toggling their buttons, displaying themselves, and holding an
 * optional close callback.
 */
using UnityEngine;

public abstract class AbstractMinimizedScreen : MonoBehaviour
{
	public System.Action onCloseEvent{ get; set; }
		
	public abstract void disableButtons();
	public abstract void enableButtons();
	public abstract void displayScreen();
}
