/*
 * Fades the tk2dSprite on this object to 0.75 opacity over 0.5 s on start and back to transparent
 * on end.
 */
using GoKit;
using UnityEngine;

namespace MelriRia
{
	public class FieryPhoenixPurpleShineScript : MonoBehaviour
	{

		public void endAnimation()
		{
			Go.addTween(gameObject.GetComponent<tk2dSprite>().Fade(0.5f,0f));
		}
		
		public void startAnimation()
		{
			Go.addTween(gameObject.GetComponent<tk2dSprite>().Fade(0.5f,0.75f));
		}
		

	}
}
