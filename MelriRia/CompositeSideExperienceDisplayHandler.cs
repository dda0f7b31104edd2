/*
 * Fans machine events out to the side-experience displayers of a composite machine. The
 * constructor builds one displayer list per child view from that view's settings entry, chosen by
 * machineViewID, plus one list for the composite view from the top-level settings. Each list is
 * keyed by its view. Most handlers pass a delegate to runActionOnDict, which runs it over every
 * list. The composite initial state, wins, exit prompt and exit stage data instead pick out lists
 * or combine answers across them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace MelriRia {

    public class CompositeSideExperienceDisplayHandler: ISideExperienceDisplayHandler {
        Dictionary<IMachineView, List<ISideExperienceDisplayer>> viewToExperiencesListDict = new Dictionary<IMachineView, List<ISideExperienceDisplayer>> ();
        public CompositeSideExperienceDisplayHandler (IMachineView view, MachineSettings settings, SideExperienceDisplayersManager.sideExperienceDisplayersDataPack dataPack) {
            // The view must be a CompositeMachineView and each child a MachineView, since both
            // cast results are dereferenced; Dictionary.Add throws if a view appears twice.
            foreach (IMachineView item in (view as CompositeMachineView).getMachineViews ()) {
                viewToExperiencesListDict.Add (item, SideExperienceDisplayersManager.setSideExperiences (settings.MACHINE_SETTINGS_LIST[((item as MachineView).machineViewID)], dataPack));
            }
            viewToExperiencesListDict.Add (view, SideExperienceDisplayersManager.setSideExperiences (settings, dataPack));
        }

        public void displayInitialState (ResultSet resultSet) {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> sideExperienceDisplayers) {
                foreach (ISideExperienceDisplayer disaplyer in sideExperienceDisplayers) {
                    disaplyer.DisplayInitialState (resultSet);
                }
            });
        }

        /// <summary>
        /// Only the composite view's list receives the composite result set; the type check is
        /// exact, so child views' displayers are skipped.
        /// </summary>
        public void displayInitialState (CompositeResultSet resultSet) {
            foreach (IMachineView view in viewToExperiencesListDict.Keys) {
                if (view.GetType () == typeof (CompositeMachineView)) {

                    foreach (ISideExperienceDisplayer disaplyer in viewToExperiencesListDict[view]) {
                        disaplyer.DisplayInitialState (resultSet);
                    }
                }
            }
        }

        /// <summary>
        /// The same displayer is appended to every view's list, so each broadcast through
        /// runActionOnDict reaches it once per view.
        /// </summary>
        public void addStageData (ISideExperienceDisplayer sideExperienceDisplayer) {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> sideExperienceDisplayers) {
                sideExperienceDisplayers.Add (sideExperienceDisplayer);
            });
        }

        public void handleSpinEnd () {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.DisplaySideExperienceOnSpinEnd ();
                }
            });
        }

        public void handleAutoSpin (bool isAutoSpinOn) {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.OnAutoSpinStatusChanged (isAutoSpinOn);
                }
            });
        }

        public void handleBetDownPressed () {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.onBetDownPressed ();
                }
            });
        }

        public void handleBetUpPressed () {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.onBetUpPressed ();
                }
            });
        }

        public void handleMaxBetPressed () {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.onMaxBetPressed ();
                }
            });
        }

        public bool shouldPromptProgressLoss () {
            bool shouldPromptProgressLoss = false;
            // Scanning continues after a match, so every displayer's
            // shouldPromptProgressLossOnExit is called; the result is true if any returns true and
            // false when there are no displayers.
            foreach (var key in viewToExperiencesListDict.Keys) {
                foreach (ISideExperienceDisplayer displayer in viewToExperiencesListDict[key]) {
                    if (displayer.shouldPromptProgressLossOnExit ()) {
                        shouldPromptProgressLoss = true;
                    }
                }
            }
            return shouldPromptProgressLoss;
        }

        public void handleMachineExit () {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.OnMachineExit ();
                }
            });
        }
        public IStageData handleExitStageData () {
            IStageData displayerResponse = null;
            IStageData firstResponse = null;
            // At most one EXIT_MACHINE stage data is kept: the first non-null answer in
            // enumeration order wins, and each later non-null answer is logged as an error and
            // dropped; the result is null when none answers.
            foreach (var key in viewToExperiencesListDict.Keys) {

                foreach (ISideExperienceDisplayer displayer in viewToExperiencesListDict[key]) {
                    displayerResponse = displayer.getStageDataByContext (MachineStageDataContext.EXIT_MACHINE);
                    if (displayerResponse != null) {
                        if (firstResponse == null) {
                            firstResponse = displayerResponse;
                        } else {
                            LogManager.sharedManager.LogError ("Stage Response is already taken by a different SideExperience, we currently only support singular response");
                        }
                    }
                }
            }
            return firstResponse;
        }
        public void handleSpinStart (ISpinResult spinResult) {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.DisplaySideExperienceOnSpinStart (spinResult);
                }
            });
        }

        public void handleNextSpinRequest (ISpinResult spinResult, Action shouldDisableQuickspin, Action shouldDisableStopSpin) {
            runActionOnDict (delegate (List<ISideExperienceDisplayer> displayers) {
                // Each displayer that asks to disable quick spin or stop spin calls the matching
                // action, so one request can run either action several times.
                foreach (ISideExperienceDisplayer disaplyer in displayers) {
                    disaplyer.DisplaySideExperienceOnFollowUpSpin (spinResult);
                    if (disaplyer.shouldDisableQuickSpin) {
                        shouldDisableQuickspin ();
                    }
                    if (disaplyer.shouldDisableStopSpin) {
                        shouldDisableStopSpin ();
                    }
                }
            });
        }

        public void handleWin (IMachineView machineView, Action<ISideExperienceDisplayer, IMachineView> winAction) {
            foreach (var key in viewToExperiencesListDict.Keys) {
                // On the interface type, == compares references, so only the list stored under
                // this exact view object gets winAction.
                if (key == machineView) {
                    foreach (ISideExperienceDisplayer displayer in viewToExperiencesListDict[key]) {
                        winAction (displayer, key);
                    }

                }
            }
        }
        /// <summary>
        /// This is the shared loop for the broadcast handlers; an action that added or removed
        /// views would break the key enumeration, while adding to a list, as addStageData does,
        /// leaves the dictionary itself unchanged.
        /// </summary>
        void runActionOnDict (Action<List<ISideExperienceDisplayer>> displayersAction) {
            foreach (var key in viewToExperiencesListDict.Keys) {
                displayersAction (viewToExperiencesListDict[key]);
            }
        }
    }
}
