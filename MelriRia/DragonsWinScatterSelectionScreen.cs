/*
 * Offers three free-spin options after a scatter win and writes the chosen count into the win.
 * Construct must come before Start. It reads the first three feature reel configs, sets
 * DecreaseFreeSpins from the win amount, and keeps the callback and machine tag. Any choice
 * detaches all three handlers, reports it, sets AdditionalFreeSpins, calls the completion callback
 * and closes. The spin sound restarts once the close finishes.
 */
namespace MelriRia
{
    using UnityEngine;
    using System;
    [RequireComponent(typeof(Screen))]
    public class DragonsWinScatterSelectionScreen : MonoBehaviour, IScatterWinScreen
    {
        public tk2dUIItem m_OptionOneButton;
        public tk2dUIItem m_OptionTwoButton;
        public tk2dUIItem m_OptionThreeButton;

        public AudioClip popupSound;

        System.Action m_onComplete;
        int m_optOne;
        int m_optTwo;
        int m_optThree;

        ScatterWin m_win;

        private Screen screen;
        private string resourceRequestTag;
		private bool hasScatterSound;

        public void Construct(MachineSettings machineSettings, IWin win, Action onComplete)
        {
            m_win = (ScatterWin)win;
            // The integer cast drops any fractional part of the win amount.
            m_win.DecreaseFreeSpins = (int)m_win.getWinAmount();
            // Requires at least three featureReels entries; indexes 0, 1 and 2 feed the green, red
            // and blue dragon options in that order.
            m_optOne = machineSettings.data.sideExperiencesConfiguration.featureReels[0].freeSpins;
            m_optTwo = machineSettings.data.sideExperiencesConfiguration.featureReels[1].freeSpins;
            m_optThree = machineSettings.data.sideExperiencesConfiguration.featureReels[2].freeSpins;

            screen = GetComponent<Screen>();
            resourceRequestTag = machineSettings.MACHINE_TAG;
			hasScatterSound = machineSettings.HAS_SCATTER_SOUND;
            m_onComplete = onComplete;
        }

        public bool IsAutoSpin
        {
            get;
            set;
        }

        void Start()
        {
            screen = GetComponent<Screen>();

            m_OptionOneButton.OnClick += onOptionOne;
            m_OptionTwoButton.OnClick += onOptionTwo;
            m_OptionThreeButton.OnClick += onOptionThree;

            // The spin sound stops before the scatter sound plays, and onClose restarts it.
            SoundManager.sharedManager().stopSpinSound();
            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("scatterwin_sound", resourceRequestTag));
        }

        private void onOptionOne()
        {
            // Handlers are detached first so that a second tap on any option cannot apply another
            // choice or call m_onComplete twice.
            unregisterEvents();
            var attributes = new System.Collections.Generic.Dictionary<string, string>
            {
                { "chosen_free_spins_bonus", "GREEN_DRAGON"},
                {"free_spins",  m_optOne.ToString()}
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("CHOSEN_SCATTER", attributes);
            m_win.AdditionalFreeSpins = m_optOne;
            // Runs before the close starts, so the callback already sees AdditionalFreeSpins set.
            m_onComplete();
            onClose();
        }

        private void onOptionTwo()
        {
            unregisterEvents();
            var attributes = new System.Collections.Generic.Dictionary<string, string>
            {
                { "chosen_free_spins_bonus", "RED_DRAGON"},
                {"free_spins",  m_optTwo.ToString()}
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("CHOSEN_SCATTER", attributes);
            m_win.AdditionalFreeSpins = m_optTwo;
            m_onComplete();
            onClose();
        }

        private void onOptionThree()
        {
            unregisterEvents();
            var attributes = new System.Collections.Generic.Dictionary<string, string>
            {
                { "chosen_free_spins_bonus", "BLUE_DRAGON"},
                {"free_spins",  m_optThree.ToString()}
            };
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("CHOSEN_SCATTER", attributes);
            m_win.AdditionalFreeSpins = m_optThree;
            m_onComplete();
            onClose();
        }
        private void onClose()
        {
			// The spin sound resumes only when the close completes.
			screen.Close(() =>
            {
                SoundManager.sharedManager().playSpinSound();
            });
        }

        private void unregisterEvents()
        {
            m_OptionOneButton.OnClick -= onOptionOne;
            m_OptionTwoButton.OnClick -= onOptionTwo;
            m_OptionThreeButton.OnClick -= onOptionThree;
        }
    }
}
