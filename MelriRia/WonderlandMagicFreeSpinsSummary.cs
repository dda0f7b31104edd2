/*
 * Free-spins summary screen that shows the total number of free spins and the amount won, using
 * either a mirrored-spins panel or a standard one. Awake caches the screen and the text components
 * and hooks up the close button, so Construct must come after Awake to fill the texts. Construct
 * also starts a one-second skip timer. During auto spin, with ShouldAutoCloseOnAutoSpin set, it
 * closes the screen by itself after AutoSpinCloseDelay seconds. Closing by button, back key or
 * timer closes the screen and then runs the onClose callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class WonderlandMagicFreeSpinsSummary : MonoBehaviour, IBackButtonListener, IFreeSpinsSummaryScreen
    {
        [SerializeField] private float AutoSpinCloseDelay = 8f;
        [SerializeField] private bool ShouldAutoCloseOnAutoSpin;
        [SerializeField] private GameObject m_MirroredSpinsGameObject;
        [SerializeField] private GameObject m_FreeSpinsGameObject;
        public GameObject freeSpinsNumObject;
        public GameObject winAmountObject;
        public GameObject closeButtonObject;
        private ITextComponent freeSpinsNumText;
        private ITextComponent winAmountText;
        private Screen myScreen;
        private Action onClose;
        private bool skippable = false;
        private float minSkipTime = 1f;
        private Coroutine skipRoutine;
        private bool m_IsAutoSpin;

        public void onBackButtonPress()
        {
            CloseButton_OnClick();
        }

        public void Construct(FreeSpinsSummaryWin win, Action onClose, bool isAutoSpin)
        {
            winAmountText.text = Tools.getNumericFormatString(win.getWinAmount());
            freeSpinsNumText.text = win.getFreeSpinsSum().ToString();
            this.onClose = onClose;
            m_IsAutoSpin = isAutoSpin;
            skipRoutine = StartCoroutine(SkipWaitRoutine());

            bool shouldBeMirrored = false;

            if (win.SideExperienceResultData != null)
            {
                var data =
                    win.SideExperienceResultData.Find(x => x.type == SideExperienceDataType.FREE_SPINS_SUMMARY_DATA) as
                        FreeSpinsSummaryResultData;
                // The mirrored panel is shown only when the win carries free-spins summary data;
                // when there is no side data or no such entry, the standard panel is shown.
                shouldBeMirrored = data != null;
                
            }

            m_MirroredSpinsGameObject.gameObject.SetActive(shouldBeMirrored);
            m_FreeSpinsGameObject.gameObject.SetActive(!shouldBeMirrored);

            if (m_IsAutoSpin && ShouldAutoCloseOnAutoSpin)
            {
                // With the default delay, this closes the screen 8 s after Construct.
                StartCoroutine(Tools.waitRoutine(AutoSpinCloseDelay, () => { CloseButton_OnClick(); }));
            }
        }

        private IEnumerator SkipWaitRoutine()
        {
            yield return new WaitForSeconds(minSkipTime);
            // skippable turns true minSkipTime seconds (1 s by default) after Construct.
            skippable = true;
        }

        private void Awake()
        {
            myScreen = GetComponent<Screen>();
            freeSpinsNumText = (ITextComponent) freeSpinsNumObject.GetComponent(typeof(ITextComponent));
            winAmountText = (ITextComponent) winAmountObject.GetComponent(typeof(ITextComponent));

            var userInterface = closeButtonObject.GetComponent<tk2dUIItem>();
            userInterface.OnClick += CloseButton_OnClick;
        }

        private void CloseButton_OnClick()
        {
            // onClose runs from the Close callback, after the screen has finished closing.
            myScreen.Close(() => { onClose(); });
        }
    }



}
