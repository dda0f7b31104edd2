/*
 * Base MonoBehaviour for IStageSettings in which every asset-list property (prefabs, sounds, text
 * assets, extras and scenes) is virtual and throws NotImplementedException. A subclass must
 * therefore override each list that a caller will read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public abstract class AbstractStageSetting : MonoBehaviour, IStageSettings
	{
		public virtual List<string> requiredPrefabs
		{
			get { throw new NotImplementedException(); }
		}

		public virtual List<string> requiredSounds
		{
			get { throw new NotImplementedException(); }
		}

		public virtual List<string> requiredTextAssets
		{
			get { throw new NotImplementedException(); }
		}
		
		public virtual List<string> extraPrefabs
		{
			get { throw new NotImplementedException(); }
		}
		
		public virtual List<string> extraSounds
		{
			get { throw new NotImplementedException(); }
		}

		public virtual List<string> requiredScenes
		{
			get { throw new NotImplementedException(); }
		}
	}
}
