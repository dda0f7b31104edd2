/*
 * Drives a pick-a-tile bonus screen row by row. startBonus wires tile clicks and, once a
 * start-button pulse ends, arms the start button; onStartClick fades the intro and launches
 * runGameLoop. The loop lights the row selector, enables one five-tile row, waits until
 * onTileClick clears waitingForPlayerAction, then reveals the pick through showTileRoutine before
 * moving up a row. At the end it sums rewardsList and shows a summary screen, whose collect button
 * closes it and calls the onBonusEnd callback given to startBonus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;

using UnityEngine;

namespace MelriRia
{
    public class GoldenTreasureBonus : MonoBehaviour
    {
        public GoldenTreasureBonusTile[] tilesArray;

        public Color targetSelectorColor;

        /// <summary>
        /// Distance the selector moves up for each row after the first.
        /// </summary>
        public float yValueToMove = 102.5f;

        public tk2dUIItem startButton;

        bool isBonusRunning = false;

        Action onBonusEndAction;

        public GameObject lineSelector;
        Material lineSelectorMat;

        /// <summary>
        /// Set by runGameLoop before each pick and cleared by onTileClick; the loop polls it once
        /// per frame.
        /// </summary>
        private bool waitingForPlayerAction = false;

        private GoldenTreasureBonusTile chosenTile;

        List<int> rewardsList;

        private bool useMultiplier;
        private int bonusMultiplier = 1;
        private long averageBet;

        public GameObject introLayer;
        public GameObject introLayerMultiplier;
        public GameObject introLayerNoMultiplier;
        public GameObject summaryScreenPrefab;

        public AudioClip pickWithWinSound;
        public AudioClip pickWithLoseSound;
        public AudioClip pickWithMultiplierSound;

        public AudioClip backgroundMusic;
        public AudioClip winScreenStartSound;

        /// <summary>
        /// Must run before the start button is pressed, since it fetches lineSelectorMat and stores
        /// the rewardsList that the game loop reads.
        /// </summary>
        public void startBonus(bool hasMultiplier, Action onBonusEnd, List<int> rewards, int multiplier, long averageBonusBet)
        {
            SoundManager.sharedManager().crossInBackgroundMusic(backgroundMusic);

            averageBet = averageBonusBet;
            useMultiplier = hasMultiplier;

            bonusMultiplier = multiplier;

            // Renderer.material returns a per-renderer copy, which OnDestroy destroys.
            lineSelectorMat = lineSelector.GetComponent<Renderer>().material;

            onBonusEndAction = onBonusEnd;

            foreach (GoldenTreasureBonusTile tile in tilesArray)
            {
                tile.onTileClick += onTileClick;
            }

            rewardsList = rewards;

            disableBoardButtons();

            GoTweenChain pulseChain = new GoTweenChain()
                .append(startButton.gameObject.transform.scaleTo(0.3f, new Vector3(1.1f, 1.1f, 1), false))
                .append(startButton.gameObject.transform.scaleTo(0.05f, Vector3.one, false));

            // The start handler is attached only after the pulse ends, so clicks during the pulse
            // do nothing.
            pulseChain.setOnCompleteHandler((AbstractGoTween tween) =>
            {
                startButton.OnClick += onStartClick;
            });

            pulseChain.play();
        }

        public void setTitle(bool hasMultiplier)
        {
            introLayerMultiplier.SetActive(hasMultiplier);
            introLayerNoMultiplier.SetActive(!hasMultiplier);

        }

        void onStartClick()
        {
            // Disabling the button stops repeat clicks from starting a second loop.
            startButton.enabled = false;

            Tools.fadeOutRecursively(introLayer.transform, 0.4f, 0,
                () =>
                {
                    introLayer.SetActive(false);
                });

            StartCoroutine(runGameLoop());
        }

        public IEnumerator runGameLoop()
        {
            isBonusRunning = true;

            // Set once the last reward row has been shown; the next pick then reveals the end tile
            // instead of a reward.
            bool shouldEndBonusNextChoice = false;

            int currentRow = 0;

            while (isBonusRunning)
            {
                yield return StartCoroutine(changeSelectorState(false));

                if (currentRow != 0)
                {
                    // The selector starts at row 0, so it moves only from row 1 on.
                    lineSelector.transform.localPosition += new Vector3(0f, yValueToMove, 0f);
                }

                yield return StartCoroutine(changeSelectorState(true));

                waitingForPlayerAction = true;

                enableCurrentRow(currentRow);

                while (waitingForPlayerAction)
                    yield return new WaitForEndOfFrame();

                yield return StartCoroutine(showTileRoutine(currentRow, shouldEndBonusNextChoice));

                // With three rewards, rows 0 to 2 show rewards, row 2 sets the flag, row 3 shows
                // the end tile and the loop stops; with six rewards, row 5 stops the loop after
                // its reward and no end tile appears.
                if (currentRow == rewardsList.Count - 1)
                {
                    if (currentRow == 5)
                    {
                        isBonusRunning = false;
                    }
                    else
                    {
                        shouldEndBonusNextChoice = true;
                        currentRow++;
                    }
                }
                else
                {
                    if (shouldEndBonusNextChoice)
                    {
                        isBonusRunning = false;
                    }
                    currentRow++;
                }
            }

            yield return new WaitForSeconds(2f);

            GameObject summaryScreen = Instantiate(summaryScreenPrefab) as GameObject;

            long totalReward = 0;

            // Rewards 3, 5 and 2 with multiplier 2 and average bet 50 give a summary win of 10 × 2
            // × 50 = 1000.
            foreach (int r in rewardsList)
            {
                totalReward += r;
            }

            SoundManager.sharedManager().StopSecondryBackgroundMusic();

            SoundManager.sharedManager().playEffect(winScreenStartSound);

            // Without a multiplier the summary gets 0 as its multiplier and the total is scaled by
            // the average bet only.
            if (useMultiplier)
                summaryScreen.GetComponent<NightOfTheWolfBonusSummary>().runSummary(bonusMultiplier, totalReward, totalReward * bonusMultiplier * averageBet, averageBet);
            else
                summaryScreen.GetComponent<NightOfTheWolfBonusSummary>().runSummary(0, totalReward, totalReward * averageBet, averageBet);


            // Collect closes the summary screen, handing Close onSummaryCollect, which calls the
            // bonus end callback.
            summaryScreen.GetComponent<NightOfTheWolfBonusSummary>().collect.OnClick += () =>
            {
                summaryScreen.GetComponent<Screen>().Close(onSummaryCollect);
            };       
        }

        /// <summary>
        /// Tweens the selector tint to the highlight colour or black, then waits the same 0.35 s so
        /// callers resume once the tween ends.
        /// </summary>
        IEnumerator changeSelectorState(bool isOn)
        {
            if (isOn)
                Go.to(lineSelectorMat, 0.35f, new GoTweenConfig().materialColor(targetSelectorColor, "_TintColor"));
            else
                Go.to(lineSelectorMat, 0.35f, new GoTweenConfig().materialColor(Color.black, "_TintColor"));

            yield return new WaitForSeconds(0.35f);
        }

        void onTileClick(GoldenTreasureBonusTile tile)
        {
            // Disabling every tile at once lets only the first click in a row count.
            disableBoardButtons();

            chosenTile = tile;

            waitingForPlayerAction = false;
        }

        void enableCurrentRow(int currentRow)
        {
            disableBoardButtons();

            for (int i = 0; i < 5; i++)
            {
                // Tiles are laid out five per row in order, so row 2 uses tiles 10 to 14.
                tilesArray[currentRow * 5 + i].enableTile();
            }
        }

        void disableBoardButtons()
        {
            for (int i = 0; i < tilesArray.Length; i++)
            {
                tilesArray[i].disableTile();
            }
        }

        IEnumerator showTileRoutine(int currentRow, bool shouldEndBonusNow)
        {
            // The end pick shows the multiplier when one applies, otherwise the lose tile; any
            // other pick shows that row's entry from rewardsList.
            if (shouldEndBonusNow)
            {
                if (useMultiplier)
                {
                    SoundManager.sharedManager().playEffect(pickWithMultiplierSound);
                    yield return StartCoroutine(chosenTile.showEndTileMultiplier(bonusMultiplier));
                }
                else
                {
                    //lose
                    SoundManager.sharedManager().playEffect(pickWithLoseSound);
                    yield return StartCoroutine(chosenTile.showEndBonusNonMultiplier());
                }
            }
            else
            {
                SoundManager.sharedManager().playEffect(pickWithWinSound);
                yield return StartCoroutine(chosenTile.showTileWin(rewardsList[currentRow]));
            }
        }

        void OnDestroy()
        {
            Destroy(lineSelectorMat);
        }

        void onSummaryCollect()
        {
            // The null check lets the bonus end without a callback.
            if (onBonusEndAction != null)
            {
                onBonusEndAction();
            }
        }
    }
}
