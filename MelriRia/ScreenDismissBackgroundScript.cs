/*
 * Clicking dismissButton either closes screenToClose or, when buttonToTrigger is assigned,
 * simulates a click on that button instead. The choice is made once in Awake, so assigning
 * buttonToTrigger afterwards changes nothing.
 */
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class ScreenDismissBackgroundScript : MonoBehaviour {
	
		[SerializeField] private tk2dUIItem dismissButton;
		[SerializeField] private tk2dUIItem buttonToTrigger;
		[SerializeField] private Screen screenToClose;
		[SerializeField] private bool shouldDisableTweenForTargetButton = true;

		private void Awake() {
			// when we dismiss the screen, close the screen
			if (buttonToTrigger == null)
			{
				dismissButton.OnClick += dismissScreen;
			}
			else {
				// else, click on another button
				dismissButton.OnClick += dismissUsingAlternateButton;
			}
		}

		/*
		 * PRIVATE METHODS
		 */
		private void dismissScreen() {
			screenToClose.Close();
		}
	
		private void dismissUsingAlternateButton(){
			if (shouldDisableTweenForTargetButton) {
				// The child tween is switched off only around the simulated click and then turned
				// back on.
				buttonToTrigger.GetComponentInChildren<tk2dUITweenItem>().enabled = false;
			}
			buttonToTrigger.SimulateClick();
			if (shouldDisableTweenForTargetButton) {
				buttonToTrigger.GetComponentInChildren<tk2dUITweenItem>().enabled = true;
			}
		}
	}
}
