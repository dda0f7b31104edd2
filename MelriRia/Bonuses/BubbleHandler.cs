/*
 * Drives one bubble in the bonus round: a tap lowers its life, and when life reaches exactly zero
 * it pops or, for special types, fires its effect. Bombs, sand clocks and gems start disguised as
 * plain bubbles and show their real sprite on the first tap. Every pop is reported through a
 * callback handed in by the spawner, which the controller uses to score, remove and replace the
 * bubble; time pause and resume callbacks arrive the same way. Bombs read the controller's static
 * bubble list to find neighbours.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

namespace MelriRia.Bonuses
{
	public class BubbleHandler : MonoBehaviour {

		private tk2dUIItem popButton;
		/// <summary>
		/// Distance thresholds in world units: inside 130 a neighbour is popped, and from 130 up to
		/// 230 it is pushed away.
		/// </summary>
		private const int bombDestructionDelimiter = 130;
		private const int bombForceDelimiter = 230;
		private const int bombBlastDelay = 2;

		public BUBBLE_TYPE bubbleType;
		/// <summary>
		/// Taps remaining. Only the tap that brings it exactly to zero triggers anything; later
		/// taps drive it negative and do nothing more.
		/// </summary>
		public int bubbleLife;

		private System.Action<BubbleHandler, int> actionControllerPopBubble;
		private System.Action actionTimePause;
		private System.Action actionTimeResume;

		public GameObject bubblePopParticle;
		public ParticleSystem bombSparksParticle;
		public ParticleSystem bombBlastParticle;

		public GameObject prefRisingScore;
		
		// Use this for initialization
		void Awake () {
			// Requires a tk2dUIItem among the children; its press event drives bubbleClick.
			this.popButton = this.GetComponentInChildren<tk2dUIItem>();
			this.popButton.OnDown += bubbleClick;
			
			// The disguise is applied here so a special item never shows its real sprite before
			// being tapped.
			discloseSpecialItems();
		}

		// Update is called once per frame
		void Update () {
		
		}

		/// <summary>
		/// Holds the shared pause for five seconds, then pops itself with state 3, which counts
		/// toward the time combo without adding points. Taps during the wait only lower bubbleLife.
		/// </summary>
		private IEnumerator triggerSandClock() {
			SoundManager.sharedManager().playEffect(BubbleBonusController.instance.tickTockSound, null);
			this.actionTimePause();
			yield return new WaitForSeconds(5.0f);
			actionTimeResume();
			popBubble(this, 3);
		}

		/// <summary>
		/// Planar distance on x and y, truncated to int: offsets of 90 and 90 give 127.27, stored
		/// as 127, which is inside the 130 blast range.
		/// </summary>
		private int bubbleDistance(BubbleHandler thisBubble, BubbleHandler bubble) {
			return (int) Mathf.Sqrt(Mathf.Pow(thisBubble.transform.position.x - bubble.transform.position.x, 2) + Mathf.Pow(thisBubble.transform.position.y - bubble.transform.position.y, 2));
		}

		/// <summary>
		/// Pushes the body away from the blast point; the force magnitude is explosionForce times
		/// 100 whatever the distance, so 1500 gives 150000.
		/// </summary>
		void AddExplosionForce (Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			var dir = (body.transform.position - explosionPosition);
			float wearoff = 100.0f;
			body.AddForce(dir.normalized * explosionForce * wearoff);
		} 

		/// <summary>
		/// Iterates a copy of the list because popping a neighbour removes it from the controller's
		/// list and adds a replacement, which would change the original during the loop. Bombs and
		/// sand clocks in range are left alone, while regular bubbles and gems are popped with
		/// state 2, each scoring and counting its combo.
		/// </summary>
		private IEnumerator triggerBomb(BubbleHandler thisObj) {
			thisObj.bombSparksParticle.Play();
			SoundManager.sharedManager().playEffect(BubbleBonusController.instance.bombFuseSound, null);
			yield return new WaitForSeconds(bombBlastDelay);

			SoundManager.sharedManager().playEffect(BubbleBonusController.instance.bombExplodeSound, null);
			// Swaps the sprite and makes it fully transparent so the bomb vanishes while the blast
			// particle plays.
			thisObj.GetComponent<tk2dSprite>().SetSprite("bombBox-hd");
			thisObj.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.0f);

			List<BubbleHandler> bubbles = new List<BubbleHandler>(BubbleBonusController.instance.bubbleList);
			for (int i = 0; i < bubbles.Count; i++) {
			                           
				BubbleHandler bubbleObj = bubbles[i];
				Debug.Log ("bubbleObj:" + bubbleObj);
				if (this.bubbleDistance(thisObj, bubbleObj) < bombDestructionDelimiter && thisObj != bubbleObj) {
					if (bubbleObj.bubbleType != BUBBLE_TYPE.BOMB && bubbleObj.bubbleType != BUBBLE_TYPE.FREEZE_TIME) {
						bubbleObj.popBubble(bubbleObj, 2);

					}
				} else if (this.bubbleDistance(thisObj, bubbleObj) >= bombDestructionDelimiter && this.bubbleDistance(thisObj, bubbleObj) < bombForceDelimiter) {
					AddExplosionForce(bubbleObj.GetComponent<Rigidbody2D>(), 1500.0f, thisObj.transform.position, 500.0f);
				}
			}
			thisObj.bombSparksParticle.Stop();
			thisObj.bombBlastParticle.Play();
			yield return new WaitForSeconds(0.3f);			
			// The self-pop comes last, after the blast, with state 3, so the bomb counts toward
			// its combo without points.
			popBubble(thisObj, 3);
		}

		private void handleBomb(BubbleHandler thisBubble) {
			StartCoroutine(triggerBomb(thisBubble));
			
		}

		private void handleSandClock() {
			StartCoroutine(triggerSandClock());
		}
		
		/// <summary>
		/// Each tap on a special item reveals its real sprite, but the effect only fires on the tap
		/// that reaches zero life. A gem pops immediately with state 2, so it scores and counts
		/// toward its combo.
		/// </summary>
		private void handleSpecialItem() {
			if (this.bubbleType != BUBBLE_TYPE.BUBBLE_S) {
				string spriteName = null;
				switch (this.bubbleType) {
				case BUBBLE_TYPE.BOMB: 
					spriteName = string.Format("bomb-hd");
					if (this.bubbleLife == 0) {
						handleBomb(this);
					}
					break;
				case BUBBLE_TYPE.FREEZE_TIME:
					spriteName = string.Format("sand_clock-hd");
					if (this.bubbleLife == 0) {
						handleSandClock();
					}
					break;
				case BUBBLE_TYPE.GEM:
					spriteName = string.Format("gem-hd");
					if (this.bubbleLife == 0) {
						SoundManager.sharedManager().playEffect(BubbleBonusController.instance.gemBonusSound, null);
						popBubble(this, 2);
					}
					break;
				default:
					break;
				}
				if (spriteName != null) {
					base.GetComponent<tk2dSprite>().SetSprite(spriteName);
				}
			}
		}
		
		private bool isSpecialItem() {
			return (this.bubbleType == BUBBLE_TYPE.BOMB || this.bubbleType == BUBBLE_TYPE.FREEZE_TIME);
		}

		/// <summary>
		/// Anything but the three item types counts as regular, so gems take the special path on
		/// tap yet still show a rising score when popped.
		/// </summary>
		private bool isRegularBubble() {
			return (this.bubbleType != BUBBLE_TYPE.BOMB && this.bubbleType != BUBBLE_TYPE.FREEZE_TIME && this.bubbleType != BUBBLE_TYPE.GEM);
		}

		/// <summary>
		/// Creates a floating +N label at the bubble, N being the enum value the controller also
		/// adds as points. In parallel it moves the label up 100 units over duration and fades it
		/// to transparent white over 1.5 s, then destroys it when the flow completes.
		/// </summary>
		private GoTweenFlow showRisingScore(GameObject gameObj, float duration){
			Vector3 risingObjectPos = new Vector3(gameObj.transform.position.x, gameObj.transform.position.y, this.gameObject.transform.position.z);
			GameObject risingScoreObj = (GameObject) Instantiate(this.prefRisingScore, risingObjectPos, Quaternion.identity);
			GoTween posTween = risingScoreObj.transform.positionTo(duration, new Vector3(risingScoreObj.transform.position.x, risingScoreObj.transform.position.y + 100.0f, -50.0f));
			GoTweenConfig fadeOutConfig = new GoTweenConfig();
			var fadeColor = new ColorTweenProperty("color", new Color(1.0f,1.0f,1.0f, 0.0f), false);
			fadeOutConfig.addTweenProperty(fadeColor);
			GoTween fadeOutTween = new GoTween(risingScoreObj.GetComponent<TextMeshPro>(), 1.5f, fadeOutConfig);
			risingScoreObj.GetComponent<TextMeshPro>().text = "+" + ((int) this.bubbleType).ToString();
			GoTweenFlow popUpFlow = new GoTweenFlow();
			popUpFlow.insert(0, posTween);
			popUpFlow.insert(0, fadeOutTween);
			popUpFlow.setOnCompleteHandler((x) => {
				Destroy(risingScoreObj.gameObject);
			});
			return popUpFlow;
		}
		
		public void bubbleClick() {
			this.bubbleLife--;
			if (isRegularBubble()) {
				if (this.bubbleLife == 0) {
					popBubble(this, 2);
				}

			} else {
				handleSpecialItem();
			}
		}
		
		/// <summary>
		/// Shows the rising score only for the states the controller scores, 1 and 2, and only on
		/// bubbles that are not bombs or sand clocks, then always forwards to the controller. The
		/// check uses this bubble's type, so callers pass the bubble itself.
		/// </summary>
		public void popBubble(BubbleHandler bubble, int state) {
			//state: 0) removal 1) score-up 2) regular pop 3)special pop
			if (!isSpecialItem()) {
				if (state == 1 || state == 2) {
					GoTweenFlow risingScoreFlow = showRisingScore(base.gameObject,1.5f);
					risingScoreFlow.play();
				}
			}
			actionControllerPopBubble(bubble, state);
		}

		public void discloseSpecialItems() {
			
			if (this.isSpecialItem() || this.bubbleType == BUBBLE_TYPE.GEM) {
				// The integer Random.Range excludes its upper bound, so one of four plain sprites,
				// numbered 1 to 4, is chosen.
				string spriteName = "bubble-" + UnityEngine.Random.Range(1, 5) + "-hd";
				if (spriteName != null) {
					base.GetComponent<tk2dSprite>().SetSprite(spriteName);
				}
			}
			
		}

		/// <summary>
		/// Filled by the spawner at creation; the pause and resume actions point at the
		/// controller's shared counter.
		/// </summary>
		public void setActionTimePause(System.Action timePauseAction) {
			actionTimePause = timePauseAction;
		}
		public void setActionTimeResume(System.Action timeResumeAction) {
			actionTimeResume = timeResumeAction;
		}
		public void setActionControllerPopBubble(System.Action<BubbleHandler, int> controllerPopBubbleAction) {
			actionControllerPopBubble = controllerPopBubbleAction;
		}

		
	}
}
