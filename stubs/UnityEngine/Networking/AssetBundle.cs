// Stand-in for Unity's UnityEngine.AssetBundle: the downloaded bytes are kept, but no bundle format is read, so a bundle lists no assets and a load finds none (as Unity answers for a missing asset).
using System;

namespace UnityEngine
{
	public partial class AssetBundle : Object
	{
		private byte[] m_Data;

		internal AssetBundle(string name, byte[] data)
		{
			this.name = name;
			m_Data = data;
		}

		public string[] GetAllAssetNames() { return new string[0]; }

		public Object LoadAsset(string name, Type type) { return null; }

		public T LoadAsset<T>(string name) where T : Object { return null; }

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return new AssetBundleRequest(null);
		}

		/// <summary>Frees the bundle (and, with true, what was loaded from it: nothing here).</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Data = null;
		}
	}

	/// <summary>An asset load from a bundle; finished at once.</summary>
	public partial class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset)
		{
			this.asset = asset;
			SetDone();
		}

		public Object asset { get; private set; }
	}
}
