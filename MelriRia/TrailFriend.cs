using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A Facebook friend shown on the trail at the highest challenge they reached.
	/// </summary>
	public class TrailFriend
	{
		public Texture image;
		public string name;
		public string highestChallenge;

		public TrailFriend(Texture image, string name, string highestChallenge)
		{
			this.image = image;
			this.name = name;
			this.highestChallenge = highestChallenge;
		}
	}
}
