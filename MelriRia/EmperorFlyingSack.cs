/*
 * Runs the flying-sack bonus. After a 0.2 s delay the sack follows a spline built from sackPath.
 * If the path ends unpressed, the screen closes and reports 0 with false. Pressing the sack stops
 * the path, floats a fading "+amount" label and shoots 20 coins along a curve to the target. When
 * the last coin lands, it closes and reports m_coinAmount with true.
 * informAboutCoinTargetPosition, setInitialCoinAmount and setOnClosedAction should be called
 * before StartMoving, since both outcomes read those values. The instructions show only until the
 * preference key has been written once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoKit;
using UnityEngine;
using TMPro;

namespace MelriRia
{
	public class EmperorFlyingSack : MonoBehaviour, IFlyingSackScreen
	{
		public GameObject                       	scoreTextObj;
		public GameObject                       	m_SackObject;
		private ITextComponent                  	scoreText;

		public GameObject                       	coinPrefab;
		public AudioClip                        	pressedSound;
		private Vector3                         	shootingCoinMidPoint;
		
		private Screen                          	screen;
		private Animator                        	sackAnimator;
		public ParticleSystem 						particles;

		public GoDummyPath      					sackPath;
		public GameObject           				m_instructionsScreen;

		private Vector3                         	m_coinTargetPosition;
		private long                            	m_coinAmount;

		private Action<long, bool>              	onClosed;

		private bool                            	m_sackWasPressed;

		private GoSpline 							m_spline;

		private tk2dUIItem							button;

		private GoTween                 			pathTween;
		public float                    			sackSpeed = 1000.0f;

		private void Awake()
		{
			SoundManager.sharedManager ().stopSpinSound ();
			screen = GetComponent<Screen>();
			scoreTextObj.SetActive(false);
			m_sackWasPressed = false;
			m_coinAmount = 0;

			// On the first run the key is missing, so it is stored and the instructions stay
			// visible; on later runs a stored "yes" hides them.
			if (PlayerPreferencesWriter.HasKey("seen flying sack instructions"))
			{
				if(PlayerPreferencesWriter.GetString("seen flying sack instructions") == "yes")
				{
					m_instructionsScreen.SetActive(false);
				}
			}
			else
			{
				PlayerPreferencesWriter.SetString("seen flying sack instructions", "yes");
				PlayerPreferencesWriter.Save();
			}


			sackAnimator = m_SackObject.GetComponentInChildren<Animator>();
			scoreText = (ITextComponent)scoreTextObj.GetComponent(typeof(ITextComponent));
			button = m_SackObject.GetComponentInChildren<tk2dUIItem>();
			button.OnDown += startEndSequence;
		}

		private void startEndSequence()
		{
			// The flag blocks repeat presses. It also stops the path-complete handler from closing
			// the screen a second time with a zero result.
			if(!m_sackWasPressed)
			{
				m_instructionsScreen.SetActive(false);
				m_sackWasPressed = true;
				// Clearing the path tween's properties leaves the sack where it was pressed.
				pathTween.clearTweenProperties ();
				particles.Stop();
				Vector3 position = m_SackObject.gameObject.transform.position;
				// Started by method name, with the pressed position as its single argument.
				StartCoroutine("endSequence", position);
			}
		}

		private IEnumerator endSequence(Vector3 position)
		{
			
			SoundManager.sharedManager().playEffect(pressedSound);
			
			showWin(m_coinAmount);
			float duration = shotCoinsAtBalacne();
			yield return new WaitForSeconds(duration);
			onClose();
		}

		private float shotCoinsAtBalacne()
		{
			int numberOfCoins = 20;
			float firstCoinSpeed = 0.25f;
			float delayAfterCoin = 0.1f;
			StartCoroutine(shootingRoutine(m_SackObject.transform.position, shootingCoinMidPoint, m_coinTargetPosition, firstCoinSpeed, delayAfterCoin, numberOfCoins, coinPrefab));
			// Time until the last coin lands: (20 - 1) * 0.1 + 0.25 = 2.15 s. The last coin leaves
			// at 1.9 s and flies for 0.25 s.
			float totalDuration = ((float)numberOfCoins - 1) * delayAfterCoin + firstCoinSpeed;
			return totalDuration;
		}

		public void informAboutCoinTargetPosition(Vector3 targetPosition)
		{
			// The target keeps the sack's z so coins fly in the sack's plane, and the curve bends
			// through a point 50 left and 10 up from the target.
			m_coinTargetPosition = new Vector3(targetPosition.x, targetPosition.y, m_SackObject.gameObject.transform.position.z);
			shootingCoinMidPoint = m_coinTargetPosition + new Vector3(-50f, 10f, 0f);
		}

		public void StartMoving()
		{
			StartCoroutine(startMovingRoutine());
		}

		private IEnumerator startMovingRoutine()
		{
			yield return new WaitForSeconds(0.2f);
			List<Vector3> nodes = sackPath.nodes;
			for (int i = 0; i < nodes.Count; i++) {
				// Every path node is flattened to the sack's current z before the spline is built.
				nodes[i] = new Vector3(nodes[i].x, nodes[i].y, m_SackObject.transform.position.z);
			}
			m_spline 	= new GoSpline(nodes);
			m_spline.buildPath();

			// Speed is in path units per second. For example, a 2000-unit path at 1000 takes 2 s.
			float duration = m_spline.pathLength / sackSpeed;

			pathTween = m_SackObject.transform.FollowPath(duration, m_spline);
			pathTween.setOnCompleteHandler((tween) => {
				if(!m_sackWasPressed)
				{
					// Reached only when the sack was never pressed, so the caller receives no
					// coins and false.
					screen.Close(() => {
						if(onClosed != null){
							onClosed(0, false);
						}
					});
				}
			});
			Go.addTween(pathTween);
		}

		public void setOnClosedAction(Action<long, bool> action)
		{
			onClosed = action;
		}

		public void setInitialCoinAmount(long coinAmount, long totalBet)
		{
			m_coinAmount = coinAmount;
		}

		public void onClose()
		{
			screen.Close();
			if(onClosed != null) {
				onClosed(m_coinAmount, true);
			}
		}

		private void showWin(long amount)
		{
			scoreTextObj.SetActive(true);
			scoreText.text = "+" + amount;
			scoreTextObj.transform.position = m_SackObject.transform.position + new Vector3(0f, 0f, -3f);
			GoTweenConfig scoreMove = new GoTweenConfig();
			scoreMove.setEaseType(GoEaseType.ExpoInOut);
			// Relative move of 100 units upward over the 3 s, during which the label also fades to
			// 0 if it is a TextMeshPro.
			PositionTweenProperty prop = new PositionTweenProperty(new Vector3(0f, 100f, 0f), true, true);
			scoreMove.addTweenProperty(prop);
			scoreMove.setEaseType(GoEaseType.QuadOut);

			float duration = 3f;

			var tween = new GoTween(scoreText.transform, duration, scoreMove, (completedTween) => {
				scoreTextObj.SetActive(false);
			});

			TextMeshPro tmp = scoreTextObj.GetComponent<TextMeshPro>();
			if(tmp != null)
			{
				Go.addTween( tmp.Fade(duration, 0f) );
			}
			Go.addTween(tween);
		}

		private IEnumerator shootingRoutine(Vector3 from, Vector3 mid, Vector3 to, float durationPerCoin, float delayPerCoin, int numberOfCoins, GameObject coinPrefab)
		{
			List<Vector3> nodes = new List<Vector3>();
			nodes.Add(from);
			nodes.Add(mid);
			nodes.Add(to);
			
			GoSpline spline = new GoSpline(nodes);
			spline.buildPath();
			
			for (int i = 0; i < numberOfCoins; i++)
			{
				GameObject coin = GameObject.Instantiate(coinPrefab);
				// Coins spawn 0.001 nearer in z than the sack so they draw over it.
				coin.transform.position = from + new Vector3(0f, 0f, -0.001f);
				
				GoTween shootTween = coin.transform.FollowPath(durationPerCoin, spline);
				// Each coin hides itself, plays the hit sound and is destroyed 0.1 s after
				// arriving.
				shootTween.setOnCompleteHandler( (returningTween ) => {
					SoundManager.sharedManager().playEffect("Sounds/coin_hit_balance_tune");
					Transform target = ((GoTween)returningTween).target as Transform;
					GameObject coinReturning = target.gameObject;
					coinReturning.SetActive(false);
					Destroy(coinReturning, 0.1f);
				});
				shootTween.easeType = GoEaseType.ExpoOut;
				Go.addTween(shootTween);
				yield return new WaitForSeconds(delayPerCoin);
			}
			
			yield break;
		}
	}
}
