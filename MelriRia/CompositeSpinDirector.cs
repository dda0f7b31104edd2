/*
 * Plays the composite machine's end-of-spin sequence as Unity coroutines: side-experience wins,
 * then the big win, then the level-up, with a pause spot before each stage. onEndSpinRoutine holds
 * the calling composite view paused under its own key while runWinRoutine runs. Pause and Continue
 * keep a set of keys, and PauseRoutine waits while any remain. A handler of onPauseSpot can
 * therefore call Pause to hold the sequence until the matching Continue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {

    public class CompositeSpinDirector: MonoBehaviour {
        public delegate void winCallBack (IWin win);
        public event winCallBack onWinCallBack;
        List<string> currentPauseKeys = new List<string> ();
        public Action<ePauseSpotPosition, IMachineView> onPauseSpot { get; set; }
        List<ISideExperienceDirector> sideExperienceDirectors = new List<ISideExperienceDirector> ();
        bool wasPaused;
        IMachineView compositeView;
        public void construct (MachineSettings machineSettings, IMachineView view) {
            compositeView = view;
            // With the flag off no side-experience director exists, and runWinRoutine goes
            // straight to the big-win pause spot.
            if (machineSettings.data.sideExperiencesConfiguration.hasWildTunesSideExperience) {
                sideExperienceDirectors.Add (new WildTunesSideExperienceDirector ());
            }

        }

        public IEnumerator onEndSpinRoutine (ISpinResult compositeSpinResult, CompositeMachineView callerCompositeView) {
            callerCompositeView.Pause ("CompositeDirectorPause");
            yield return StartCoroutine (runWinRoutine (compositeSpinResult));
            callerCompositeView.Continue ("CompositeDirectorPause");
        }

        IEnumerator runWinRoutine (ISpinResult compositeSpinResult) {
            List<IWin> wins = new List<IWin> ();
            foreach (ISideExperienceDirector director in sideExperienceDirectors) {
                // Null wins are still listed but skipped below, as are all wins when nothing
                // subscribes to onWinCallBack.
                IWin oneWin = director.getExperienceWinAfterLines (compositeSpinResult);
                wins.Add (oneWin);
            }
            foreach (IWin experienceWin in wins) {
                if (experienceWin != null && onWinCallBack != null) {
                    onWinCallBack (experienceWin);
                    yield return PauseSpot (ePauseSpotPosition.SIDE_EXPERIENCE_WIN);

                }
            }
            yield return PauseSpot (ePauseSpotPosition.BEFORE_BIG_WIN);
            bool bigWinWasCalled = false;
            bool shouldDisplayBigWin = compositeSpinResult.bigWinType != BIG_WIN_TYPE.NONE;
            // The loop polls every 0.1 s while paused, fires the big win once, waits one second,
            // and ends on the next pass; the level-up loop works the same way.
            while (shouldDisplayBigWin) {
                if (wasPaused) {
                    yield return new WaitForSeconds (0.1f);
                } else if (bigWinWasCalled) {
                    shouldDisplayBigWin = false;
                } else {
                    BigWin bigwin = new BigWin (compositeSpinResult.winAmount, compositeSpinResult.bigWinType);
                    onWinCallBack (bigwin);
                    bigWinWasCalled = true;
                    yield return new WaitForSeconds (1);
                }
            }
            yield return PauseSpot (ePauseSpotPosition.BEFORE_LEVEL_UP);
            bool levelUpWasCalled = false;
            bool shouldCallLevelUp = compositeSpinResult.hasLevelUp;
            while (shouldCallLevelUp) {
                if (wasPaused) {
                    yield return new WaitForSeconds (0.1f);
                } else if (levelUpWasCalled) {
                    shouldCallLevelUp = false;
                } else {
                    onWinCallBack (new LevelUp (compositeSpinResult.levelUpAmount));
                    levelUpWasCalled = true;
                    yield return new WaitForSeconds (1);
                }
            }
            yield return PauseSpot (ePauseSpotPosition.BEFORE_SCATTER);
        }

        public Coroutine PauseSpot (ePauseSpotPosition pauseSpotPosition) {
            if (!wasPaused) {
                // The pause spot is announced only when not already paused, and the handler runs
                // before PauseRoutine starts, so a Pause call inside it makes the returned
                // coroutine wait.
                onPauseSpot (pauseSpotPosition, compositeView);
            }
           return StartCoroutine (PauseRoutine ());
        }
        public IEnumerator PauseRoutine () {
            while (wasPaused) {
                yield return new WaitForFixedUpdate ();
            }
        }

        public void Pause (string pauseKey) {
            // A key already held changes nothing, so one Continue releases it.
            if (!currentPauseKeys.Contains (pauseKey)) {
                currentPauseKeys.Add (pauseKey);
                wasPaused = true;
            }
        }

        public void Continue (string pauseKey) {
            // An unknown key is ignored, but an empty key set still clears wasPaused.
            if (currentPauseKeys.Contains (pauseKey)) {
                currentPauseKeys.Remove (pauseKey);
            }
            if (currentPauseKeys.Count == 0) {
                wasPaused = false;
            }
        }
    }
}
