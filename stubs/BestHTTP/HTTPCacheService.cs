// Stand-in for the Best HTTP plug-in's response cache (namespace BestHTTP.Caching: HTTPCacheService, HTTPCacheFileInfo, HTTPCacheMaintananceParams): a small working replacement that keeps the body of every successful GET answer in a folder under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP.Caching
{
	/// <summary>How BeginMaintainence trims the cache.</summary>
	public class HTTPCacheMaintananceParams
	{
		/// <summary>Entries not written for longer than this are deleted.</summary>
		internal TimeSpan DeleteOlder { get; private set; }

		/// <summary>After that, the oldest entries go until the cache is at most this many bytes.</summary>
		internal ulong MaxCacheSize { get; private set; }

		public HTTPCacheMaintananceParams(TimeSpan deleteOlder, ulong maxCacheSize)
		{
			DeleteOlder = deleteOlder;
			MaxCacheSize = maxCacheSize;
		}
	}

	/// <summary>One cached answer.</summary>
	public class HTTPCacheFileInfo
	{
		private readonly string m_Path;

		internal HTTPCacheFileInfo(string path)
		{
			m_Path = path;
		}

		/// <summary>Opens the cached body for reading; length is its size in bytes.</summary>
		public Stream GetBodyStream(out int length)
		{
			FileStream stream = new FileStream(m_Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
			length = (int)stream.Length;
			return stream;
		}
	}

	public static class HTTPCacheService
	{
		private static readonly object s_Lock = new object();
		private static string s_CacheFolder;

		/// <summary>The cache folder; first read on the main thread (it asks Application).</summary>
		internal static string CacheFolder
		{
			get
			{
				if (s_CacheFolder == null)
				{
					s_CacheFolder = Path.Combine(Application.persistentDataPath, "HTTPCache");
				}
				return s_CacheFolder;
			}
		}

		private static string EntryPath(string folder, Uri uri)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(uri.AbsoluteUri));
			return Path.Combine(folder, Convert.ToHexString(hash));
		}

		public static bool HasEntity(Uri uri)
		{
			lock (s_Lock)
			{
				return File.Exists(EntryPath(CacheFolder, uri));
			}
		}

		/// <summary>The cached answer for uri, or null when there is none.</summary>
		public static HTTPCacheFileInfo GetEntity(Uri uri)
		{
			lock (s_Lock)
			{
				string path = EntryPath(CacheFolder, uri);
				return File.Exists(path) ? new HTTPCacheFileInfo(path) : null;
			}
		}

		/// <summary>Stores a body (called from the request's worker thread).</summary>
		internal static void Store(string folder, Uri uri, byte[] body)
		{
			lock (s_Lock)
			{
				try
				{
					Directory.CreateDirectory(folder);
					string path = EntryPath(folder, uri);
					string temporary = path + ".tmp";
					File.WriteAllBytes(temporary, body);
					File.Move(temporary, path, true);
				}
				catch (IOException)
				{
					// A body that cannot be stored is simply not cached.
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}

		/// <summary>Starts trimming the cache on the thread pool: old entries first, then the oldest until it fits.</summary>
		public static void BeginMaintainence(HTTPCacheMaintananceParams maintananceParam)
		{
			if (maintananceParam == null)
			{
				return;
			}
			string folder = CacheFolder;
			Task.Run(() => Maintain(folder, maintananceParam));
		}

		private static void Maintain(string folder, HTTPCacheMaintananceParams maintananceParam)
		{
			lock (s_Lock)
			{
				try
				{
					if (!Directory.Exists(folder))
					{
						return;
					}
					DateTime oldest = DateTime.UtcNow - maintananceParam.DeleteOlder;
					List<FileInfo> kept = new List<FileInfo>();
					ulong size = 0;
					foreach (FileInfo file in new DirectoryInfo(folder).GetFiles())
					{
						if (file.LastWriteTimeUtc < oldest)
						{
							file.Delete();
							continue;
						}
						kept.Add(file);
						size += (ulong)file.Length;
					}
					kept.Sort((a, b) => a.LastWriteTimeUtc.CompareTo(b.LastWriteTimeUtc));
					for (int i = 0; i < kept.Count && size > maintananceParam.MaxCacheSize; i++)
					{
						size -= (ulong)kept[i].Length;
						kept[i].Delete();
					}
				}
				catch (IOException)
				{
				}
				catch (UnauthorizedAccessException)
				{
				}
			}
		}
	}
}
