// Stand-in for Unity's UnityEngine.Resources and TextAsset (engine not rebuilt): text assets come from the
// program's Resources folder; any other asset (prefab, clip ...) is missing, so a load answers null as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public string text
		{
			get
			{
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}

		public byte[] bytes { get { return m_Bytes; } }

		public override string ToString() { return text; }
	}

	public partial class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset { get { return m_Asset; } }
	}

	public static partial class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv" };
		static readonly Dictionary<string, TextAsset> s_Loaded = new Dictionary<string, TextAsset>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// No prefab or clip is shipped: a test or the program puts one built in code here, under the
		// path the scripts load it by, where Unity would find it in a Resources folder.
		public static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object registered;
			if (path != null && Registered.TryGetValue(path, out registered) && registered && systemTypeInstance.IsInstanceOfType(registered)) return registered;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			return LoadTextAsset(path);
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			ResourceRequest request = new ResourceRequest();
			request.m_Asset = Load<T>(path);
			return EngineLoop.CompleteNextFrame(request);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.SetDone();
			return op;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			TextAsset text = assetToUnload as TextAsset;
			if ((object)text == null) return;
			foreach (KeyValuePair<string, TextAsset> entry in s_Loaded)
			{
				if (ReferenceEquals(entry.Value, text))
				{
					s_Loaded.Remove(entry.Key);
					break;
				}
			}
		}

		static TextAsset LoadTextAsset(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			TextAsset cached;
			if (s_Loaded.TryGetValue(path, out cached) && cached) return cached;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in s_TextExtensions)
			{
				string file = Path.Combine(folder, path + ext);
				if (File.Exists(file))
				{
					TextAsset asset = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
					s_Loaded[path] = asset;
					return asset;
				}
			}
			return null;
		}
	}
}
