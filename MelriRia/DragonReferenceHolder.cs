/*
 * Holds public references to four fire objects, named bottom, top, left and right, and has no
 * behaviour of its own.
 */
using UnityEngine;
using GoKit;

namespace MelriRia
{
	public class DragonReferenceHolder : MonoBehaviour {
		public GameObject bottomFire;
		public GameObject topFire;
		public GameObject leftFire;
		public GameObject rightFire;
	}
}
