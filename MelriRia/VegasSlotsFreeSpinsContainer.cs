/*
 * Free-spins counter with separate normal and gift artwork and a marker for the last remaining
 * spin. The container hides itself in Awake and is shown only while the count is positive.
 * setFreeSpins picks the normal or gift background and last-spin marker from isGift. The
 * added-spins animation resets the background to match isGift and hides both last-spin markers.
 */
using UnityEngine;

namespace MelriRia
{
    public class VegasSlotsFreeSpinsContainer : MonoBehaviour, IFreeSpinsContainer
    {
        public GameObject freeSpinsTextObject;
        private ITextComponent freeSpinsText;

        public GameObject lastSpinObject;
        [SerializeField]
        SpriteRenderer m_BackgroundSprite;
        [SerializeField]
        SpriteRenderer m_LastSpinGiftSprite;
        [SerializeField]
        SpriteRenderer m_BackgroundGiftSprite;
        public bool ShouldHideSpinButton = true;

        public bool shouldHideSpinButton
        {
            get
            {
                return ShouldHideSpinButton;
            }
        }
        public bool shouldSetPosition = true;


        private void Awake()
        {
            this.gameObject.SetActive(false);

            freeSpinsText = freeSpinsTextObject.GetComponent<ITextComponent>();
        }

        public void setPosition(Vector3 position)
        {
            if (shouldSetPosition)
            {
                this.gameObject.transform.position = position;
            }
        }

        public void playAddedFreeSpinsAnimation(int freeSpins, string machineTag, bool isGift)
        {
            if(freeSpins>0){
            RetriggerAnimationScreen.Consturct(freeSpins, freeSpinsText.gameObject, machineTag);
            }

            // The background variant is set even when freeSpins is zero or less. Both last-spin
            // markers are cleared here, whatever the count.
            m_BackgroundGiftSprite.gameObject.SetActive(isGift);
            m_BackgroundSprite.gameObject.SetActive(!isGift);
            m_LastSpinGiftSprite.gameObject.SetActive(false);
            lastSpinObject.SetActive(false);
        }

        public bool isFreeSpinsContainerActive
        {
            get
            {
                return this.gameObject.activeInHierarchy;
            }
        }



        public void setFreeSpins(int freeSpins, bool isGift)
        {
            
            // Exactly one remaining spin shows one last-spin marker, the gift one when isGift is
            // true and the plain one otherwise. Any other count hides both.
            if (freeSpins == 1)
            {
                lastSpinObject.SetActive(!isGift);
                m_LastSpinGiftSprite.gameObject.SetActive(isGift);
            }
            else
            {
                m_LastSpinGiftSprite.gameObject.SetActive(false);
                lastSpinObject.SetActive(false);
            }

            // A count of zero or less hides the whole container after the markers have already
            // been cleared.
            if (0 < freeSpins)
            {
               

                this.gameObject.SetActive(true);
                // The two backgrounds are toggled together, so exactly one of them is active while
                // the container is shown.
                m_BackgroundSprite.gameObject.SetActive(!isGift);
                m_BackgroundGiftSprite.gameObject.SetActive(isGift);
                freeSpinsText.text = freeSpins.ToString();
            }
            else
            {

                this.gameObject.SetActive(false);
            }


        }

    }
}
