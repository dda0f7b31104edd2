/*
 * Spawns waves of falling coin prefabs while VaultController's time is positive, starting when
 * BeginSpawn runs the coroutine. Every 0.5 s it places 1 to 3 copies at random points inside the
 * bounds and gives each a weighted score. Awake publishes the last awakened spawner as the static
 * instance.
 */
using UnityEngine;
using System.Collections;
using System;

namespace MelriRia.Bonuses
{
    public class VaultCoinsAndSackSpwaner : MonoBehaviour
    {
        public GameObject leftBound, rightBound;
        public GameObject yBound;
        public GameObject coin;

        private Vector3 spawnPosition;
        private int[] coinsScores = new int[] { 1, 2, 5, 10, 25 };

        public static VaultCoinsAndSackSpwaner instance;
        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private IEnumerator Spawn()
        {
            // Time is checked once per wave, so spawning stops at the first check after it reaches
            // zero.
            while (VaultController.instance.time > 0.0f)
            {
                // The int Range excludes its upper bound, giving 1 to 3 objects.
                int rand = UnityEngine.Random.Range(1, 4);
                for (int i = 0; i < rand; i++)
                {
                    // x falls between the left and right bounds, y between yBound and the
                    // spawner's own y, and z is the spawner's.
                    spawnPosition = new Vector3(UnityEngine.Random.Range(leftBound.transform.position.x, rightBound.transform.position.x), UnityEngine.Random.Range(yBound.transform.position.y, gameObject.transform.position.y), gameObject.transform.position.z);
                    GameObject spawnedObject = GameObject.Instantiate(coin, spawnPosition, Quaternion.identity) as GameObject;
                    VaultCoinController coinController = spawnedObject.GetComponent<VaultCoinController>();
                    int choice = generateBiasedChoice();
                    // Index 4 gives 25, which VaultCoinController shows as a bag; the lower values
                    // show as coins.
                    coinController.SetScore(coinsScores[choice]);
                }
                yield return new WaitForSeconds(0.5f);
            }
        }

        public void BeginSpawn()
        {
            StartCoroutine(Spawn());
        }

        // Returns an int in the range [0, 4]
        // int 0 is given probability = 60/101
        // int 1 is given probability = 27/101
        // int 2 is given probability = 7/101
        // int 3 is given probability = 4/101
        // int 4 is given probability = 3/101
        private int generateBiasedChoice() {
            // The int Range yields 101 values from 0 to 100, which is where the /101 denominators
            // come from.
            int number = UnityEngine.Random.Range(0, 101);

            if (number > 40)
                /*
                 * 41 - 100
                 */
                return 0;
            else if (number > 13)
                /*
                 * 14 - 40
                 */
                return 1;
            else if (number > 6)
                /*
                 * 7 - 13
                 */
                return 2;
            else if (number > 2)
                /*
                 * 3 - 6
                 */
                return 3;

            return 4;
            /*
             * 0 - 2
             */
        }
    }

}
