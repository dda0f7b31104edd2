/*
 * Asks the player to approve a premium spin. OK reports true and Cancel reports false through
 * onPremiumSpinApprovalClick, then the screen closes.
 */
using UnityEngine;

public class PremiumCoinSpinIndicationScript : MonoBehaviour {

    MelriRia.Screen screen;
    public tk2dUIItem m_OkButton;
    public tk2dUIItem m_CancelButton;
    public System.Action<bool> onPremiumSpinApprovalClick;

    void Awake() {
        m_OkButton.OnClick += onApproveButtonClick;
        m_CancelButton.OnClick += onCancelClick;
    }

	// Use this for initialization
	void Start () {
        screen = GetComponent<MelriRia.Screen>();
	}

    private void onApproveButtonClick() {
        closeScreenWithAnswer(true);
    }


    private void onCancelClick() {
        closeScreenWithAnswer(false);
    }


    /// <summary>
    /// Both handlers are removed first, so only one answer is ever reported; the callback is
    /// optional and skipped when unset.
    /// </summary>
    private void closeScreenWithAnswer(bool shouldSpin) {
        m_OkButton.OnClick -= onApproveButtonClick;
        m_CancelButton.OnClick -= onCancelClick;
        if (onPremiumSpinApprovalClick != null) {
            onPremiumSpinApprovalClick(shouldSpin);
        }
        screen.Close();
    }
}
