using System;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// A shot object: fired with a speed and direction, it reports when it is destroyed (hit by
	/// the player), leaves the screen, or flies past the camera.
	/// </summary>
	public interface IProjectile
	{
		Action<GameObject> onDestroyed { get; set; }
		Action<GameObject> onLeftScreen { get; set; }
		Action<GameObject> onFlyBy { get; set; }
		void Shoot(float speed, Vector3 direction, float whenToFireFlyBySound);
		void Clicked();
	}
}
