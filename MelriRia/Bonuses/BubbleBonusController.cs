/*
 * Runs a timed bubble-popping bonus round. A countdown starts from the play or autoplay button,
 * and the spawner fills the field. Every pop reported by a bubble comes back here through a
 * callback, which adds score, counts combos, spawns a particle and requests a replacement bubble.
 * Sand-clock bubbles pause the countdown through a shared pause counter, which also stops and
 * restarts the background music. When the countdown reaches zero the screen closes, and the
 * callbacks registered through StartBonus receive the final score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MelriRia.Bonuses;
using System;
using TMPro;

namespace MelriRia.Bonuses
{
	[RequireComponent (typeof (Screen))]
	public class BubbleBonusController : AbstractBonus {
		private AudioSource audioSource;

		public const int DEBUG_MODE = 1;
		
		/// <summary>
		/// Set in Awake and read by bubbles and the spawner to reach the list, sounds and scoring,
		/// so only the most recently awakened controller is reachable.
		/// </summary>
		public static BubbleBonusController instance;
		
		public GameObject bubbleSpawner;
		
		public tk2dUIItem playButton;
		public tk2dUIItem autoplayButton;
		public GameObject autoplayIndicationSprite;
		/// <summary>
		/// Accumulated points, shown in winText after every change and handed to onBonusEnd when
		/// the round ends.
		/// </summary>
		private int score;
		
		/// <summary>
		/// Per-type pop counts toward the next combo. Each resets to zero when it reaches its
		/// threshold below, so with BOMB_COMBO 5 the fifth, tenth and fifteenth bomb pops each
		/// award a combo.
		/// </summary>
		private int bombCounter;
		private int timeCounter;
		private int gemCounter;

		private int BOMB_COMBO = 5;
		private int TIME_STOPPER_COMBO = 4;
		private int GEM_COMBO = 4;

		/// <summary>
		/// Points added on top of the normal score when a combo of the matching type completes.
		/// </summary>
		private int BOMB_COMBO_WIN = 50;
		private int TIME_STOPPER_COMBO_WIN = 50;
		private int GEM_COMBO_WIN = 50;

		public GameObject winText;
		public GameObject timeText;
		public GameObject startLayer;
		public GameObject comboLabel;
		public GameObject comboText;
		public GameObject comboWinText;
		
		/// <summary>
		/// Countdown in seconds, decremented by Timer; the round starts at 30, shown as 00:30.
		/// </summary>
		private int time = 30;
		
		public AudioClip bombFuseSound;
		public AudioClip bombExplodeSound;
		public AudioClip gemBonusSound;
		public AudioClip tickTockSound;
		public AudioClip comboSound;
		public AudioClip bubblePopSound;
		public AudioClip backgroundMusic;

		public ParticleSystem coinFountainParticle;
		public GameObject bubblePopParticle;

		public List<BubbleHandler> bubbleList = new List<BubbleHandler>();
		
		private BubbleSpawner bubbleSpawnerScript;

		/// <summary>
		/// Multicast callback built up by StartBonus and invoked once with the score after the
		/// screen closes, so StartBonus must have been called before the round ends or the
		/// invocation has no target and throws.
		/// </summary>
		private Action<int> onBonusEnd;
		
		private Screen myScreen;

		/// <summary>
		/// Number of active time pauses. Overlapping sand clocks each add one, and the countdown
		/// and music only resume when it returns to zero.
		/// </summary>
		public int timePauseCount = 0;

		/// <summary>
		/// Combo banners still waiting to fade, which lets overlapping combos keep the label up
		/// until the last one's two-second delay expires.
		/// </summary>
		private int comboCount = 0;

		private bool m_AutoPlay;
		public bool isAutoPlay{
			get{
				return m_AutoPlay;
			}
		}
		
		/// <summary>
		/// Formats seconds as 00:SS, padding a single digit with a zero: 30 gives 00:30 and 7 gives
		/// 00:07; only values below 100 fit the two-digit field.
		/// </summary>
		private string timeToStr(int time) {
			if (time >= 10) {
				return "00:" + time.ToString();
			}
			else {
				return "00:0" + time.ToString();
			}
		}
		
		public void updateScore(int scoreToAdd) {
			this.score += scoreToAdd;
			winText.GetComponent<TextMeshPro>().text = this.score.ToString();
		}
		
		/// <summary>
		/// Counts a popped bubble toward its type's combo; only BOMB, FREEZE_TIME and GEM are
		/// counted. On reaching the threshold it awards the combo points immediately and prepares
		/// the banner texts.
		/// </summary>
		public void updateComboData(BUBBLE_TYPE bubbleType) {

			bool comboCompleted = false;
			string comboTextValue = null;
			string comboWinTextValue = null;
			switch (bubbleType) {
			case BUBBLE_TYPE.BOMB:
				bombCounter++;
				if (bombCounter == BOMB_COMBO) {
					bombCounter = 0;
					comboTextValue = "BOMB MASTER";
					comboWinTextValue = "+" + BOMB_COMBO_WIN.ToString();
					comboCompleted = true;
					updateScore(BOMB_COMBO_WIN);
				}
				break;
			case BUBBLE_TYPE.FREEZE_TIME:
				timeCounter++;
				if (timeCounter == TIME_STOPPER_COMBO) {
					timeCounter = 0;
					comboTextValue = "TIME WIZARD";
					comboWinTextValue = "+" + TIME_STOPPER_COMBO_WIN.ToString();
					comboCompleted = true;
					updateScore(TIME_STOPPER_COMBO_WIN);
				}
				break;
			case BUBBLE_TYPE.GEM:
				gemCounter++;
				if (gemCounter == GEM_COMBO) {
					gemCounter = 0;
					comboTextValue = "GEM HUNTER";
					comboWinTextValue = "+" + GEM_COMBO_WIN.ToString();
					comboCompleted = true;
					updateScore(GEM_COMBO_WIN);
				}
				break;
			default:
				break;
			}

			// Restarts the coin fountain and shows the label. Each completed combo schedules its
			// own comboRemoveLayer, and comboCount decides which of them actually fades.
			if (comboCompleted) {
				coinFountainParticle.Stop();
				comboCount++;
				Debug.Log("----------- COMBOCOUNT IS " + comboCount);
				comboLabel.SetActive(true);
				SoundManager.sharedManager().playEffect(comboSound, null);
				coinFountainParticle.Play();
				comboText.GetComponent<tk2dTextMesh>().text = comboTextValue;
				comboWinText.GetComponent<tk2dTextMesh>().text = comboWinTextValue;
				StartCoroutine(comboRemoveLayer());
			}
		}

		/// <summary>
		/// Fades the combo label's text meshes to transparent over one second, with all three
		/// tweens inserted at time zero so they run in parallel. The target RGB comes from the
		/// first text mesh, with alpha zero. The label needs at least three tk2dTextMesh children
		/// or the indexing throws.
		/// </summary>
		private GoTweenFlow fadeComboLayer(){
			GoTweenConfig comboFadeConfig = new GoTweenConfig();
			ColorTweenProperty fadeColor = new ColorTweenProperty("color", new Color(this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[0].color.r,
			                                                                         this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[0].color.g,
			                                                                         this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[0].color.b,
			                                                                         0.0f), false);
			ColorTweenProperty fadeColor2 = new ColorTweenProperty("color2", new Color(this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[0].color2.r,
			                                                                           this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[0].color2.g,
			                                                                           this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[0].color2.b,
			                                                                           0.0f), false);

			comboFadeConfig.addTweenProperty(fadeColor);
			comboFadeConfig.addTweenProperty(fadeColor2);
			
			GoTweenFlow flow = new GoTweenFlow();
			
			for (int i = 0; i < 3; i++) {
				GoTween tmpTween = new GoTween(this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i], 1.0f, comboFadeConfig);
				flow.insert(0, tmpTween);
			}
			
			// Restores full alpha after the fade so the texts are visible the next time the label
			// is activated, then stops the fountain and hides the label.
			flow.setOnCompleteHandler((x) => {
				for (int i = 0; i < 3; i++) {
				this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color = new Color(this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color.r,
				                                                                             this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color.g,
				                                                                             this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color.b,
				                                                                             1.0f);
				this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color2 = new Color(this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color2.r,
				                                                                              this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color2.g,
				                                                                              this.comboLabel.GetComponentsInChildren<tk2dTextMesh>()[i].color2.b,
				                                                                              1.0f);
				}

				this.coinFountainParticle.Stop();
				this.comboLabel.SetActive(false);
			});
			return (flow);
		}
		
		/// <summary>
		/// Example: combos at 0 s and 1 s raise comboCount to 2. At 2 s it drops to 1 and nothing
		/// fades; at 3 s it reaches 0 and the fade starts.
		/// </summary>
		private IEnumerator comboRemoveLayer() {
			yield return new WaitForSeconds(2.0f);
			comboCount--;
			if (comboCount == 0) {
				GoTweenFlow comboFadeFlow = fadeComboLayer();
				comboFadeFlow.play();	
			}
		}
		
		public void updateTime(int timeToDisp) {
			timeText.GetComponent<TextMeshPro>().text = timeToStr(timeToDisp);
		} 
		
		public override void StartBonus(int scoreAmount, Action<int> onBonusEnd) {
			this.onBonusEnd += onBonusEnd;
		}
		
		/// <summary>
		/// Wires the spawner to this controller's pause, resume, pop and created handlers. The
		/// spawner passes them to each bubble it creates, so this must run before spawning begins,
		/// which waiting for a play button ensures.
		/// </summary>
		void Awake() {
			myScreen = this.GetComponent<Screen>();
			instance = this;

			updateScore(0);
			updateTime(time);

			bubbleSpawnerScript = bubbleSpawner.GetComponent<BubbleSpawner>();
			bubbleSpawnerScript.setActionTimePause(setTimePause);
			bubbleSpawnerScript.setActionTimeResume(setTimeResume);
			bubbleSpawnerScript.setActionControllerPopBubble(bubblePop);
			bubbleSpawnerScript.setOnBubbleCreated(onBubbleCreated);

			playButton.OnClick += OnPlay;
			autoplayButton.OnClick += OnAutoPlay;
		}
		
		// Use this for initialization
		void Start () {
		
		}

		public void OnPlay(){
			//Make sure this is disabled
			m_AutoPlay = false;
			gameStart();
		}

		/// <summary>
		/// Shared by both buttons: hides the start layer and starts the countdown, the spawner and
		/// the music together.
		/// </summary>
		private void gameStart()
		{
			startLayer.SetActive(false);
			StartCoroutine(this.Timer());
			
			BubbleSpawner.instance.BeginSpawn();
			
			startBkMusic();
		}

		/// <summary>
		/// In autoplay, the tap item on each new bubble is disabled as soon as the bubble is
		/// created.
		/// </summary>
		private void onBubbleCreated(BubbleHandler bubble){
			if(m_AutoPlay){
				bubble.GetComponentInChildren<tk2dUIItem>().enabled = false;
			}
		}

		/// <summary>
		/// The flag is set before gameStart so that bubbles from the initial fill already see it in
		/// onBubbleCreated.
		/// </summary>
		public void OnAutoPlay(){
			m_AutoPlay = true;
			if(autoplayIndicationSprite){
				autoplayIndicationSprite.SetActive(true);
			}
			gameObject.AddComponent<BubbleBonusAutoPlay>();
			gameStart();
		}

		public void popBubbleParticle(BubbleHandler bubble) {
			Vector3 particlePos = bubble.transform.position;
			// Places the particle 100 units lower on z than the bubble, keeping its x and y.
			particlePos = new Vector3(particlePos.x, bubble.transform.position.y, bubble.transform.position.z - 100);
			GameObject tmpParticle = Instantiate (this.bubblePopParticle, particlePos, Quaternion.identity) as GameObject;
			ParticleSystem ps = tmpParticle.GetComponent<ParticleSystem>();
			ps.Play();
		}
		
		
		/// <summary>
		/// Single exit for every bubble. State 2 plays the sound, adds (int)bubbleType points and
		/// counts the combo; state 3 skips sound and points but still counts the combo; state 1
		/// scores without a combo; state 0 only removes. The enum's numeric value is the point
		/// value.
		/// </summary>
		private void bubblePop(BubbleHandler bubble, int state) {
			
			//state: 0) removal 1) score-up 2) regular pop 3)special pop
			if (state > 0) {
				if (state != 3) {
					SoundManager.sharedManager().playEffect(bubblePopSound, null);
					updateScore((int)bubble.bubbleType);
				}
				if (state == 2 || state == 3) {
					updateComboData(bubble.bubbleType);
				}
				popBubbleParticle(bubble);
			}
			// The bubble is always removed and destroyed, then one replacement is created, so
			// every pop keeps the number of bubbles on the field unchanged.
			bubbleList.Remove(bubble);
			Destroy(bubble.gameObject);
			
			bubbleSpawnerScript.CreateRandomBubble();
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public void setTimePause() {
			timePauseCount++;
			stopBkMusic();
		}
		
		/// <summary>
		/// Only the resume that brings the counter back to zero restarts the music, so an earlier
		/// sand clock ending does not cut a later one short.
		/// </summary>
		public void setTimeResume() {
			timePauseCount--;
			if (timePauseCount == 0) {
				startBkMusic();
			}
		}
		
		/// <summary>
		/// Creates the AudioSource lazily on first use; stopBkMusic relies on this having run,
		/// which gameStart does before any bubble can pause time.
		/// </summary>
		public void startBkMusic() {
			if (!audioSource)
				audioSource = gameObject.AddComponent<AudioSource>();
			
			audioSource.clip = this.backgroundMusic;
			audioSource.loop = true;
			audioSource.Play();
		}
		
		public void stopBkMusic() {
			audioSource.Stop();
		}
		
		
		/// <summary>
		/// Ticks once per second. A paused tick still waits a second but leaves time unchanged, so
		/// pauses lengthen the round: 30 unpaused ticks plus one 5-second sand clock end after
		/// about 35 seconds, then one extra second passes before closing.
		/// </summary>
		private IEnumerator Timer()
		{
			while(time > 0 ) {
				if (this.timePauseCount == 0) {
					time--;
					updateTime(time);
				}
				yield return new WaitForSeconds(1f);
			}
			yield return new WaitForSeconds(1f);
			SoundManager.sharedManager().crossInSpinSound();
			// onBonusEnd runs only after the close completes, receiving the score at that moment.
			myScreen.Close(() => 
			               {
								onBonusEnd(score);
			               });
		}
	}
}
