/*
 * Implements IAnimatedSymbol with the PARTICLE type, exposing its own transform. The underlying
 * symbols, animation object and split callback all read as null; their setters, Reset and the
 * registration methods do nothing. Both animation getters return null, so callers get no routine
 * to run. The reel-aware one first instantiates the serialized particle prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

public class SymbolParticleWinAnimation : MonoBehaviour, IAnimatedSymbol
{

    #region  IAnimatedSymbol
    public Transform getTransform {
        get {
           
            return this.transform;
        }
    }

   

    public void Reset ()
    {
    }

    public AnimatedSymbolFactory.AnimatedSymbolType animationType {
        get {
           
            return AnimatedSymbolFactory.AnimatedSymbolType.PARTICLE;
        }
    }
    public void addUnderlyingSymbol (Symbol symbol)
    {
    }

    public void setResourceRequestString (string resourceString)
    {
    }

    public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
    {
        return null;
    }

    public IEnumerator getAnimationForEvent (SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true)
    {
        GameObject particle = Instantiate(m_Particle);
        return null;
    }

    public List<Symbol> underlyingSymbols {
        get {
           
            return null;
        }
    }

    public GameObject AnimationGameObject {
        get {
            
            return null;
        }
        set {
            
        }
    }

    public Action<IAnimatedSymbol> onAnimatedSymbolSplit {
        get {
            
            return null;
        }
        set {
            
        }
    }

    #endregion

    /// <summary>
    /// Particle prefab set in the inspector, cloned on each reel-aware animation request.
    /// </summary>
    [SerializeField]
    private GameObject m_Particle;
   
}
