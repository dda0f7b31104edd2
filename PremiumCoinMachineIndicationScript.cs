/*
 * Closes its screen when the OK button is clicked, removing the handler first so later clicks run
 * nothing.
 */
using UnityEngine;

public class PremiumCoinMachineIndicationScript : MonoBehaviour {

    MelriRia.Screen screen;
    public tk2dUIItem m_OkButton;
    void Awake() {
        m_OkButton.OnClick += onCloseButtonClick;
    }
	// Use this for initialization
	void Start () {
        // The Screen is looked up in Start, after Awake has already hooked the button.
        screen = GetComponent<MelriRia.Screen>();
	}

    private void onCloseButtonClick() {
        m_OkButton.OnClick -= onCloseButtonClick;
        screen.Close();
    }
}
