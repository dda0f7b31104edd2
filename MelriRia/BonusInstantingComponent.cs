/*
 * When the object starts, it loads the bonus prefab for machineTag, instantiates it and starts the
 * bonus at once with instructions turned off, passing on the tag and the lowest denomination.
 */
using UnityEngine;

namespace MelriRia
{
    //class for instantly running a given bonus
    public class BonusInstantingComponent : MonoBehaviour
    {
        public string machineTag;
        public int win;
        public int LOWEST_BONUS_DENOMINATION;

        // Use this for initialization
        void Start()
        {
            var bonusPrefab = ResourceManager.sharedManager.LoadPrefab("bonus", machineTag);
            var bonusObject = GameObject.Instantiate(bonusPrefab);
            var bonusGame = bonusObject.GetComponent<AbstractBonus>();
            var bonusComponentUIScreen = bonusObject.GetComponent<Screen>();
            bonusGame.ShouldShowInstructions = false;
            bonusGame.SetResourceRequestTag(machineTag);
            bonusGame.SetBonusDenominator(LOWEST_BONUS_DENOMINATION);
            // The completion callback ignores the amount won, so nothing happens after the bonus
            // ends.
            bonusGame.StartBonus(win, (winAmount) => { });
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
