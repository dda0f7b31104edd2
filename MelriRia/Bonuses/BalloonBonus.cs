/*
 * Runs the balloon-popping bonus round. StartBonus stores the total win and the end callback and
 * fills SmallScores with generated prize values. Start, run by Unity, begins two spawn coroutines
 * that keep creating small and giant balloons while timerRunning holds. Update maps each click to
 * a tracked balloon and presses it, which calls back into onBalloonPress or onGiantBalloonPress. A
 * small press awards and removes one SmallScores value, and a giant press releases its child
 * balloons. A press with no values left shows a bomb, pops everything, stops spawning, and after
 * three seconds closes the screen and reports the win.
 */
using System;

namespace MelriRia.Bonuses
{
	using UnityEngine;
	using System.Collections.Generic;
	using System.Collections;
	using Screen = MelriRia.Screen;

	[RequireComponent (typeof(Screen))]
	public class BalloonBonus : AbstractBonus
	{
		public GameObject BalloonLayer;
		public GameObject BalloonPrefab;
		public GameObject PrizePrefab;
		public GameObject GiantBalloonPrefab;

		public GameObject ScoreBar;
		/// <summary>
		/// Running total of awarded prizes; displayedScore lags behind it while the counter tween
		/// runs.
		/// </summary>
		private int score;
		private int displayedScore;

		private bool timerRunning;
		public AudioClip backgroundMusic;
		public AudioClip cashOut;

		public AudioClip collectBalloon;
		public AudioClip prizeDiamond;
		public AudioClip prizeCoin;
		public AudioClip prizeBomb;


		public List<GiantBalloon> GiantBalloons;
		public List<Balloon> Balloons;
		private int finalWinAmount;

		public tk2dTextMesh scoreText;
		/// <summary>
		/// The score tween finds this property by its name string, so renaming it means changing
		/// that string in addToScore too.
		/// </summary>
		public int displayedScoreProp {
			get {
				return displayedScore;
			}
			set {
				displayedScore = value;
				scoreText.text = Tools.getNumericFormatString (value);
			}
		}

		private Action<int> onBonusEnd;
		private Screen screen;

		private int minScoreValue = 5;
		private int timerInterval = 1;
		private int timerIntervalMin = 1;
		/// <summary>
		/// Random.Range on ints excludes the max, so spawn gaps run from 1 to 9 tenths of a second.
		/// </summary>
		private int timerIntervalMax  = 10;

		/// <summary>
		/// Pool of unclaimed prize values. Whether it is empty decides if the next press wins or
		/// ends the round, and it also gates bonus and giant spawns.
		/// </summary>
		private List<int> SmallScores = new List<int> ();


		void Start ()
		{
			this.screen = GetComponent<Screen> ();
			Balloons = new List<Balloon> ();
			GiantBalloons = new List<GiantBalloon> ();
			this.timerRunning = true;
			// Spawning starts independently of StartBonus; until Display fills SmallScores,
			// pressing a coloured balloon takes the bomb path.
			StartCoroutine (this.SpawnBalloonRoutine ());
			StartCoroutine (this.SpawnGiantBalloonRoutine ());

			SoundManager.sharedManager ().crossInBackgroundMusic (this.backgroundMusic);
		}

		private void onBalloonPress (Balloon balloon)
		{
			if (SmallScores.Count > 0) {
				//Add Score and Remove it from Array
				if (balloon.BalloonColor == BalloonColorType.Blue || balloon.BalloonColor == BalloonColorType.Green || balloon.BalloonColor == BalloonColorType.Red || balloon.BalloonColor == BalloonColorType.Bonus) {
					// Only blue, green, red and bonus balloons reach here; an opaque balloon gets
					// no prize and, already marked pressed, stays on screen.
					var newPrize = GameObject.Instantiate (this.PrizePrefab) as GameObject;
					newPrize.SetActive (true);
					Prize addedPrize = newPrize.GetComponent<Prize> ();
					int prizeIndex = 0;
					if (balloon.BalloonColor == BalloonColorType.Bonus) {
						addedPrize.SetColorType (PrizeColorType.Diamond);
                        SoundManager.sharedManager().playEffect(prizeDiamond);

                        // The bonus picks the largest remaining value. For [5, 20, 10], the
                        // sorted-then-reversed copy is [20, 10, 5], and IndexOf returns 1, the
                        // first position holding 20.
                        int[] scoresDescending = SmallScores.ToArray ();
						Array.Sort (scoresDescending);
						Array.Reverse (scoresDescending);
						prizeIndex = SmallScores.IndexOf (scoresDescending [0]);
					} else {
						addedPrize.SetColorType (PrizeColorType.Coin);
                        SoundManager.sharedManager().playEffect(prizeCoin);
                        // Coins take a random index from 0 to Count-1.
                        prizeIndex = UnityEngine.Random.Range (0, SmallScores.Count);
					}

					newPrize.transform.parent = this.BalloonLayer.transform;
					newPrize.transform.position = balloon.transform.position;
					// Score, display and removal all use prizeIndex, so RemoveAt must come after
					// both reads.
					this.addToScore (SmallScores [prizeIndex]);
					addedPrize.ShowWin (SmallScores [prizeIndex], ScoreBar.gameObject.transform.position);
					SmallScores.RemoveAt (prizeIndex);
					// Untracked before Pop so DisableAll and Update no longer see this balloon.
					Balloons.Remove (balloon);
					balloon.Pop ();
					SoundManager.sharedManager().playEffect(collectBalloon);

				}

			} else {
				//Add Boom to Table and Remove it from Array
				var newPrize = GameObject.Instantiate (this.PrizePrefab) as GameObject;
				newPrize.SetActive (true);
				Prize addedPrize = newPrize.GetComponent<Prize> ();

				addedPrize.SetColorType (PrizeColorType.Lose);

				newPrize.transform.parent = this.BalloonLayer.transform;
				newPrize.transform.position = balloon.transform.position;
				addedPrize.Explode ();
				Balloons.Remove (balloon);
				balloon.Pop ();
				SoundManager.sharedManager().playEffect(collectBalloon);
				SoundManager.sharedManager().playEffect(prizeBomb);
				// DisableAll stops both spawn loops and pops every tracked balloon with its
				// pressed flag set, so clicks during the three-second wait do nothing.
				DisableAll();
				End ();

			}
		}

