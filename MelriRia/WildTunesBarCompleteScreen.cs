/*
 * Popup shown when the bar completes. runWin writes the extra win with group separators and turns
 * on firstStage for stage 1, or secondStage for any other value. Awake hooks the close button to
 * close the Screen component on the same object.
 */
using UnityEngine;

namespace MelriRia
{
    public class WildTunesBarCompleteScreen : MonoBehaviour
    {
        public tk2dUIItem closeButton;
        public TMPro.TextMeshPro winAmount;
        public GameObject firstStage;
        public GameObject secondStage;


        private Screen screen;

        private void Awake()
        {
            screen = GetComponent<Screen>();
            closeButton.OnClick += closeScreen;
        }

        public void runWin(int stageCompleted, long additionalWinValue)
        {
            // "N0" formats with group separators and no decimals in the current culture; for
            // example, 1234567 becomes "1,234,567" in en-US.
            winAmount.text = additionalWinValue.ToString("N0");
            // Any value other than 1, including 0, shows the second stage.
            if(stageCompleted == 1)
            {
                firstStage.SetActive(true);
            }
            else
            {
                secondStage.SetActive(true);   
            }
        }

        private void closeScreen()
        {
            screen.Close();
        }
    }
}
