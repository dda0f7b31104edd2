/*
 * Spawns randomly chosen prefabs as children of this object on a repeating loop. Each one is
 * placed at a random local position inside the bounds from SetSpawnBoundries, given a random tilt,
 * and launched through IProjectile.Shoot. StartSpawn stores the prefab list and starts the loop.
 * StopSpawn clears the flag, so the loop ends after its current wait. SpeedUp and SpeedDown change
 * speed and interval, which take effect on the next spawn and the next wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace MelriRia.Bonuses
{
    public class DiscSpawner : MonoBehaviour, ISpawner
    {
        private List<GameObject> itemPrefabs;
        private Action<GameObject> _itemGenerated;
        /// <summary>
        /// Checked once per loop pass.
        /// </summary>
        bool spawnActive = false;
        public GameObject cameraObject;

        /// <summary>
        /// Local-space bounds. If SetSpawnBoundries is never called, all four stay 0 and every item
        /// spawns at local x=0, y=0.
        /// </summary>
        private float left, right, top, bottom;

        /// <summary>
        /// The speed of the generated projectile
        /// </summary>
        public float projectileSpeed = 600;

        /// <summary>
        /// The time between generated items
        /// </summary>
        public float timeBetweenItems = 1.5f;

        /// <summary>
        /// Event that is dispatched with the newly generated GameObject
        /// </summary>
        public Action<GameObject> itemGenerated
        {
            get
            {
                return _itemGenerated;
            }
            set
            {
                _itemGenerated = value;
            }
        }

        public void SpeedUp()
        {
            // Example: 600 becomes 630 and 1.5 becomes 1.45.
            projectileSpeed *= 1.05f;
            timeBetweenItems -= 0.05f;
        }

        public void SpeedDown()
        {
            // This is not the exact inverse of SpeedUp: 600 × 1.05 × 0.95 = 598.5.
            projectileSpeed *= 0.95f;
            timeBetweenItems += 0.05f;
        }

        public void SpawnItem()
        {
            // The int Range excludes its upper bound, so each index is equally likely. The list
            // must not be empty.
            var prefabIndex = UnityEngine.Random.Range(0, itemPrefabs.Count);
            var prefab = itemPrefabs[prefabIndex];
            var projectile = Instantiate(prefab);
            var cameraPosition = cameraObject.transform.position;

            // Parenting makes the random localPosition relative to this spawner.
            projectile.transform.SetParent(transform);

            float randomPositionX = UnityEngine.Random.Range(left, right);
            float randomPositionY = UnityEngine.Random.Range(top, bottom);

            var xRandomRotationOptions = new int[] { 135, 235 };
            // Picks one of two yaw offsets; the choice also selects the direction branch below.
            int randomRotationX = xRandomRotationOptions[UnityEngine.Random.Range(0, xRandomRotationOptions.Length)];
            // The int overload excludes 70, so the pitch offset is 10–69.
            float randomRotationY = UnityEngine.Random.Range(10, 70);

            projectile.transform.localPosition = new Vector3(randomPositionX, randomPositionY, projectile.transform.localPosition.z);

            var meshEdd = projectile.gameObject.transform.GetChild(0);
            // Adds the offsets to the first child's current angles rather than replacing them.
            meshEdd.eulerAngles = new Vector3(meshEdd.eulerAngles.x + randomRotationY, meshEdd.eulerAngles.y + randomRotationX, meshEdd.eulerAngles.z);

            // The listener runs before Shoot, so it can attach handlers before the item moves.
            if (_itemGenerated != null)
                _itemGenerated(projectile);

            // z stays 1 while x and y are overwritten. Discus subtracts direction × speed every
            // second, so it moves toward lower z at projectileSpeed, and x 0.13–0.23 drifts it
            // toward negative x.
            Vector3 direction = Vector3.one;
            if (randomRotationX == xRandomRotationOptions[0])
            {
                direction.x = UnityEngine.Random.Range(0.13f, 0.23f);
                direction.y = UnityEngine.Random.Range(-0.03f, 0.03f);
            }
            else
            {
                direction.x = UnityEngine.Random.Range(-0.10f, -0.05f);
                direction.y = UnityEngine.Random.Range(-0.03f, 0.03f);
            }

            var projectileComponent = projectile.GetComponent<IProjectile>();
            // The fly-by event fires once the item's z is at or below camera z + 300.
            projectileComponent.Shoot(projectileSpeed, direction, cameraPosition.z + 300f);
        }

        /// <summary>
        /// Starts the generation coroutine that will constantly generate new items
        /// </summary>
        /// <param name="itemPrefabs">The Prefabs of the gameObjects to be generated</param>
        public void StartSpawn(List<GameObject> itemPrefabs)
        {
            this.itemPrefabs = itemPrefabs;
            spawnActive = true;
            // Each call starts another loop, so calling twice without StopSpawn runs two loops.
            StartCoroutine(startSpawning());
        }
        public void StopSpawn()
        {
            // No further item spawns once the current wait ends.
            spawnActive = false;
        }



        public void SetSpawnBoundries(float left, float right, float top, float bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        /// <summary>
        /// Method for constantly generating items until spawning is stopped
        /// </summary>
        private IEnumerator startSpawning()
        {
            while (spawnActive)
            {
                // The first item appears immediately, before any wait.
                SpawnItem();

                // Read on every pass, so a SpeedUp or SpeedDown applies to the next gap.
                yield return new WaitForSeconds(timeBetweenItems);
            }
        }
    }
}
