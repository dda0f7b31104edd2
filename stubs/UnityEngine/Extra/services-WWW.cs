// Stand-in for Unity's UnityEngine.WWW (engine not rebuilt): the LoadFromCacheOrDownload overload that also takes the bundle's CRC.
namespace UnityEngine
{
	public partial class WWW
	{
		/// <summary>The CRC is a check of the downloaded bundle's content; nothing here checks it, so this is the two-argument call.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			return LoadFromCacheOrDownload(url, version);
		}
	}
}
