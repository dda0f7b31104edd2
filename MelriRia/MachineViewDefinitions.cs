/*
 * Holds the delegate types for machine view callbacks, which receive a spin result, a win with its
 * view, or the view alone. Only the next-spin request returns a spin result, built from the given
 * MachineView.
 */
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using MelriRia;

namespace MelriRia
{
    public class MachineViewDefinitions
    {
        public delegate void winCallback( IWin win, IMachineView machineView );
        public delegate void spinStartCallback( ISpinResult spinResult );
        public delegate void OnDisplayResult( ISpinResult spinResult );
        public delegate void spinEndCallback( IMachineView machineView );
        public delegate void OnStopSpinAvailable();
        public delegate void OnSpinAnimationEnd();
        public delegate ISpinResult OnNextSpinRequest( MachineView machineView );
    }
}
