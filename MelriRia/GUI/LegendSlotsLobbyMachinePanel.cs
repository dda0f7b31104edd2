/*
 * Drives one machine tile in the lobby: its button press, a locked popup, grey-out below the
 * required level, a download indicator and a two-stage close animation before launch. Presses are
 * forwarded through OnMachineButtonPress only while MachineLocked is false. Otherwise the popup is
 * shown and the button stays disabled until the popup closes. The parent lobby supplies the popup
 * prefab through Init and the locked text and required level through init, and it drives download
 * and launch through the public methods.
 */
using UnityEngine;
using System;
using System.Collections;

namespace MelriRia.GUI
{
    public class LegendSlotsLobbyMachinePanel : MonoBehaviour
    {
        public GameObject _backPanel;

        public LobbyMachineButton _machineButton;
        public tk2dSprite _machineTitleText;

        public float _scrollAreaFocusPosition;

        /// <summary>
        /// Receives the machine name; it is raised only for unlocked machines.
        /// </summary>
        public Action<string> OnMachineButtonPress;

        private string lockedString;
        private GameObject _machineLockedPopupPrefab;

        private AssetBundleConfiguration _stageConfiguration;

        private LegendSlotsLobbyStageDownloadProgress _stageDownloadProgress;

        /// <summary>
        /// Set when a download or a launch animation starts, and set back to Idle when the locked
        /// popup closes or a download completes.
        /// </summary>
        private State _currState;
        private enum State
        {
            Idle,
            StageLockedPopupVisible,
            DownloadInProgress,
            LaunchStageAnimation
        }
        public bool MachineLocked { get; set; }
        /// <summary>
        /// Read from the button; the lobby keys its panel lookup by this value.
        /// </summary>
        public string MachineName { get { return _machineButton.machineName; } }
        public int RequiredLevel { get; private set; }

	    // Use this for initialization
	    void Awake ()
        {
            _machineButton.onMachinePress += (name) =>
                    {
                        OnMachinePress(name);
                    };

            // Expects the download indicator on the same GameObject; the download methods below go
            // through it.
            _stageDownloadProgress = GetComponent<LegendSlotsLobbyStageDownloadProgress>();
        }
	
	    // Use this for initialization
	    void Start ()
        {
	        
	    }
	
	    // Update is called once per frame
	    void Update ()
        {
	    }

        public void Init(GameObject machineLockedPopupPrefab)
        {
            _machineLockedPopupPrefab = machineLockedPopupPrefab;
        }

        /// <summary>
        /// Called from the lobby's requirements setup. RequiredLevel, set here, decides the
        /// grey-out and the lobby's initial scroll target.
        /// </summary>
        public void init(string lockedString, StageRequirements requirements)
        {
            RequiredLevel = requirements.requiredLevel;

            this.lockedString = lockedString;
        }

        public void SetLevelMarkerRange(int minLevel, int maxLevel)
        {
            // The level marker is optional; without one, only the grey-out below applies.
            LegendSlotsLobbyLevelMarker levelMarker = GetComponent<LegendSlotsLobbyLevelMarker>();
            if (levelMarker != null)
                levelMarker.SetRange(minLevel, maxLevel);
        }

        public void UpdateLevelMarker(int level)
        {
            LegendSlotsLobbyLevelMarker levelMarker = GetComponent<LegendSlotsLobbyLevelMarker>();
            if (levelMarker != null)
                levelMarker.SetLevel(level);

            if (level < RequiredLevel)
            {
                //We want to offset the BLACK. As black is transparent, offsetting the color by a light gray,
                //and adjusting the alpha accordingly changes the final color to a light gray.
                SpriteRenderer machineButtonRenderer = _machineButton.GetComponent<SpriteRenderer>();
                Color machineButtonColor = new Color(0.67f, 0.67f, 0.67f, 0.5f);
                machineButtonRenderer.color = machineButtonColor;

                Color titleColor = new Color(0.67f, 0.67f, 0.67f, 1.0f);
                _machineTitleText.color = titleColor;
            }
        }

