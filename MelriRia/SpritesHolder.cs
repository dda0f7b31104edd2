/*
 * Holds two inspector-assigned arrays, tk2d sprites and particle systems, and has no behaviour.
 */
using UnityEngine;

namespace MelriRia
{
	public class SpritesHolder : MonoBehaviour 
	{
		public tk2dSprite[] sprites;
		public ParticleSystem[] particles;
	}
}
