/*
 * Holds three sprite names set per prefab in the inspector and returns each one unchanged through
 * its own getter; nothing here writes them at run time.
 */
using UnityEngine;

namespace MelriRia
{
    // Attached to preview screen to determine which buttons sprites to use / button behavior.
    public class PreviewScreenProgJackpotComponent : MonoBehaviour
    {
        /// <summary>
        /// These are private but serialized, so the inspector sets them and code reads them only
        /// through the getters.
        /// </summary>
        [SerializeField]
        private string firstButtonOff;
        [SerializeField]
        private string secondButtonOff;
        [SerializeField]
        private string thirdButtonOff;

        public string getButtonGraphicsForFirstButton()
        {
            return firstButtonOff;
        }

        public string getButtonGraphicsForSecondButton()
        {
            return secondButtonOff;
        }

        public string getButtonGraphicsForThirdButton()
        {
            return thirdButtonOff;
        }
    }
}
