namespace MelriRia
{
	/// <summary>
	/// The video promotion; its screen prefab is named after its screen class.
	/// </summary>
	public class VideoPromoData
	{
		public static readonly string SCREEN_PREFAB_NAME = (typeof(VideoPromoScreen)).Name;
	}
}