		private void onGiantBalloonPress (GiantBalloon giantBalloon)
		{
			//Always add mini balloons


			foreach (Balloon balloon in giantBalloon.GetComponentsInChildren<Balloon>()) {


				// Each child balloon is replaced by a new free balloon with its colour and pose,
				// wired to the same handlers and tracked in Balloons.
				var newBalloon = GameObject.Instantiate (this.BalloonPrefab) as GameObject;
				newBalloon.SetActive (true);
				Balloon addedBalloon = newBalloon.GetComponent<Balloon> ();
				addedBalloon.onBalloonPress += onBalloonPress;
				addedBalloon.onBalloonCollided += onBalloonCollided;
				addedBalloon.SetColorType (balloon.BalloonColor);
				Balloons.Add (addedBalloon);
				newBalloon.transform.position = balloon.transform.position;
				newBalloon.transform.rotation = balloon.transform.rotation;
				newBalloon.transform.parent = this.BalloonLayer.transform;

				Vector2 explodedSpeed = new Vector2 (UnityEngine.Random.Range (-30, 30), UnityEngine.Random.Range (-5, 5));
				// Mostly sideways burst: x in -30..29 and y in -5..4, scaled by 2000..2999.
				newBalloon.GetComponent<Rigidbody2D> ().AddForce (explodedSpeed * UnityEngine.Random.Range (2000, 3000));
			}
            SoundManager.sharedManager().playEffect(collectBalloon);
			// The copies already exist as separate objects under BalloonLayer, so popping the
			// giant does not take them with it.
			giantBalloon.Pop ();
			GiantBalloons.Remove (giantBalloon);
		}

		private void onBalloonCollided (Balloon balloon)
		{
			// Collision handlers only untrack the object; the balloon destroys itself.
			Balloons.Remove (balloon);
		}

		private void onGiantBalloonCollided (GiantBalloon giantBalloon)
		{
			GiantBalloons.Remove (giantBalloon);
		}

		private void DisableAll ()
		{
			this.timerRunning = false;
			foreach (GiantBalloon giantBalloon in GiantBalloons) {
				giantBalloon.hasGiantBalloonBeenPressed = true;
				giantBalloon.Pop ();
			}
			foreach (Balloon balloon in Balloons) {
				balloon.hasBalloonBeenPressed = true;
				balloon.Pop ();
			}
		}

		private void End ()
		{

			StartCoroutine (EndRoutine ());
		}

		private IEnumerator EndRoutine ()
		{
			yield return new WaitForSeconds (3.0f);

            SoundManager.sharedManager().crossInSpinSound();
            // Reports finalWinAmount, the total given to StartBonus, not the running score.
            screen.Close(delegate() { onBonusEnd(finalWinAmount); });
		}

