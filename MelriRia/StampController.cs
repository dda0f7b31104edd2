/*
 * Plays the "StampStickClip" state on the attached Animator; onFinishAnimation runs the callback
 * stored through onComplete, and does nothing if none is set.
 */
using MelriRia;
using UnityEngine;

namespace MelriRia
{
    public class StampController : MonoBehaviour, ISymbolAnimantionController
    {
        private System.Action _onComplete;
        public void PlayAnimation()
        {
            GetComponent<Animator>().Play("StampStickClip");
        }

        public void onFinishAnimation()
        {
            if (_onComplete != null)
            {
                _onComplete();
            }
        }

        public System.Action onComplete
        {
            get
            {
                return _onComplete;
            }
            set
            {
                _onComplete = value;
            }
        }
    }
}
