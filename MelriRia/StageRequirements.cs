using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// What a stage needs: the asset bundles to have loaded before it opens (in download order), the
	/// streaming bundles fetched into the cache once it has opened, and the level and balance a
	/// player must reach to unlock it. A value of 0 means no requirement.
	/// </summary>
	[Serializable]
	public class StageRequirements
	{
		[Tooltip("name of the stage, the same as the stage's request tag")]
		public string stageName;
		[Tooltip("asset bundles the stage loads its content from, downloaded in this order")]
		public List<string> requiredAssetBundles = new List<string>();
		[Tooltip("asset bundles downloaded to the cache after the stage opens, then released")]
		public string[] requiredStreamingAssetBundles = new string[0];
		public int requiredLevel;
		public long requiredBalance;

		public List<string> getRequiredAssetBundles()
		{
			return requiredAssetBundles;
		}
	}
}
