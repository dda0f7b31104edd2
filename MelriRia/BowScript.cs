/*
 * Places arrow-hit marks on the target and relays shot moments as events. AnimateHit takes the
 * first ring configured for the area, a random angle and a random radius within that ring, then
 * spawns hitObject there, turned toward fireingLocation and parented to the bow, and shakes it.
 * ShootComplete and OnShotFired raise onShootComplete and onShotFired, which BowAndArrowBonus
 * handles.
 */
using System;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

namespace MelriRia
{
	public class BowScript : MonoBehaviour
	{
		public event Action onShootComplete;
		public event Action onShotFired;
		public Transform targetCenter;
		public Transform fireingLocation;
		public TargetHitArea[] hitAreas;
		public GameObject hitObject;

		[System.Serializable]
		public class TargetHitArea
		{
			public float radiousStart;
			public float radiousEnd;
			public BowAndArrowBonus.HitArea hitArea;
		}

		// Use this for initialization
		void Start()
		{
		}

		public void ShootComplete()
		{
			if (onShootComplete != null) {
				onShootComplete ();
			}
		}

		private void OnShotFired()
		{
			if (onShotFired != null) {
				onShotFired ();
			}
		}

		/// <summary>
		/// Uses the first hitAreas entry for the ring; if none match, targetArea stays null and the
		/// radius read throws.
		/// </summary>
		public void AnimateHit(BowAndArrowBonus.HitArea hitArea)
		{
			TargetHitArea targetArea = null;
			//Select only the first relevant selection.
			foreach (TargetHitArea area in hitAreas)
			{
				if (area.hitArea == hitArea)
				{
					targetArea = area;
					break;
				}
			}

			// The int overload yields whole degrees from 0 to 359; 90 gives direction (0, 1),
			// which puts the mark straight above targetCenter at the chosen radius.
			Vector2 direction = Vector2FromAngle(Random.Range(0, 360));
			Vector3 rotatedArea = new Vector3(direction.x, direction.y);
			float distanceFromCenter = Random.Range(targetArea.radiousStart, targetArea.radiousEnd);
			Vector3 spawnPosition = targetCenter.position + rotatedArea * distanceFromCenter;

			//Spawn the hit object 
			GameObject hitGameObject = GameObject.Instantiate(hitObject);
			hitGameObject.transform.position = spawnPosition;
			lookAt2D(hitGameObject.transform, fireingLocation.position);

			hitGameObject.transform.parent = transform;

			//With nice shake on it
			hitGameObject.transform.shake(0.5f, new Vector3(0, 0, 15), GoShakeType.Eulers).play();
		}

		void lookAt2D(Transform rotateTransform, Vector3 position)
		{
			Vector3 vectorToTarget = rotateTransform.position - position;
			vectorToTarget.Normalize();
			// Atan2 gives the angle of the line running from the firing location to the mark;
			// subtracting 90 aligns the sprite's up axis with that line rather than its right
			// axis.
			float zAngle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
			rotateTransform.rotation = Quaternion.Euler(0, 0, zAngle - 90);
		}

		public Vector2 Vector2FromAngle(float a)
		{
			a *= Mathf.Deg2Rad;
			return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
		}

	}
}
