using TMPro;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One row of the race leaderboard: frame, background, rank, name, score, picture and flag.
	/// </summary>
	public class LeaderboardPlayerScript : MonoBehaviour
	{
		public tk2dSprite frame;
		public tk2dSprite background;
		public TextMeshPro rank;
		public new TextMeshPro name;
		public TextMeshPro score;
		public SpriteRenderer playerPicture;
		public SpriteRenderer countryFlag;
	}
}
