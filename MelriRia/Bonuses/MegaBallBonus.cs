/*
 * Runs a cannon-and-pegs skill bonus: the cannon swings back and forth until a click fires the
 * ball, which falls through a staggered grid of pegs toward chests placed in shuffled positions.
 * Pegs and chests report their collisions back to this class. A chest adds its score and rounds
 * values and starts a new round, which restores all pegs. A ball that falls below y = 0 only uses
 * up the shot. Once no rounds are left, it waits two seconds, passes the score to the callback
 * stored by StartBonus and closes the screen.
 */
using UnityEngine;
using System.Collections;
using MelriRia;
using System;
using System.Collections.Generic;

namespace MelriRia.Bonuses
{
	public class MegaBallBonus : AbstractBonus
	{
		//---------------Prefabs-------------------
		[Header("Game Prefabs:")]
		public GameObject m_BallObject;
		public GameObject m_PegObject;
		
		
		//------------Active Game Objects-------------
		[Header("Game Active Objects:")]
		public GameObject m_CanonObject;
		public GameObject m_PegsContainerObject;
		public GameObject m_BallSpawnAnchorObject;
		public GameObject m_ScoreTextObject;
		public GameObject m_RoundsTextObject;
		public GameObject m_UIObject;
		
		
		//--------------Sounds------------------------
		[Header("Sounds:")]
		public AudioClip m_PegHit;
		public AudioClip m_CanonShot;
		public AudioClip m_ChestHit;
		
		//-----------------Bonus Properties-------------------
		[Header("Bonus Properties:")]
		public uint m_StartingRounds = 3;

		public float m_CanonRotationSpeed = 250;
		public float m_CanonRotationRange = 160;
		
		private System.Action<int> m_CallbackBonusEnd;
		
		//-----------------Internal Variables-----------------
		private List<GameObject> m_Pegs;
		
		private GameObject m_Ball;
		private ITextComponent m_ScoreText;
		private ITextComponent m_RoundsText;
		
		private int m_ScoreAmount;
		private int m_RoundsAmount;
		
		private MegaBallStage m_GameStage;
		private Vector3 m_BufferedRotationVector = new Vector3();
		
		private Screen m_Screen;
		
		private uint m_PegsHitThisRound;
		
		/// <summary>
		/// The setter also refreshes the on-screen text, so it needs m_ScoreText from Awake.
		/// </summary>
		public int m_Score
		{
			get
			{
				return m_ScoreAmount;
			}
			set
			{
				m_ScoreText.text = value.ToString();
				m_ScoreAmount = value;
			}
		}
		
		/// <summary>
		/// Like m_Score, it writes to its text object and needs Awake to have run first.
		/// </summary>
		public int m_Rounds
		{
			get
			{
				return m_RoundsAmount;
			}
			set
			{
				m_RoundsText.text = value.ToString();
				m_RoundsAmount = value;
			}
		}
		
		//------Bonus internal Enums-------
		public enum MegaBallStage
		{
			BALL_DROP, USER_INPUT, NONE
		}
		
		//-------Unity overrides-----------
		void Awake()
		{
			m_ScoreText = m_ScoreTextObject.GetComponent<ITextComponent>();
			m_RoundsText = m_RoundsTextObject.GetComponent<ITextComponent>();
			m_Screen = GetComponent<Screen> ();
			tk2dUIItem uiItem = m_UIObject.GetComponent<tk2dUIItem>();
			uiItem.OnDown+= this.onUserClick;
		}
		
		void Start()
		{
			m_GameStage = MegaBallStage.USER_INPUT;
			buildPegs();	
			randomizeChests();
			
			m_Ball = (GameObject)Instantiate(m_BallObject);
			m_Ball.SetActive (false);
			m_Ball.transform.position = m_BallSpawnAnchorObject.transform.position;
			
			m_Ball.transform.SetParent(this.transform, true);
			
			m_Score = 0;
			m_Rounds = (int) m_StartingRounds;
			startRound();
		}
		
		void Update()
		{
			if(m_GameStage == MegaBallStage.USER_INPUT )
			{
				// Triangle wave over time. With speed 250 and range 160, Time.time*250 % 320 runs
				// from 0 to 320, subtracting 160 and taking the absolute value gives 160 down to 0
				// and back up, and subtracting 80 gives a swing between 80 and -80 degrees every
				// 1.28 seconds.
				m_BufferedRotationVector.z = Math.Abs(Time.time * m_CanonRotationSpeed %(m_CanonRotationRange*2) -m_CanonRotationRange) - m_CanonRotationRange*0.5f;
				m_CanonObject.transform.eulerAngles = m_BufferedRotationVector;
			}
			
			// A ball that drops below y=0 without hitting a chest uses up the shot. Play goes back
			// to input, or the bonus ends when no rounds are left.
			if(m_GameStage == MegaBallStage.BALL_DROP && m_Ball.transform.position.y < 0)
			{
				m_Ball.SetActive (false);
				// This path goes back to input without calling startRound, so pegs hit on the
				// missed shot stay hidden and the pitch counter keeps rising.
				if(m_Rounds <= 0)
				{
					finishBonus();
				}
				else
				{
					m_GameStage = MegaBallStage.USER_INPUT;
				}
			}
		}
		
