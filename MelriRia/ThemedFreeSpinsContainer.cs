/*
 * Shows how many free spins remain, using a text component found on an assigned child object. The
 * container deactivates itself in Awake and becomes visible only while setFreeSpins receives a
 * positive count. Extra spins trigger a retrigger animation anchored to the text.
 */
using UnityEngine;
using MelriRia;


namespace MelriRia
{
    public class ThemedFreeSpinsContainer : MonoBehaviour, IFreeSpinsContainer
    {

        public GameObject freeSpinsTextObject;


        private ITextComponent freeSpinsText;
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
            // Starts hidden; setFreeSpins with a count above zero is what shows it.
            this.gameObject.SetActive(false);

            // freeSpinsTextObject must carry an ITextComponent, because every later text update
            // goes through this reference.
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
            // Zero or negative additions play no animation. isGift has no effect in this
            // container.
            if(freeSpins>0){
            RetriggerAnimationScreen.Consturct(freeSpins, freeSpinsText.gameObject, machineTag);
            }
        }
        public void setFreeSpins(int freeSpins, bool isGift)
        {
       
            if (0 < freeSpins)
            {
                this.gameObject.SetActive(true);
                freeSpinsText.text = freeSpins.ToString();
            }
            else
            {

                this.gameObject.SetActive(false);
            }


        }

        public bool isFreeSpinsContainerActive
        {
            get
            {
                // Reports false when this object or any parent is inactive.
                return this.gameObject.activeInHierarchy;
            }
        }



    }
}
