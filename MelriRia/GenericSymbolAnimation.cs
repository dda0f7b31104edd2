/*
 * Plays a configured prefab effect on a group of symbols. Init must supply the machine settings,
 * and at least one symbol must be added through addUnderlyingSymbol before Unity calls Start.
 * Start looks up the animation settings by the first symbol's current sprite name and loads the
 * matching prefab. After that, an animation request returns a routine only when a prefab was
 * loaded and the event is listed in the settings' runOn array; otherwise it returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class GenericSymbolAnimation : MonoBehaviour, IAnimatedSymbol
    {
        private GameObject _animationObj;
        private List<Symbol> _underlyingSymbols = new List<Symbol>();
        private bool wasInstantiated;
        private string _resourceRequestString = string.Empty;
        private SymbolLineAnimationSettings m_AnimationSettings;
        private GameObject m_AnimationPrefab;
        private MachineSettings m_Settings;
        public GameObject AnimationGameObject { get; set;}

        public void Init(MachineSettings settings)
        {
            m_Settings = settings;
        }

        public AnimatedSymbolFactory.AnimatedSymbolType animationType {
            get {
               
                    return AnimatedSymbolFactory.AnimatedSymbolType.GENERIC;
                
            }
        }

        public Action<IAnimatedSymbol> onAnimatedSymbolSplit { get; set; }

        public List<Symbol> underlyingSymbols { get { return _underlyingSymbols; } private set { _underlyingSymbols = value; } }

        public Transform getTransform {
            get {
              
                    return gameObject.transform;
                
            }
        }

        public void Reset ()
        {
            
        }

        private void Start( )
        {
            // Only the first underlying symbol decides which effect is used, and an empty list
            // makes this index throw.
            string currentSpriteName = _underlyingSymbols[0].GetGraphicsNodeSpriteName();
            m_AnimationSettings = Array.Find(m_Settings.data.specialEffects.symbolLineAnimationsConfig.animations, m => m.itemIdentifier == currentSpriteName);
            if(m_AnimationSettings != null){
                // The prefab key is the sprite name plus the shared suffix. With no matching
                // settings entry nothing is loaded, and every later request returns null.
                string animationPrefabKey = currentSpriteName + SymbolLineAnimationsConfig.PREFAB_NAME_SUFFIX;
                m_AnimationPrefab = ResourceManager.sharedManager.LoadPrefab(animationPrefabKey, _resourceRequestString);
            }
        }

        public void addUnderlyingSymbol (Symbol symbol)
        {
            _underlyingSymbols.Add(symbol);
        }

        public void setResourceRequestString (string resourceString)
        {
            _resourceRequestString = resourceString;
        }

        public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
        {
            // Forwards with reel 0. The other overload does not use the reel number either.
            return getAnimationForEvent(animationEvent, 0, soundShouldPlay);
        }

        public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, int reelNumber, bool soundShouldPlay = true)
        {
            if (m_AnimationPrefab != null && Array.Exists(m_AnimationSettings.runOn, m => m == animationEvent)){
                return animationRoutine();
            }
            return null;
        }

        private IEnumerator animationRoutine()
        {
            // The clone is made on the routine's first step, not when the routine is returned.
            // Each run adds another instance under this object at the configured z offset.
            GameObject newObject = Instantiate(m_AnimationPrefab);
            newObject.transform.parent = gameObject.transform;
            newObject.transform.localPosition = new Vector3(0,0, m_AnimationSettings.offsetFromSymbol);
            yield return null;
        }

    }
}