		//------------------Bonus Overrides-----------------
		public override void StartBonus (int scoreAmount, Action<int> onBonusEnd)
		{
			
			m_CallbackBonusEnd = onBonusEnd;

		}
		
		public override BonusType getBonusType ()
		{
			return BonusType.SKILL;
		}
		
		//------------------Event Handlers-------------------
		public void onUserClick()
		{
			if(m_GameStage == MegaBallStage.USER_INPUT)
			{
				// The round is spent when the ball is fired, so the final shot sets m_Rounds to 0
				// and its outcome decides whether the bonus ends.
				m_Rounds--;
				m_Ball.SetActive (true);
				Vector3 fireDirection = m_BallSpawnAnchorObject.transform.position-m_CanonObject.transform.position;
				
				m_Ball.transform.position = m_BallSpawnAnchorObject.transform.position;
				// Velocity is ten times the offset from the cannon to the spawn anchor, so it
				// follows the cannon's current angle.
				m_Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(fireDirection.x*10,fireDirection.y*10);
				
				m_GameStage = MegaBallStage.BALL_DROP;
				SoundManager.sharedManager().playEffectFromClip(m_CanonShot);
			}
		}
		
		public void onPegCollosion(MegaBallPeg peg)
		{
			// Pitch rises by 0.05 for each peg already hit this round: the first plays at 1.0 and
			// the fifth at 1.2.
			SoundManager.sharedManager().playEffectFromClip(m_PegHit,1.0f + m_PegsHitThisRound*0.05f);
			// Hiding the peg means each peg counts once until startRound reactivates it.
			peg.gameObject.SetActive(false);
			m_PegsHitThisRound++;
		}
		
		public void onChestEnter(MegaBallChest chest)
		{
			SoundManager.sharedManager().playEffectFromClip(m_ChestHit);
			
			m_Score += chest.m_ScoreValue;
			// A chest can award extra rounds, which are added before startRound checks whether any
			// remain.
			m_Rounds += chest.m_RoundsValue;
			
			chest.playWin();
			
			startRound();
		}
		
		//-------------------Private methods-------------------
		private void startRound()
		{
			m_Ball.SetActive (false);
			
			// The game ends when no rounds are left.
			if(m_Rounds <= 0)
			{
				finishBonus();
			}
			else
			{
				m_PegsHitThisRound = 0;
				foreach(GameObject peg in m_Pegs)
				{
					peg.SetActive(true) ;
				}
				
				m_GameStage = MegaBallStage.USER_INPUT;
			}
		}
		
		private void buildPegs()
		{ 
			//Cache 1024 coordinates
			float sizeBasedOnCoordinates = 1024.0f; 
			// 13 by 8 gives 104 pegs.
			int numberOfPegsOnX = 13;
			int numberOfPegsOnY = 8;
			
			m_Pegs = new List<GameObject>(numberOfPegsOnX*numberOfPegsOnY);
			
			// 1024 / 14 is about 73.14 units between pegs.
			float pegIntervalWidth = sizeBasedOnCoordinates/(numberOfPegsOnX+1);
			
			for(int j = 0; j< numberOfPegsOnY; j++)
			{
				for(int i = 0; i < numberOfPegsOnX; i++)
				{
				 	// x = -512 + 73.14·i + 54.86, with odd rows shifted a further 36.57 so the
				 	// rows stagger; y is 36.57·j, up to about 256. With worldPositionStays false
				 	// these values end up as positions local to the container.
				 	GameObject newPeg = (GameObject)Instantiate(m_PegObject,new Vector3(-sizeBasedOnCoordinates*0.5f + pegIntervalWidth*i+j%2*pegIntervalWidth*0.5f+pegIntervalWidth*0.75f, pegIntervalWidth*0.5f*j ,-1) ,new Quaternion()); 
					newPeg.GetComponent<MegaBallPeg>().m_Bonus = this;
					newPeg.transform.SetParent(m_PegsContainerObject.transform,false);
					m_Pegs.Add(newPeg);
				}
			}
		}
		
		private void randomizeChests()
		{
			MegaBallChest[] chestArray = GetComponentsInChildren<MegaBallChest>();
			List<MegaBallChest> randomizeList = new List<MegaBallChest>(chestArray);
			Stack<Vector3> allPositions = new Stack<Vector3>(randomizeList.Count);
			// Draws the chests in random order and stacks their positions, then pops one position
			// onto each chest in array order. The result is a random permutation in which every
			// original position is used exactly once.
			while(randomizeList.Count > 0)
			{
				int randomIndex = UnityEngine.Random.Range(0,randomizeList.Count);
				MegaBallChest selectedChest = randomizeList[randomIndex];
				randomizeList.RemoveAt(randomIndex);
				allPositions.Push(selectedChest.transform.localPosition);
			}
			
			foreach(MegaBallChest chest in chestArray)
			{
				chest.transform.localPosition = allPositions.Pop();
			}
		}
		
		private void finishBonus()
		{
			m_GameStage = MegaBallStage.NONE;
			StartCoroutine(finishRoutine());
		}
		
		private IEnumerator finishRoutine()
		{
			float waitTime = 2.0f;
			yield return new WaitForSeconds(waitTime);
			// The score is reported first, and the screen is closed after that with an empty
			// completion callback.
			m_CallbackBonusEnd(m_Score);
			
			m_Screen.Close(delegate() {
				return;
			} );
		}
	}
}
