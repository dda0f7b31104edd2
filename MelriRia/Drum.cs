/*
 * Holds one drum's state, meaning which sprites show, whether a tap counts now, its scale tween
 * and its last click time, which other code sets and reads through these accessors.
 */
using UnityEngine;

namespace MelriRia {
	public class Drum : MonoBehaviour {

		[SerializeField]
		public  tk2dUIItem drumItem;
		[SerializeField]
		private tk2dSprite drumSpriteOff;
		[SerializeField] 
		private tk2dSprite drumSpriteOn;
		[SerializeField]
		public  tk2dSprite tapSprite;
		[SerializeField]
		private GameObject topOfDrum;
		private bool isDrumEnabledToBeTapped = false;
		private bool playingTapAnimation = false;
		private GoTween scale = null;
		private float lastTimeDrumWasClicked = 0;

		public void changeDrumSpriteOnState(bool state){
			drumSpriteOn.gameObject.SetActive (state);
		}

		/// <summary>
		/// Hiding also zeroes the tap sprite's x and y scale, and showing does not restore it, so
		/// it reappears at zero size.
		/// </summary>
		public void changeTapSpriteState(bool state){
			if(state){
				isDrumEnabledToBeTapped = true;
			}else{
				
				isDrumEnabledToBeTapped = false;
				tapSprite.transform.localScale = new Vector3 (0, 0, 1);
			}
			tapSprite.gameObject.SetActive (state);
		}

		/// <summary>
		/// Only reports the flag set by changeTapSpriteState and does no timing check itself.
		/// </summary>
		public bool wasDrumClickedInTime(){
			return isDrumEnabledToBeTapped;
		}

		public float getTopOfDrumPosition(){
			return topOfDrum.transform.position.y;
		}

		public void setIsPlayingTapAnimation(bool state){
			playingTapAnimation = state;
		}

		public bool getIsPlayingTapAnimation(){
			return playingTapAnimation;
		}

		public void setScaleTween(GoTween scaleTween){
			scale = scaleTween;
		}

		/// <summary>
		/// Needs a prior setScaleTween with a non-null tween, or this call throws.
		/// </summary>
		public void destroyScaleTween(){
			scale.destroy ();
		}

		public void setLastTimeDrumWasClicked(float timeClicked){
			lastTimeDrumWasClicked = timeClicked;
		}

		public float getLastTimeDrumWasClicked(){
			return lastTimeDrumWasClicked;
		}

	}
}
