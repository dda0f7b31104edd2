/*
 * Shows one More Games entry as a sprite; when tapped, it reports the press through AdManager and
 * opens the tile's game URL.
 */
namespace MelriRia
{
	using UnityEngine;
	
	public class MoreGamesTile : MonoBehaviour {
		public GameObject backgroundSprite;
		public MoreGamesTileData tileData;
		public tk2dUIItem onPressed;
				
		// Use this for initialization
		private void Start () {
			onPressed.OnClick += OnPressed;
		}
			
		public void initialize(Texture2D texture, MoreGamesTileData data){
			SpriteRenderer renderer = backgroundSprite.GetComponent<SpriteRenderer> ();
			Rect textureRect = new Rect(0,0, texture.width, texture.height);
			// The pivot is at the center and the scale is 1 pixel per unit, so a 256x128 texture
			// spans 256 by 128 world units.
			renderer.sprite = Sprite.Create (texture, textureRect, new Vector2(0.5f,0.5f), 1.0f);
			tileData = data;
		}
		
		/// <summary>
		/// Replaces only the image; tileData keeps whatever an earlier call or the Inspector set,
		/// and OnPressed uses that.
		/// </summary>
		public void initialize(Texture2D texture){
			SpriteRenderer renderer = backgroundSprite.GetComponent<SpriteRenderer> ();
			Rect textureRect = new Rect(0,0, texture.width, texture.height);
			renderer.sprite = Sprite.Create (texture, textureRect, new Vector2(0.5f,0.5f), 1.0f);
		}
			
		public void setPosition(Vector3 newPosition){
			gameObject.transform.position = newPosition;
		}
		
		public void OnPressed () {
			AdManager.instance.reportMoreGamesPress ("game_select", tileData.app_id, tileData);
			Tools.openUrl(tileData.GameURL);
		}
	}
}
