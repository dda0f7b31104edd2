namespace MelriRia
{
	/// <summary>
	/// What a lobby remembers about a stage whose asset bundles are being downloaded, so that
	/// buttons built later (a tab change, a page rebuild) show the running download.
	/// </summary>
	public class StageDownloadInformation
	{
		public bool isDownloading = false;

		/// <summary>
		/// From 0 to 1.
		/// </summary>
		public float downloadProgress = 0f;
	}
}
