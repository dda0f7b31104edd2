/*
 * Gives symbol-collect-bar side experiences a Unity component base in which nearly every
 * ISideExperienceDisplayer member has an empty or fixed default, so a subclass implements only
 * init and overrides the hooks it uses. Init runs the subclass setup and returns the same
 * component as the interface. By default a win is closed at once with no gain and only
 * SYMBOL_SIDEBAR_WIN wins are claimed. Also by default no exit prompt, stage data or screen queue
 * is offered, and quick spin and stop spin are never blocked.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public abstract class AbstractSymbolCollectBarDisplayer : MonoBehaviour, ISideExperienceDisplayer
    {

        /// <summary>
        /// Subclass setup with the machine settings; Init calls it each time before returning this
        /// component.
        /// </summary>
        protected abstract void init(MachineSettings settings);

        public ISideExperienceDisplayer Init(MachineSettings settings)
        {
            init(settings);
            return this;
        }
        public virtual void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
        {
            
        }
        public virtual void SetOnDisplayWinGain(Action<long> onWinGain)
        {
            
        }
        public virtual void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
        {
            // Reports the win as finished right away with a gain of 0, and synchronously, so a
            // caller waiting on onWinEnd continues even when a subclass adds no display.
            onWinEnd(0);

        }
        public virtual void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
        {
            
        }
        public virtual void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
        {
            
        }
        public virtual void DisplaySideExperienceOnSpinEnd()
        {
            
        }
        public virtual void DisplayInitialState(ResultSet spinResult)
        {

        }
        /// <summary>
        /// This overload is not virtual, so subclasses cannot change it; it does nothing with the
        /// composite set.
        /// </summary>
        public void DisplayInitialState(CompositeResultSet compResultSet)
        {
        }
        public virtual bool hasSideExperienceToDisplay(IWin win)
        {
            // The direct cast requires win to implement ISideExperienceWin; any other type throws
            // InvalidCastException here.
            ISideExperienceWin sideExperienceWin = (ISideExperienceWin)win;
            if(sideExperienceWin.getSideWinType() == SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN)
            {
                return true;
            }
            return false;
        }

        public virtual bool shouldPromptProgressLossOnExit()
        {
            return false;
        }
        public virtual IStageData getStageDataByContext(MachineStageDataContext context)
        {
            return null;
        }

        public virtual void OnMachineExit()
        {
        }

        public virtual void onBetUpPressed()
        {

        }
        public virtual void onBetDownPressed()
        {

        }
        public virtual void onMaxBetPressed()
        {
            
        }
        public virtual void OnAutoSpinStatusChanged(bool isAutoSpinOn)
        {
            
        }

        /// <summary>
        /// The getter returns null and the setter discards the value unless a subclass overrides
        /// the property.
        /// </summary>
        public virtual Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue { get { return null; } set { } }
        public virtual bool shouldDisableQuickSpin { get { return false; } }
        public virtual bool shouldDisableStopSpin { get { return false; } }
    }
}
