/*
 * Toggles two fire particle systems: ChangeBackground starts both, RestoreBackground stops both,
 * and Awake stops them so the background begins without fire.
 */
using UnityEngine;

namespace MelriRia
{
    public class HotRoadBackgroundChanger : MonoBehaviour, IBackgroundChanger
    {
        [SerializeField]
        private ParticleSystem m_LeftFire;

        [SerializeField]
        private ParticleSystem m_RightFire;

        public void ChangeBackground()
        {
            this.m_LeftFire.Play();
            this.m_RightFire.Play();
        }

        public void RestoreBackground()
        {
            this.m_LeftFire.Stop();
            this.m_RightFire.Stop();
        }

        private void Awake()
        {
            this.m_LeftFire.Stop();
            this.m_RightFire.Stop();
        }
    }
}
