/*
 * Passes machine view events on to a list of side experience displayers built from the settings
 * and data pack, calling each displayer in list order. Displayers added through addStageData join
 * the same list and get every later event. Queries combine the answers: a progress-loss prompt is
 * needed if any displayer wants one, and exit stage data comes from the first displayer that
 * returns some.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using SimpleJSON;


namespace MelriRia
{
    public class SideExperienceDisplayHandler : ISideExperienceDisplayHandler
    {

        private List<ISideExperienceDisplayer> sideExperienceDisplayers;

        public SideExperienceDisplayHandler( IMachineView view, MachineSettings settings, SideExperienceDisplayersManager.sideExperienceDisplayersDataPack dataPack )
        {
            // The manager builds the list, and every handler iterates it, so it must not be null.
            sideExperienceDisplayers = SideExperienceDisplayersManager.setSideExperiences( settings, dataPack );
        }

        public void displayInitialState( ResultSet resultSet )
        {
            foreach( ISideExperienceDisplayer sideExpDisplayer in sideExperienceDisplayers )
            {
                sideExpDisplayer.DisplayInitialState( resultSet );
            }
        }

        /// <summary>
        /// This composite overload does nothing; only the ResultSet overload reaches the
        /// displayers.
        /// </summary>
        public void displayInitialState( CompositeResultSet resultSet )
        {

        }

        /// <summary>
        /// The displayer is appended at the end, so it gets every later event after the existing
        /// displayers.
        /// </summary>
        public void addStageData( ISideExperienceDisplayer sideExperienceDisplayer )
        {
            sideExperienceDisplayers.Add( sideExperienceDisplayer );
        }

        public void handleSpinEnd()
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.DisplaySideExperienceOnSpinEnd();
            }
        }

        public void handleAutoSpin( bool isAutoSpinOn )
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.OnAutoSpinStatusChanged( isAutoSpinOn );
            }
        }

        public void handleBetDownPressed()
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.onBetDownPressed();
            }
        }

        public void handleBetUpPressed()
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.onBetUpPressed();
            }
        }

        public void handleMaxBetPressed()
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.onMaxBetPressed();
            }
        }

        /// <summary>
        /// Keeps asking after the first true answer, so every displayer's
        /// shouldPromptProgressLossOnExit still runs.
        /// </summary>
        public bool shouldPromptProgressLoss()
        {
            bool retPromptProgressLoss = false;

            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                if( sideExperienceDisplayer.shouldPromptProgressLossOnExit() )
                    retPromptProgressLoss = true;
            }

            return retPromptProgressLoss;
        }

        public void handleMachineExit()
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.OnMachineExit();
            }
        }

        /// <summary>
        /// Only one displayer may answer. Later non-null answers are dropped with an error, and the
        /// result is the first answer, or null if none answers.
        /// </summary>
        public IStageData handleExitStageData()
        {
            IStageData retSet = null;
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                IStageData tempSet = sideExperienceDisplayer.getStageDataByContext( MachineStageDataContext.EXIT_MACHINE );
                if( tempSet != null )
                {
                    if( retSet == null )
                    {
                        retSet = tempSet;
                    }
                    else
                    {
                        LogManager.sharedManager.LogError( "Stage Response is already taken by a different SideExperience, we currently only support singular response" );
                    }
                }

            }
            return retSet;
        }

        public void handleSpinStart( ISpinResult spinResult )
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.DisplaySideExperienceOnSpinStart( spinResult );
            }
        }

        /// <summary>
        /// Each displayer's flags are read right after its follow-up display call. A callback can
        /// run several times, once for each displayer that sets its flag.
        /// </summary>
        public void handleNextSpinRequest( ISpinResult spinResult, Action shouldDisableQuickspin, Action shouldDisableStopSpin )
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                sideExperienceDisplayer.DisplaySideExperienceOnFollowUpSpin( spinResult );

                if( sideExperienceDisplayer.shouldDisableQuickSpin )
                {
                    shouldDisableQuickspin();
                }
                if( sideExperienceDisplayer.shouldDisableStopSpin )
                {
                    shouldDisableStopSpin();
                }
            }
        }

        /// <summary>
        /// The caller supplies what happens for each displayer; this method only sets the order and
        /// passes the view along.
        /// </summary>
        public void handleWin( IMachineView view, Action<ISideExperienceDisplayer, IMachineView> winAction )
        {
            foreach( ISideExperienceDisplayer sideExperienceDisplayer in sideExperienceDisplayers )
            {
                winAction( sideExperienceDisplayer, view );
            }
        }

    }
}
