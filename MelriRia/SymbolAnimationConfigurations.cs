/*
 * Inspector-editable list of symbol animation events, plus an interrupt flag and a threshold that
 * defaults to 0.5.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolAnimationConfigurations : MonoBehaviour
    {
       
        public List<SymbolAnimationEvents> SymbolAnimationEventsList = new List<SymbolAnimationEvents>();
        public bool canInterruptAnimation = false;
        public float interruptTimeThreshold = 0.5f;
    }
}
