/*
 * Offers a regular box and a quick box, each drawing from its own enum of bonus names. A click
 * picks a random name at once, spins icons on that box, then downloads the bundle of the same name
 * and starts the bonus inside it. The child bonus gets this bonus's score amount and a Close
 * callback that unloads the bundle and passes the win to the onBonusEnd saved in StartBonus. This
 * screen closes shortly after the child starts. A failed download shows a dialog whose button
 * retries it. BonusSelectionBox handles the spin; the result is fixed before the spin starts, so
 * stopping only shortens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class BonanzaBonusSelectionScreen : AbstractBonus {

        public BonusSelectionBox regularBonusBox;
        public BonusSelectionBox quickBonusBox;

        public AudioClip BackgroundMusic;


        public AudioClip bonusIconSwitchSound;
        public AudioClip openChestSound;
        public AudioClip bonusSelectedSound;




        Screen screen;
        /// <summary>
        /// Saved in StartBonus and passed on, through Close, to the child bonus.
        /// </summary>
        private Action<int> onBonusEnd;
        private int scoreAmount;
        /// <summary>
        /// Set in openBonus so Close can unload the matching bundle.
        /// </summary>
        private string pickedBonusName;

        void Awake() {
            screen = GetComponent<Screen>();
        }

        void Start() {
            positionBonuses();
            setEnabled(true);
            SoundManager.sharedManager().crossInBackgroundMusic(BackgroundMusic);
        }

        private void positionBonuses() {
        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            this.onBonusEnd = onBonusEnd;
            this.scoreAmount = scoreAmount;

            // The boxes can be clicked once Start enables them. These handlers make a click do
            // something.
            regularBonusBox.boxButton.OnClick += onRegularBonusClicked;
            quickBonusBox.boxButton.OnClick += onQuickBonusBoxClicked;
        }


        void onRegularBonusClicked() {
            // Disabling both boxes allows only one pick.
            setEnabled(false);
            SoundManager.sharedManager().playEffect(openChestSound);
            List<string> names = new List<string>();
            foreach (REGULAR_BONANZA_BONUS bonus in Enum.GetValues(typeof(REGULAR_BONANZA_BONUS))) {
                names.Add(bonus.ToString());
            }
            // The integer Range excludes its maximum, so each enum name is equally likely. An
            // empty enum would throw.
            string resultBonus = names[UnityEngine.Random.Range(0, names.Count)];
            regularBonusBox.startRandomSpin(names, resultBonus, bonusIconSwitchSound, openChestSound, delegate ()
            {
                openBonus(resultBonus);
            });
        }

        void onQuickBonusBoxClicked() {
            setEnabled(false);
            SoundManager.sharedManager().playEffect(openChestSound);
            List<string> names = new List<string>();
            foreach (QUICK_BONANZA_BONUS bonus in Enum.GetValues(typeof(QUICK_BONANZA_BONUS))) {
                names.Add(bonus.ToString());
            }
            string resultBonus = names[UnityEngine.Random.Range(0, names.Count)];
            quickBonusBox.startRandomSpin(names, resultBonus, bonusIconSwitchSound, openChestSound, delegate () {
                openBonus(resultBonus);
            });
        }

        private void Close(int win) {
            AssetBundleManager.instance.UnloadAssetBundle(pickedBonusName);
            if (onBonusEnd != null)
                onBonusEnd(win);
        }

        void openBonus(string bonusName) {
            pickedBonusName = bonusName;
            int numberOfUpdates = 0;
            // The loader appears only on the third progress update, and percentages show from the
            // fourth. For example, progress 0.42 shows "42%". A download that finishes in fewer
            // updates never shows the loader.
            AssetBundleManager.instance.DownloadAssetBundle(bonusName, delegate(float progress) {
                //Get info about how much was downloaded
                numberOfUpdates++;
                if (numberOfUpdates == 3) {
                    LoadingManager.instance.startLoading(60, "Loading...");
                } else if (numberOfUpdates > 3) {
                    LoadingManager.instance.SetLoadingScreneText((int)(progress * 100) + "%");
                }
            },delegate() {
                LoadingManager.instance.stopLoading();
                StartCoroutine(onOpenBonusSuccess(bonusName));

            },delegate() {
                LoadingManager.instance.stopLoading();
                onOpenBonusFailed(bonusName);
            });
        }

        IEnumerator onOpenBonusSuccess(string bonusName) {
            // The bonus name serves as both the bundle name and the prefab name.
            GameObject bonusPrefab = ResourceManager.sharedManager.LoadPrefab(bonusName,bonusName);
            GameObject bonusObject = Instantiate(bonusPrefab) as GameObject;
            IBonus bonus = bonusObject.GetComponent<AbstractBonus>() as IBonus;
            bonus.ShouldShowInstructions = ShouldShowInstructions;
            bonus.SetResourceRequestTag(resourceRequestTag);
            bonus.SetBonusDenominator(LOWEST_BONUS_DENOMINATOR);
            // Close becomes the child's end callback, so the child's win reaches onBonusEnd only
            // after the bundle is unloaded.
            bonus.StartBonus(scoreAmount, Close);
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic(); //We call this from here because we want the bonus music to play while the screen is closing
            yield return new WaitForSeconds (0.1f);
            screen.Close();
        }

        void onOpenBonusFailed(string bonusName) {
            Dialog retryDialog = DialogManager.sharedManager().displayAlert("Could Not Load Bonus", "Please check your internet connection", "Try Again", resourceRequestTag);
            retryDialog.onButton1Press = delegate() {
                // The retry restarts openBonus with a fresh update counter.
                openBonus(bonusName);
            };
        }

        private void setEnabled(bool isEnabled) {
            regularBonusBox.boxButton.enabled = isEnabled;
            quickBonusBox.boxButton.enabled = isEnabled;
        }
    }

    public class BonusSelectionBox : MonoBehaviour {
        public float intervalBetweenImages = 0.1f;

        public BONUS_BOX_TYPE boxType;
        public tk2dUIItem boxButton;
        public tk2dUIItem stopButton;

        public tk2dSprite gameIconSprite;
        public tk2dSprite boxSprite;

        /// <summary>
        /// Set by the stop button and never reset here, so a box spins to completion only once.
        /// </summary>
        bool wasStopped = false;

        void Awake() {
            // The stop button is activated and then hidden again, so it stays hidden until
            // startRandomSpin shows it. The box starts on its "<boxType>_box-Closed" sprite.
            gameIconSprite.gameObject.SetActive(false);
            stopButton.gameObject.SetActive(true);
            boxSprite.SetSprite(getBoxStringForBoxType(false));
            stopButton.gameObject.SetActive(false);
            stopButton.OnClick += () => {
                wasStopped = true;
                stopButton.enabled = false;
            };
        }


        public void startRandomSpin(List<string> bonusesNames, string resultBonusName, AudioClip switchIconSound, AudioClip BonusSelectedSound, Action OnComplete)
        {
            boxSprite.SetSprite(getBoxStringForBoxType(true));
            stopButton.gameObject.SetActive(true);
            StartCoroutine(randomSpinRoutine(bonusesNames, resultBonusName, switchIconSound, BonusSelectedSound, OnComplete));
        }

        private IEnumerator randomSpinRoutine(List<string> bonusesNames, string resultBonusName, AudioClip switchIconSound, AudioClip BonusSelectedSound, Action OnComplete) {
            stopButton.gameObject.SetActive (true);
            string spriteName = getIconStringForBonus(bonusesNames[UnityEngine.Random.Range(0, bonusesNames.Count)]);
            gameIconSprite.SetSprite(spriteName);
            gameIconSprite.gameObject.SetActive(true);
            yield return new WaitForSeconds(intervalBetweenImages);
            // With a single name the loop is skipped; otherwise the do-while below could never
            // find a different sprite.
            while (!wasStopped && bonusesNames.Count > 1) {
                SoundManager.sharedManager().playEffect(switchIconSound);
                string newSpriteName;
                // Redraws until the icon differs from the current one, so each tick changes the
                // picture.
                do {
                    newSpriteName = getIconStringForBonus(bonusesNames[UnityEngine.Random.Range(0, bonusesNames.Count)]);
                } while(newSpriteName.Equals(spriteName));
                spriteName = newSpriteName;
                gameIconSprite.SetSprite(spriteName);
                yield return new WaitForSeconds(intervalBetweenImages);
            }
            // Always lands on the preset result, whatever icon was showing when the player pressed
            // stop.
            gameIconSprite.SetSprite(getIconStringForBonus(resultBonusName));
            SoundManager.sharedManager().playEffect(BonusSelectedSound);
            yield return new WaitForSeconds(1f);
            if (OnComplete != null)
                OnComplete();
        }

        private string getIconStringForBonus(string bonusName) {
            return string.Format("{0}_BonusIcon",bonusName);
        }

        private string getBoxStringForBoxType(bool isOpen) {
            string openString = isOpen ? "Opened" : "Closed";
            return string.Format("{0}_box-{1}", boxType.ToString(), openString);
        }


    }
}
