/*
 * A serializable component that owns a SideExperienceDisplayGraph through the generic GraphOwner
 * base.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;

namespace MelriRia
{
    [System.Serializable]
    public class SideExperienceGraphPlayer : GraphOwner<SideExperienceDisplayGraph>
    {
    }
}
