/*
 * Creates the bubbles of the bonus round. An initial fill coroutine adds several bubbles per round
 * while raising the spawn point, and afterwards the controller asks for one replacement per pop.
 * Each new bubble gets a randomly weighted prefab and is snapped to a 70-unit column. It is then
 * registered in the controller's bubble list, given the pause, resume and pop callbacks stored
 * here, and reported through the optional created callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia.Bonuses
{
	public class BubbleSpawner : MonoBehaviour {

		private IEnumerator spawnCoroutine;

		public static BubbleSpawner instance;
		/// <summary>
		/// Indexed directly: 0 to 3 plain bubbles, 4 and 5 the two rarer regular prefabs, 6 gem, 7
		/// sand clock and 8 bomb, so at least nine entries are needed.
		/// </summary>
		public List<GameObject> prefList;
		public GameObject boundLeft;
		public GameObject boundRight;
		public GameObject spawnPoint;
		public float bubbleSizeIncrease = 0.4f;
		private System.Action<BubbleHandler, int> actionControllerPopBubble;
		private System.Action<BubbleHandler> actionOnBubbleCreated;
		private System.Action actionTimePause;
		private System.Action actionTimeResume;
		private const int wallDelimiter = 20;

		private int posX;

		/// <summary>
		/// Total upward shift applied to spawnPoint by Spawn, so that OnDestroy can move it back.
		/// </summary>
		private int bubbleSpawnCurrentHeight = 0;

		private int bubbleAutomaticRounds = 19;
		private int bubbleMoveUpIncrenement = 50;

		private bool produceBubbles = true;

		void Awake() {
			instance = this;
		}	
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		/// <summary>
		/// Runs 19 rounds. Each raises the spawn point 50 units, adds 5 to 9 bubbles and waits 0.2
		/// s, for a total lift of 950 units.
		/// </summary>
		IEnumerator Spawn() {
			for (var i = 0; i < bubbleAutomaticRounds; i++) {
				spawnPoint.transform.localPosition = new Vector3(spawnPoint.transform.localPosition.x, spawnPoint.transform.localPosition.y + bubbleMoveUpIncrenement, spawnPoint.transform.localPosition.z);
				bubbleSpawnCurrentHeight += bubbleMoveUpIncrenement;
				int rand = Random.Range(5, 10);
				for (var j = 0; j < rand; j++) {
					CreateRandomBubble();
				}
				yield return new WaitForSeconds(0.2f);
	        }
		}
		
		public void CreateRandomBubble() {
			float sizeIncrease = bubbleSizeIncrease;
			// The cast applies before the division, so the random x is truncated and then snapped
			// down to a multiple of 70: 523.7 becomes 523, then 7, then 490.
			this.posX = (int) Random.Range(wallDelimiter + this.boundLeft.transform.position.x, this.boundRight.transform.position.x - wallDelimiter) / 70 * 70;
			GameObject bubblePref = null;

			int selection = generateBiasedChoice();
			switch (selection) {
			case 0:
				BUBBLE_TYPE specialItemType = getRandomSpecialItem();
				switch (specialItemType) {
				case BUBBLE_TYPE.GEM:
					bubblePref = this.prefList[6];
					break;
				case BUBBLE_TYPE.BOMB:
					bubblePref = this.prefList[8];
					break;
				case BUBBLE_TYPE.FREEZE_TIME:
					bubblePref = this.prefList[7];
					break;
				case BUBBLE_TYPE.BUBBLE_S:
					int randBubblePref = UnityEngine.Random.Range(0, 4);
					bubblePref = this.prefList[randBubblePref];
					break;
				}
				break;
			case 1:
				bubblePref = this.prefList[4];
				// The rarer prefabs grow less: 0.4 becomes 0.2 here and 0.1 in case 2.
				sizeIncrease /= 2;
			break;
		case 2:
			bubblePref = this.prefList[5];
			sizeIncrease /= 4;
			break;
		default:
			break;
		}
		GameObject bubble = (GameObject) Instantiate(bubblePref, new Vector3(posX, spawnPoint.transform.position.y, this.gameObject.transform.position.z), Quaternion.identity);
			// The growth is added to the prefab's own scale, on x and y only.
			bubble.transform.localScale = bubble.transform.localScale + new Vector3(sizeIncrease, sizeIncrease, 0);
			bubble.transform.parent = this.transform;
			
			BubbleHandler bubbleHandler = bubble.GetComponent<BubbleHandler>();
			BubbleBonusController.instance.bubbleList.Add(bubbleHandler);
			bubbleHandler.setActionTimePause(this.actionTimePause);
			bubbleHandler.setActionTimeResume(this.actionTimeResume);
			bubbleHandler.setActionControllerPopBubble(this.actionControllerPopBubble);

			// The created callback is optional and checked for null, while the other three are
			// passed on as they are.
			if(actionOnBubbleCreated!=null){
				this.actionOnBubbleCreated(bubbleHandler);
			}

		}
		
		public void BeginSpawn(){
			spawnCoroutine = Spawn();
			StartCoroutine(spawnCoroutine);
		}
		
		/// <summary>
		/// Undoes the spawn point lift, so a spawn point that outlives this spawner starts from its
		/// original height next time.
		/// </summary>
		private void OnDestroy(){
			if (spawnCoroutine != null)
				StopCoroutine(spawnCoroutine);
			
			if (this.spawnPoint != null) {
				this.spawnPoint.transform.localPosition = new Vector3(this.spawnPoint.transform.localPosition.x, this.spawnPoint.transform.localPosition.y - bubbleSpawnCurrentHeight, this.spawnPoint.transform.localPosition.z);
			}
		}
		
		/// <summary>
		/// Draws 0 to 99: 31 to 99 (69%) gives 0, 9 to 30 (22%) gives 1, and 0 to 8 (9%) gives 2.
		/// </summary>
		private int generateBiasedChoice() {
			int selection = Random.Range(0,100);
			if (selection > 30) {
				return (0);
			} else if (selection > 8) {
				return (1);
			} else {
				return (2);
			}
		}

		/// <summary>
		/// Draws 0 to 99: 0 is a gem, 1 a sand clock, 2 to 4 a bomb, and the other 95 values a
		/// plain bubble. Combined with the 69% branch, about 2% of spawns are bombs.
		/// </summary>
		private BUBBLE_TYPE getRandomSpecialItem() {
			int selection = Random.Range(0,100);
			if (selection == 0) {
				return (BUBBLE_TYPE.GEM);
			} else if (selection <= 1) {
				return (BUBBLE_TYPE.FREEZE_TIME);
			} else if (selection <= 4) {
				return (BUBBLE_TYPE.BOMB);
			} else {
				return (BUBBLE_TYPE.BUBBLE_S);
			}
		}

		public void setActionTimePause(System.Action timePauseAction) {
			actionTimePause = timePauseAction;
		}
		public void setActionTimeResume(System.Action timeResumeAction) {
			actionTimeResume = timeResumeAction;
		}
		public void setActionControllerPopBubble(System.Action<BubbleHandler, int> controllerPopBubbleAction) {
			actionControllerPopBubble = controllerPopBubbleAction;
		}

		public void setOnBubbleCreated(System.Action<BubbleHandler> action) {
			actionOnBubbleCreated = action;
		}
	}
}