		public void Display (int winAmount)
		{
			// The factory result is cast to the limited-length generator so its minimum-strip
			// settings can be set before generating.
			LimitedLengthBonusResultsGenerator generator = (LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator (BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
			generator.isMinLengthStripRequest = true;
			generator.MinimumLengthStrip = 15;
			List<BonusResultEntry> result = generator.GenerateBonusResults (winAmount, 70, minScoreValue);
			Debug.Log (string.Format ("Amount of balloons to be popped : {0}", result.Count));
			foreach (BonusResultEntry entry in result) {
				// Entry values are truncated to int as they enter the pool.
				SmallScores.Add ((int)entry.EntryValue);
			}
		}

		private void addToScore (int score)
		{
			this.score += score;
			// Killing earlier tweens lets rapid wins restart the count from the current displayed
			// value toward the new total.
			Go.killAllTweensWithTarget (this);

			var config = new GoTweenConfig ();
			config.setEaseType (GoEaseType.ExpoInOut);

			var tempScoreProperty = new IntTweenProperty ("displayedScoreProp", this.score);
			config.addTweenProperty (tempScoreProperty);

			// On completion the field is set directly to the final score.
			var tempTween = new GoTween (this, 1.0f, config, delegate(AbstractGoTween tween) {
				displayedScore = this.score;
			});
			Go.addTween (tempTween);
		}

		public override void StartBonus (int scoreAmount, Action<int> onBonusEnd)
		{
			this.finalWinAmount = scoreAmount;
			// EndRoutine invokes this callback, so it must be set before a bomb press ends the
			// round.
			this.onBonusEnd = onBonusEnd;
			this.Display (scoreAmount);
		}

		private IEnumerator SpawnBalloonRoutine ()
		{
			while (this.timerRunning) {
				var newBalloon = GameObject.Instantiate (this.BalloonPrefab) as GameObject;
				newBalloon.SetActive (true);
				Balloon addedBalloon = newBalloon.GetComponent<Balloon> ();
				addedBalloon.onBalloonPress += onBalloonPress;
				addedBalloon.onBalloonCollided += onBalloonCollided;
				int RandomBonus = UnityEngine.Random.Range (0, 100);
				// Range(0,100) above 90 means 91..99, so nine spawns in a hundred become bonus
				// balloons while prizes remain. The rest are blue, green or red, since Range(1,4)
				// gives 1..3.
				if (RandomBonus > 90 && SmallScores.Count > 0) {
					addedBalloon.SetColorType (BalloonColorType.Bonus);
				} else {
					switch (UnityEngine.Random.Range (1, 4)) {
						//===	BLUE ===========================================
						case 1: 
							addedBalloon.SetColorType (BalloonColorType.Blue);
							break;
						
							//===	GREEN ===========================================
						case 2: 
							addedBalloon.SetColorType (BalloonColorType.Green);
							break;
						
							//===	RED ===========================================
						case 3: 
							addedBalloon.SetColorType (BalloonColorType.Red);
							break;
					}
				}
				// x spans 0..1023 and y is -100; position is set after parenting, so these are
				// world coordinates.
				Vector3 newBalloonPosition = new Vector3 (UnityEngine.Random.Range (0, 1024), -100, this.BalloonLayer.transform.position.z);
				Balloons.Add (addedBalloon);
				newBalloon.transform.parent = this.BalloonLayer.transform;
				newBalloon.transform.position = newBalloonPosition;
				this.timerInterval = UnityEngine.Random.Range (this.timerIntervalMin, this.timerIntervalMax);
				// Dividing by 10.0f gives gaps of 0.1 to 0.9 seconds.
				yield return new WaitForSeconds (this.timerInterval / 10.0f);
			}
		}

		private IEnumerator SpawnGiantBalloonRoutine ()
		{

			while (this.timerRunning) {
				//Spawn Giant Balloon Occasionally.
				int RandomBonus = UnityEngine.Random.Range (0, 100);
				// Nine chances in a hundred per one-second tick, and only while prizes remain.
				if (RandomBonus > 90 && SmallScores.Count > 0) {
					var newBalloon = GameObject.Instantiate (this.GiantBalloonPrefab) as GameObject;
					newBalloon.SetActive (true);
					GiantBalloon addedBalloon = newBalloon.GetComponent<GiantBalloon> ();
					addedBalloon.onGiantBalloonPress += onGiantBalloonPress;
					addedBalloon.onGiantBalloonCollided += onGiantBalloonCollided;
					GiantBalloons.Add (addedBalloon);
					// Unlike small balloons, x here is bounded by the screen width in pixels, and
					// y is -200.
					Vector3 newGiantBalloonPosition = new Vector3 (UnityEngine.Random.Range (0, UnityEngine.Screen.width), -200, this.BalloonLayer.transform.position.z);
					newBalloon.transform.parent = this.BalloonLayer.transform;
					newBalloon.transform.position = newGiantBalloonPosition;


				}

				yield return new WaitForSeconds (1.0f);
			}
		}

		// Update is called once per frame
		void Update ()
		{
			//Mouse Clicking Function
			if (Input.GetMouseButtonDown (0)) {

				//Raycast to get click location
				Vector2 clickPoint = Input.mousePosition;
				// A zero-direction raycast reports the collider under the clicked world point.
				RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (clickPoint), Vector2.zero);
				if (hit) {
					System.Object clickedObject = null;
					foreach (Balloon balloon in Balloons) {
						if (hit.collider.gameObject == balloon.gameObject) {
							clickedObject = balloon;
						}
					}
					// Giants are checked after small balloons, and any later match overwrites
					// clickedObject.
					foreach (GiantBalloon giantBalloon in GiantBalloons) {
						if (hit.collider.gameObject == giantBalloon.gameObject) {
							clickedObject = giantBalloon;
						}
					}

					if (clickedObject != null && clickedObject is Balloon) {
						((Balloon)clickedObject).PressBalloon ();
					}
					if (clickedObject != null && clickedObject is GiantBalloon) {
						((GiantBalloon)clickedObject).PressGiantBalloon ();
					}
				}
			}
		}
	}
}