        private void OnMachinePress(string machineName)
        {
            if (MachineLocked)
            {
                ShowMachineLockedPopup();
                return;
            }

            if (OnMachineButtonPress != null)
                OnMachineButtonPress(machineName);
        }

        private IEnumerator WaitForAnimatorState(Animator animator, int layerIndex, string stateName)
        {
            // Polls once per frame until the current state on the given layer has this name.
            while (!animator.GetCurrentAnimatorStateInfo(layerIndex).IsName(stateName))
            {
                yield return null;
            }
        }

        private IEnumerator LaunchStageCoroutine(string machineName, Action onComplete)
        {
            //Wait for icon animator to end current state and return to idle state
            Animator iconAnimator = _machineButton.GetComponent<Animator>();
            iconAnimator.SetTrigger("CloseIconTrigger");
            // Waiting for the closing state first matters: if the icon is still in Idle when the
            // trigger is set, waiting only for Idle would finish at once.
            yield return StartCoroutine(WaitForAnimatorState(iconAnimator, 0, "ClosingIcon"));
            yield return StartCoroutine(WaitForAnimatorState(iconAnimator, 0, "Idle"));

            _machineButton.gameObject.SetActive(false);

            //We need to hide the machine button to make the slot open animation looks smoother
            
            Animator backPanelAnimator = _backPanel.GetComponent<Animator>();
            backPanelAnimator.SetTrigger("CloseGateTrigger");
            // The same two-step wait, on layer 1 of the back panel animator. onComplete runs only
            // after the gate reaches GateClosed.
            yield return StartCoroutine(WaitForAnimatorState(backPanelAnimator, 1, "ClosingGate"));
            yield return StartCoroutine(WaitForAnimatorState(backPanelAnimator, 1, "GateClosed"));

            if (onComplete != null)
                onComplete();
        }
        #region public methods

        public void SetButtonState(bool enabled)
        {
            // Toggles the button component only; the GameObject stays visible.
            _machineButton.button.enabled = enabled;
        }

        private void ShowMachineLockedPopup()
        {
            // The popup is parented to this panel and placed at its position with z reduced by 5.
            // Its close callback destroys it, returns the state to Idle and re-enables the button.
            SetButtonState(false);

            //Show "Machine Locked" text
            GameObject popupObject = (GameObject)GameObject.Instantiate(_machineLockedPopupPrefab);
            popupObject.transform.parent = this.transform;
            Vector3 popupPosition = this.transform.position;
            popupPosition.z = popupPosition.z - 5.0f;
            popupObject.transform.position = popupPosition;

            LegendSlotsLobbyMachineLockedPopup popup = popupObject.GetComponent<LegendSlotsLobbyMachineLockedPopup>();
            popup.SetText(lockedString);
            popup.Show(() =>
                {
                    GameObject.Destroy(popupObject);
                    _currState = State.Idle;
                    SetButtonState(true);
                }
            );
        }

        public void setStageDownloadProgress(float progress)
        {
            _stageDownloadProgress.SetProgress(progress);
        }

        /// <summary>
        /// Any outcome returns the panel to Idle, re-enables the button and hides the indicator.
        /// When the download fails, the lobby makes this call only after its failure popup closes.
        /// </summary>
        public void onStageDownloadCompleted(bool downloadSucceeded, string resultString)
        {
                _currState = State.Idle;
                SetButtonState(true);

                _stageDownloadProgress.FinishDownloadSequence();
        }

        public void onStageDownloadStarted()
        {
            _currState = State.DownloadInProgress;
            SetButtonState(false);
            _stageDownloadProgress.StartDownloadSequence();
        }

        public void runStageLaunchAnimationSequence(Action onComplete)
        {
            // Disables the button so the panel cannot be pressed again while the close animation
            // runs.
            _currState = State.LaunchStageAnimation;
            SetButtonState(false);

            StartCoroutine(LaunchStageCoroutine(MachineName, onComplete));
        }

        public void runStageLockedAnimationSequence(Action onComplete)
        {
        }

        public void setStageDownloadStatus(bool isDownloading)
        {
            // Only a start is acted on; passing false leaves the panel as it is.
            if (isDownloading)
            {
                onStageDownloadStarted();
            }
        }

        #endregion
    }
}
