/*
 * Holds one More Games tile's image and game URLs, layout flag, app id and index; both URLs start
 * empty rather than null.
 */
namespace MelriRia
{
	public class MoreGamesTileData {
		public string ImageURL { get; set; }
		public string GameURL { get; set; }
		public bool isWide { get; set; }
		public string app_id { get; set; }
		public int index { get; set; }
				
		public MoreGamesTileData () {
			string s = string.Empty;
			GameURL = s;
			ImageURL = s;
			isWide = false;
		}
	}
}
