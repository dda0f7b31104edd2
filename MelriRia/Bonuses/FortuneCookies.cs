/*
 * Runs a fortune-cookie bonus round on a Screen. StartBonus asks a results generator for entries
 * for the given amount, turns them into a queue of cookie outcomes ending with one END cookie, and
 * stores the queue. Each tap on a child Cookie takes the next outcome, shows a matching ribbon,
 * plays a random crunch sound and cracks the cookie open. When the crack finishes, the win is
 * added to a tweened score label. A VIP outcome resets the other cookies and fades to the VIP
 * background, while an END outcome plays the cash-out sound, closes the screen and reports through
 * onBonusEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia.Bonuses
{
	[RequireComponent(typeof(Screen))]
	public class FortuneCookies : AbstractBonus
	{
		public System.Action<int> onBonusEnd;
		public AudioClip backgroundMusic;
		public AudioClip cashOut;
		public AudioClip vipUpgrade;
		public AudioClip[] cookieCrunchSound;
		public tk2dTextMesh scoreText;
		private int score;
		private int displayedScore;
		
		/// <summary>
		/// The setter writes the field and the formatted label together, so each step of the tween
		/// in addToScore refreshes the text.
		/// </summary>
		public int displayedScoreProp {
			get { return 
					displayedScore;}
			set {
				displayedScore = value;
				scoreText.text = Tools.getNumericFormatString(value);
			}
		}
		public GameObject background;
		public GameObject vipBackground;
		private Screen screen;
		private Queue<CookieData> bonusGameResult;
		private List<Cookie> cookiesList;
		/// <summary>
		/// Ribbon thresholds for getSpriteForResult: 150 or more picks the richest ribbon, 75 to
		/// 149 the lucky-day one, and below 75 the plain one; for example, 100 gives the lucky-day
		/// ribbon.
		/// </summary>
		private readonly int LOW_SCORE = 75;
		private readonly int HIGH_SCORE = 150;
		
		void Start(){
			screen = GetComponent<Screen>();
			
			SoundManager.sharedManager().crossInBackgroundMusic(backgroundMusic);
			cookiesList = new List<Cookie>();
			Cookie[] cookies = gameObject.GetComponentsInChildren<Cookie>();
			cookiesList.AddRange(cookies);
			foreach(Cookie cookieObject in cookies){
				cookieObject.onCookieTouch += onCookieTouch;
			}
		}
		
		/// <summary>
		/// VIP and END are checked before the amount, so their ribbons ignore winAmount; cookies
		/// that are not on the left use the "-1" variant of the same name.
		/// </summary>
		private string getSpriteForResult(CookieData cookieData, bool isLeft){
			string result = string.Empty;
			if(cookieData.type == CookieType.VIP){
				result = "ribbon-the-best-is-yet-to-come";
			}else if(cookieData.type == CookieType.END){
				result = "ribbon-better-luck-next-time";
			}else if(cookieData.winAmount >= HIGH_SCORE){
				result = "ribbon-youre-about-to-get-rich";
			}else if(cookieData.winAmount >= LOW_SCORE){
				result = "ribbon-this-is-your-lucky-day";
			}else{
				result = "ribbon-how-fortunate";
			}
			if(!isLeft){
				result+="-1";
			}
			return result;
		}
		
		private void addToScore(int score){
			this.score += score;
			// Stopping running tweens on this object lets a quick second win restart the count
			// from the current shown value toward the new total.
			Go.killAllTweensWithTarget(this);
			var config = new GoTweenConfig()
				.setEaseType(GoEaseType.CubicOut);
			var property = new IntTweenProperty("displayedScoreProp", this.score,false);
			config.addTweenProperty(property);
			// On completion the field is set to the exact total without touching the label.
			var tween = new GoTween ( this, 1.0f, config, completedTween => {
				displayedScore = this.score;
			});
			Go.addTween(tween);
		}
		private void fadeBackgroundToVip(System.Action onCompletion){
			var sprite = background.GetComponent<SpriteRenderer>();
			var config = new GoTweenConfig()
				.setEaseType(GoEaseType.CubicOut);
			// Fades the sprite's alpha to zero over two seconds before the callback hides the
			// background.
			var property = new ColorTweenProperty("color", new Color(1,1,1,0), false);
			config.addTweenProperty( property );
			var tween = new GoTween ( sprite, 2.0f, config, completedTween => {
				onCompletion();
			});
			Go.addTween(tween);
		}

		private void onCookieTouch(object sender, System.EventArgs args){
			Cookie cookie = (Cookie)sender;

			CookieData cookieData = getNextResult();
			string spriteName = getSpriteForResult(cookieData, cookie.isLeft);
			cookie.ribbonSprite.GetComponent<tk2dSprite>().SetSprite(spriteName);

			// Turning the button off keeps the same cookie from drawing a second outcome.
			cookie.cookieButton.enabled = false;

			AudioClip crunchSound = cookieCrunchSound[UnityEngine.Random.Range(0, cookieCrunchSound.Length)];
			SoundManager.sharedManager().playEffect(crunchSound);

			// The score and the VIP or END handling wait for the crack animation's callback.
			cookie.CrackOpen(cookieData, new System.Action(() => {
				int scoreAmount = cookieData.winAmount;
				addToScore(scoreAmount);
				if(cookieData.type == CookieType.VIP){
					ResetToVip(cookie);
				}else if(cookieData.type == CookieType.END){
					End();
				}
			}));
		}

		private void ResetToVip(Cookie vipCookie){
			foreach(Cookie cookieObject in cookiesList){
				// The VIP cookie stays open while every other cookie goes back to its closed
				// state.
				if(cookieObject!=vipCookie){
					cookieObject.Reset();
				}
			}
			// Taps are blocked during the two-second wait and the fade; afterwards every cookie,
			// including the VIP one, switches to VIP mode.
			Disable();
			StartCoroutine(VipRoutine());
		}
		private IEnumerator VipRoutine(){
			yield return new WaitForSeconds(2.0f);

			SoundManager.sharedManager().playEffect(vipUpgrade);

			fadeBackgroundToVip(new System.Action(() => {
				background.SetActive(false);
				foreach(Cookie cookieObject in cookiesList){
					cookieObject.ResetToVIP();
				}
			}));
		}

		private void End(){
			Disable();
			StartCoroutine(EndRoutine());
		}
		private IEnumerator EndRoutine(){
			SoundManager.sharedManager().playEffect(cashOut);
			// The four-second wait gives the cash-out sound time to play before the screen closes.
			yield return new WaitForSeconds(4f);
			SoundManager.sharedManager().crossInSpinSound();
			screen.Close(new System.Action(() => {
				// Reports the amount passed to StartBonus, not the running score total.
				onBonusEnd(finalWinAmount);
			}));
		}
		
		//----------------------other logic-----------------//
		private void Destroy(){
			foreach(Cookie cookieObject in cookiesList){
				cookieObject.onCookieTouch -= onCookieTouch;
			}
		}
		private void Enable(){
			foreach(Cookie cookieObject in cookiesList){
				cookieObject.Enable();
			}
		}
		private void Disable(){
			foreach(Cookie cookieObject in cookiesList){
				cookieObject.Disable();
			}
		}
		
		private CookieData getNextResult(){
			CookieData result;
			// Once the queue is used up, each further tap gets a 100-point SCORE cookie.
			if(0 < bonusGameResult.Count){
				result = bonusGameResult.Dequeue();
			}else{
				result = new CookieData(100, CookieType.SCORE);
			}
			return result;
		}

		public void StartGameWithResult(Queue<CookieData> bonusGameResult){
			this.bonusGameResult = bonusGameResult;
		}
		
		private int finalWinAmount;
		public override void StartBonus (int scoreAmount,  Action<int> onBonusEnd)
		{
			finalWinAmount = scoreAmount;
			LimitedLengthWithLevelsBonusResultsGenerator generator = (LimitedLengthWithLevelsBonusResultsGenerator)(BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithLevels));
			generator.m_MaxLevels = 1;
			generator.m_LevelItemsAmount = 6;
			// Entries that are not values (DecimalValue) become VIP cookies with a zero win, so a
			// VIP tap adds nothing to the score.
			List<BonusResultEntry> bonusResultEntryList = generator.GenerateBonusResults(scoreAmount, 11, 25);
			Queue<CookieData> cookiesQueue = new Queue<CookieData>();
			
			// Each entry becomes one cookie in the same order, and END is queued last, so the
			// round ends after every generated entry has been opened.
			for(int i=0; i<bonusResultEntryList.Count; i++)
			{
				if(bonusResultEntryList[i].EntryType == BonusEntryType.DecimalValue)
				{
					CookieData lvlCookie = new CookieData((int)bonusResultEntryList[i].EntryValue, CookieType.SCORE);
					cookiesQueue.Enqueue(lvlCookie);
				}
				else
				{
					CookieData vipCookie = new CookieData(0, CookieType.VIP);
					cookiesQueue.Enqueue(vipCookie);
				}
			}
			CookieData endCookie = new CookieData(0, CookieType.END);
			cookiesQueue.Enqueue(endCookie);
			
			// The handler is added to any handlers already on the delegate rather than replacing
			// them.
			this.onBonusEnd += onBonusEnd;
			StartGameWithResult(cookiesQueue);
		}
	}
}
