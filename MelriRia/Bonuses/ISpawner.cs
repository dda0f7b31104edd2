using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// Spawns projectiles from a set of prefabs inside given bounds, one every so often, and tells
	/// its listener of each new one.
	/// </summary>
	public interface ISpawner
	{
		Action<GameObject> itemGenerated { get; set; }
		void SpeedUp();
		void StartSpawn(List<GameObject> itemPrefabs);
		void StopSpawn();
		void SetSpawnBoundries(float left, float right, float top, float bottom);
	}
}
