/*
 * Drives the left-column respin effect on reel 0. A golden frame is moved onto the reel and faded
 * in. A shuffling number object is placed over each reel-0 symbol in turn and given its respin
 * count. The frame fades out and each number object is told to end. setReelSystemForAnimation must
 * be called before any routine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoKit;

namespace MelriRia
{
	public class FieryPhoenixLeftColumnAnimationScript : MonoBehaviour
	{
		public SpriteRenderer goldenFrame;
		
		private ReelSystem reelSystem;
		
		public GameObject[] changingNumbersObjectsArray;
		
		public IEnumerator runGoldenFrameAnimation()
		{
			goldenFrame.gameObject.transform.position = reelSystem.reelsList[0].gameObject.transform.position;
			Go.addTween(goldenFrame.Fade(1f, 1f));
			// The fade takes 1 s, and the extra 0.5 s holds the frame before returning.
			yield return new WaitForSeconds(1.5f);	
		}
		
		public IEnumerator startNumbersAnimation(int[] respinsArray)
		{
			for (int i = 0; i < changingNumbersObjectsArray.Length; i++)
			{
				// One index drives three arrays, so symbolList and respinsArray need at least as
				// many entries as changingNumbersObjectsArray. With 4 objects the routine lasts 4
				// × 0.4 + 3 = 4.6 s.
				changingNumbersObjectsArray[i].transform.position = reelSystem.reelsList[0].symbolList[i].transform.position + new Vector3(0f, 0f, -4f);
				changingNumbersObjectsArray[i].GetComponent<RespinNumbersShuffleGraphicScript>().startNumberSequence(respinsArray[i]);
				yield return new WaitForSeconds(0.4f);
			}
			yield return new WaitForSeconds(3f);
		}
		
		public void setReelSystemForAnimation(ReelSystem reelSystem)
		{
			this.reelSystem = reelSystem;
		}
		
		public IEnumerator endNumberSequenceAnimation()
		{
			Go.addTween(goldenFrame.Fade(0.3f,0f));
			
			for(int i = 0 ; i < changingNumbersObjectsArray.Length ; i++)
			{
				// Number objects end 0.1 s apart while the frame fades over 0.3 s.
				changingNumbersObjectsArray[i].GetComponent<RespinNumbersShuffleGraphicScript>().endNumbersRoutine();
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
