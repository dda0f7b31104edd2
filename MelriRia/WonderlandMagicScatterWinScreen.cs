/*
 * Shows the scatter win screen for the Wonderland Magic machine. Construct fills in the win
 * amount, picks the mirrored or plain free-spins banner and swaps the spin sound for the scatter
 * win sound. The close button hands onComplete to the sibling Screen component and restarts spin
 * audio with the scatter spin music.
 */
using TMPro;
using UnityEngine;

namespace MelriRia
{
    public class WonderlandMagicScatterWinScreen : MonoBehaviour, IScatterWinScreen
    {
        public bool IsAutoSpin { get; set; }

        [SerializeField]
        private SpriteRenderer m_FreeSpinsText;

        [SerializeField]
        private SpriteRenderer m_MirroredSpinsText;

        [SerializeField]
        private TextMeshPro m_WinAmount;

        [SerializeField]
        private tk2dUIItem m_CloseButton;

        private string m_MachineTag;

        private System.Action m_OnComplete;

        private Screen m_Screen;

        private void Awake()
        {
            m_CloseButton.OnClick += CloseButton_OnClick;

            m_Screen = GetComponent<Screen>();
        }

        private void CloseButton_OnClick()
        {
            // m_MachineTag is only set in Construct, so a close before Construct would pass a null
            // tag to LoadSound.
            m_Screen.Close(m_OnComplete);
            SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound("scatter_spin_sound", m_MachineTag));
            SoundManager.sharedManager().playSpinSound();
        }

        public void Construct(MachineSettings machineSettings, IWin win, System.Action onComplete)
        {
            m_MachineTag = machineSettings.MACHINE_TAG;

            m_WinAmount.text = Tools.convetToThreeDigitWithEnding(win.getWinAmount());

            if (win.SideExperienceResultData != null)
            {
                // List.Find returns null when nothing matches, and the as-cast gives null for any
                // other type. Either way the plain free-spins banner is shown. With no
                // side-experience list at all, both banners keep their prefab state.
                var experienceData = win.SideExperienceResultData.Find(x => x.type == SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE);

                var secretWonderlandMagicData = experienceData as WonderlandMagicSideExperienceResultData;
                var secretWonderlandMagicDataIsNotNull = secretWonderlandMagicData != null;

                var enableMirroredButton = secretWonderlandMagicDataIsNotNull && secretWonderlandMagicData.m_DisplayMirroredScreen;

                m_MirroredSpinsText.gameObject.SetActive(enableMirroredButton);
                m_FreeSpinsText.gameObject.SetActive(!enableMirroredButton);
            }

            m_OnComplete = onComplete;

            SoundManager.sharedManager().stopSpinSound();

            SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("scatterwin_sound", machineSettings.MACHINE_TAG), null);
        }
    }
}
