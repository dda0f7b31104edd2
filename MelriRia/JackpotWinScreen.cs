/*
 * Shows a jackpot win amount with a sound, then closes either on a click or by itself. Start
 * formats the inherited win amount into the label, swaps the spin sound for the win effect, and
 * starts two timers: one wires the close button after 5 seconds, the other forces the close path
 * after 10 seconds. Both routes run onCloseButtonClick, and isClosing keeps the timer from closing
 * a second time once a click has already done so.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class JackpotWinScreen : AbstractJackpotWinScreen
    {
        public tk2dUIItem m_CloseButton;
        public tk2dTextMesh m_WinAmountLayer;
        private Screen screen;
        private bool isClosing;

        void OnDestroy()
        {
            m_CloseButton = null;
            m_WinAmountLayer = null;
            screen = null;
        }

        // Use this for initialization
        void Start()
        {
            screen = GetComponent<Screen>();
            m_WinAmountLayer.text = Tools.getNumericFormatString(winAmount);
            SoundManager.sharedManager().stopSpinSound();
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("jackpot_win_sound", resourceRequestTag));
            StartCoroutine(registerCloseButton());
            StartCoroutine(scheduleAutomaticClose());
        }

        public long WinAmount
        {
            // Setting the amount also refreshes the label at once, so a value set after Start
            // still shows.
            set { winAmount = value; m_WinAmountLayer.text = Tools.getNumericFormatString(winAmount); }
            get { return winAmount; }
        }

        void onCloseButtonClick()
        {
            isClosing = true;
            // The handler unhooks itself before closing, so further taps while the screen closes
            // do nothing.
            m_CloseButton.OnClick -= onCloseButtonClick;
            screen.Close(() => 
            {
                SoundManager.sharedManager().playSpinSound();
                OnScreenClose();
            });
        }

        IEnumerator registerCloseButton()
        {
            yield return new WaitForSeconds(5);
            m_CloseButton.OnClick += onCloseButtonClick;
        }

        IEnumerator scheduleAutomaticClose()
        {
            yield return new WaitForSeconds(10);
            if (!isClosing)
                onCloseButtonClick();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
