/*
 * Shows a promotion for one stage chosen at random and lets the player open it, downloading it
 * first when needed. Construct must run before Start, because Start and every analytics report
 * read the promotion data. Construct also builds the StageOpener whose callbacks drive the screen.
 * Every callback ignores stages other than the chosen one. Opening goes through onWillChangeStage
 * subscribers when any exist, otherwise straight to ChangeStage, which destroys the screen.
 * Closing or destroying the screen stops a pending download from opening the stage afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
    [RequireComponent(typeof(Screen))]
    public sealed class MachinePromoScreen : MonoBehaviour, IPromotionScreen
    {
        private Screen m_Screen;
        private StageOpener m_StageOpener;

        private string m_MachineToOpen = "N/A";
        /// <summary>
        /// Close and OnDestroy clear this flag so that a download finishing later does not pull the
        /// player into the stage. Local downloads ignore it.
        /// </summary>
        private bool m_ShouldEnterStageAfterDownload = true;
        /// <summary>
        /// Guards against opening the stage twice if openStage is called again before the object is
        /// destroyed.
        /// </summary>
        private bool m_EnteredStage = false;
        /// <summary>
        /// A fresh GUID is generated in Awake. It ties together all analytics events from one
        /// showing of this screen.
        /// </summary>
        private string m_InstanceId = "N/A";

        [SerializeField] private SpriteRenderer m_PromoImageRenderer;

        [SerializeField] private GameObject m_DownloadFailedPopupPrefab;

        // we pass up the machine to enter stage so that we can fix the current machine
        // NOTE: All subscribers MUST call ChangeStage or ChangeStageCanceled eventually
        public Action<string, MachinePromoScreen> onWillChangeStage;

        private Player m_Player;
        private MachinePromoData m_Data;
        [SerializeField]
        private tk2dUIItem m_PlayBtn;
        [SerializeField]
        private GameObject m_DownloadProgressContainer;

        [SerializeField]
        private GameObject m_DownloadTextObject;
        private ITextComponent m_DownloadText;

        private void Awake() {
            m_DownloadProgressContainer.SetActive(false);
            m_PlayBtn.gameObject.SetActive(true);
            m_PlayBtn.OnClick += onPlayClick;
            m_Screen = GetComponent<Screen>();
            m_DownloadText = m_DownloadTextObject.GetComponent<ITextComponent>();
            m_InstanceId = Guid.NewGuid().ToString();

        }

        private void Start() {
            reportEvent(Reporter.MACHINE_PROMO_ACTION_SHOWN);
        }

        private void reportEvent(string action) {
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(action, new Dictionary<string, string> {
                { "saleid", m_Data.SaleId },
                { "placement", m_Data.Placement },
                { "type", m_Data.promotionType },
                {"stage_entered", m_MachineToOpen},
                {"instance_id", m_InstanceId}
            });
        }

        private void onPlayClick() {
            reportEvent(Reporter.MACHINE_PROMO_ACTION_CLICKED);
            // Only starts the request. Progress, completion and the actual opening arrive through
            // the callbacks wired up in Construct.
            m_StageOpener.startOpenStageRequest(m_MachineToOpen, m_Player, null);
        }

        private bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo) {
            if (m_MachineToOpen != downloadInfo.stageName) {
                return false;
            }
            // Returns true for the chosen stage when it is available locally. A remote download
            // only qualifies while the screen has been neither closed nor destroyed.
            return downloadInfo.localDownload || m_ShouldEnterStageAfterDownload;
        }

        /// <summary>
        /// Subscribers to onWillChangeStage call this to finish the switch. A name other than the
        /// chosen stage is ignored.
        /// </summary>
        public void ChangeStage(string stageName) {
            if (stageName != m_MachineToOpen) {
                return;
            }


            reportEvent(Reporter.MACHINE_PROMO_ACTION_OPEN_STAGE);

            AdManager.instance.startTransition();
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            m_StageOpener.openStage(stageName);
            m_EnteredStage = true;
            // We never want to reappear if we're coming back into the stage
            Destroy(gameObject);
        }

        /// <summary>
        /// Hands the decision to subscribers when there are any, and they must later call
        /// ChangeStage or ChangeStageCanceled. With no subscribers the stage is entered at once.
        /// </summary>
        private void openStage(string stageName, object caller) {
            if (stageName != m_MachineToOpen) {
                return;
            }

            if (!m_EnteredStage) {
                if (onWillChangeStage != null) {
                    onWillChangeStage(stageName, this);
                } else {
                    ChangeStage(stageName);
                }
            }
        }

        private void onStageDownloadStarted(string stageName) {
            if (stageName != m_MachineToOpen) {
                return;
            }
            // The play button is swapped for a progress readout starting at "0%".
            // ChangeStageCanceled is what brings the button back.
            m_DownloadProgressContainer.SetActive(true);
            m_PlayBtn.gameObject.SetActive(false);
            m_DownloadText.text = "0%";
        }

        private void onDownloadProgressChange(string stageName, float progress) {
            if (stageName != m_MachineToOpen) {
                return;
            }
            // Progress runs from 0 to 1 and is truncated to a whole percent. For example, 0.456
            // shows as "45%".
            m_DownloadText.text = ((int)(progress * 100.0f)).ToString() + "%";
        }

        private void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo) {
            if (stageName != m_MachineToOpen) {
                return;
            }
            // Only failures are handled here. On success, shouldOpenStageAfterDownload decides
            // whether the stage opens.
            if (!downloadSucceeded) {
                GameObject failedPopup = Instantiate(m_DownloadFailedPopupPrefab) as GameObject;
                // The popup is parented to this screen so it is destroyed with it, and it is set
                // to local z -10. Dismissing it closes the screen.
                failedPopup.transform.parent = transform;
                Vector3 popupPosition = failedPopup.transform.localPosition;
                popupPosition.z = -10f;
                failedPopup.transform.localPosition = popupPosition;
                IDownloadFailedPopup failedPopupScript = ((IDownloadFailedPopup)failedPopup.GetComponent(typeof(IDownloadFailedPopup)));
                failedPopupScript.Show(delegate {
                    Close();
                });
            }
        }

        public void ChangeStageCanceled() {
            m_PlayBtn.gameObject.SetActive(true);
        }

        private void OnDestroy() {
            // Unsubscribing stops the opener from calling back into a destroyed object.
            m_StageOpener.Unsubscribe();
            m_ShouldEnterStageAfterDownload = false;
        }

        //IPromotionScreen
        public void Construct(Texture2D backgroundImage, IPromotionData pd, string placement, Player player) {
            m_Player = player;
            m_StageOpener = new StageOpener(onDownloadCompleted, onStageDownloadStarted, onDownloadProgressChange, openStage, shouldOpenStageAfterDownload);
            m_Data = pd as MachinePromoData;

            // Random.Range with integer bounds excludes the upper bound, so any index from 0 to
            // Length - 1 can be picked. Machines must not be empty.
            m_MachineToOpen = m_Data.Machines[UnityEngine.Random.Range(0, m_Data.Machines.Length)];
            // Uses a pixels-per-unit of 1 with a centred pivot, so the sprite's size in units
            // equals the texture's size in pixels.
            m_PromoImageRenderer.sprite = UnityEngine.Sprite.Create(backgroundImage, new UnityEngine.Rect(0, 0, backgroundImage.width, backgroundImage.height), new Vector2(0.5f, 0.5f), 1);
        }

        public void Close() {
            m_ShouldEnterStageAfterDownload = false;
            m_Screen.Close();
        }
    }
}
