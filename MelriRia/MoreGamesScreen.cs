/*
 * Builds the more-games screen. loadMoreGames sets the background and makes one tile per entry
 * from the wide or small template. It gives each tile its data and texture and parents it under
 * graphicsLayer, then setPositionsOfTiles lays the tiles out in rows. textures must hold at least
 * as many entries as gamesData, since both share index i. Closing closes the Screen and raises
 * OnClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

namespace MelriRia {
	[RequireComponent(typeof(Screen))]
	public class MoreGamesScreen : MonoBehaviour {


		public GameObject moreGamesTileSmall;
		public GameObject moreGamesTileWide;
	
		public tk2dUIItem closeButton;
		
		public Action OnClose;

		public static readonly int MAX_LINES = 2;
		
		private Screen screen;

		public GameObject backgroundSprite;

		public GameObject graphicsLayer;

		private List<GameObject> tiles;
		
		private Vector3 positionOfFirstTile = new Vector3(-200, 116, -1);
		private float paddingY = -137;
		private float paddingX = 400;
		
		public MoreGamesScreen ()
		{
			tiles = new List<GameObject>();
		}
	
		// Use this for initialization
		void Start () {
			screen = GetComponent<Screen>();
			closeButton.OnClick += onClose;
		}

		public void loadMoreGames(List<MoreGamesTileData> gamesData, List<Texture2D> textures, Texture2D background)
		{
			SpriteRenderer spriteRenderer = backgroundSprite.GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = Sprite.Create ( background, new Rect (0, 0, background.width, background.height), new Vector2 (0.5f, 0.5f), 1 );

			for(int i=0; i<gamesData.Count; i++)
			{
				GameObject gameTile;
				
				if(gamesData[i].isWide)
				{
					gameTile = (GameObject) Instantiate(moreGamesTileWide);
				} else {
					gameTile = (GameObject) Instantiate(moreGamesTileSmall);
				}
				
				gameTile.SetActive(true);
				MoreGamesTile tile = gameTile.GetComponent<MoreGamesTile>(); 
				
				tile.tileData = gamesData[i];	
				tile.initialize(textures[i]);
				
				gameTile.gameObject.transform.parent = graphicsLayer.transform;
				
				tiles.Add(gameTile);
			}

			setPositionsOfTiles();
		}

		/// <summary>
		/// Rows are counted by lineCount from 0 up to MAX_LINES, each 137 units lower than the
		/// last. A wide tile takes a whole row centred at x 0, and small tiles pair up at x -200
		/// and 200. For example, small, small, wide gives (-200,116), (200,116), then the wide tile
		/// at (0,-21) on row 1. A wide tile after a lone small one moves down to the next row.
		/// Tiles reached once lineCount exceeds MAX_LINES are destroyed.
		/// </summary>
		public void setPositionsOfTiles()
		{
			bool prevSmall = false;
			int lineCount = 0;

			for(int i=0; i<tiles.Count; i++)
			{
				if(lineCount > MAX_LINES)
				{
					//destroy extra 
					Destroy(tiles[i]);
				}

				MoreGamesTileData tile = tiles[i].GetComponent<MoreGamesTile>().tileData;

				if(tile.isWide)
				{
					if(prevSmall)
					{
						lineCount++;
					}
					
					if(lineCount <= MAX_LINES)
					{
						prevSmall = false;
						
						tiles[i].transform.localPosition = new Vector3 (0, positionOfFirstTile.y + (lineCount * paddingY), positionOfFirstTile.z);
						tile.index = i;
	
						lineCount++;
					} else {
						Destroy(tiles[i]);
					}
				} else {
					if(prevSmall)
					{
						prevSmall = false;
						tiles[i].transform.localPosition = positionOfFirstTile + new Vector3(paddingX, (lineCount * paddingY), 0);
						lineCount++;
					} else {
						prevSmall = true;
						tiles[i].transform.localPosition = positionOfFirstTile + new Vector3(0, (lineCount * paddingY), 0);
					}	
					tile.index = i;
				}
			}
		}

		private void onClose()
		{
			screen.Close();
			if (OnClose != null) {
				OnClose();
			}
		}
	}
}
