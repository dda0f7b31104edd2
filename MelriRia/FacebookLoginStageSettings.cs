/*
 * Holds the asset lists that the Facebook login stage declares to its loader. Each overridden
 * property hands back the field behind it unchanged, so changes made through a property show up in
 * that field.
 */
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
public class FacebookLoginStageSettings : AbstractStageSetting
{
    public string Tag;


    public List<string> _extraPrefabs = new List<string>();

    public List<string> _requiredScenes = new List<string>();

    public List<string> _requiredPrefabs = new List<string>();

    public List<string> _requiredSounds = new List<string>();

    /// <summary>
    /// Unlike the public lists, this one is private and has no SerializeField, so Unity does not
    /// fill it from scene data; nothing shown adds to it, so requiredTextAssets returns an empty
    /// list.
    /// </summary>
    private List<string> _requiredTextAssets = new List<string>();

    #region implemented abstract members of AbstractStageSetting

    public override List<string> requiredPrefabs
    {
        get
        {
            return _requiredPrefabs;
        }
    }

    public override List<string> requiredSounds
    {
        get
        {
            return _requiredSounds;
        }
    }

    public override List<string> requiredTextAssets
    {
        get
        {
            return _requiredTextAssets;
        }
    }

    public override List<string> extraPrefabs
    {
        get
        {
            return _extraPrefabs;
        }
    }

    public override List<string> requiredScenes
    {
        get
        {
            return _requiredScenes;
        }
    }

    #endregion
}
}
