/*
 * Runs the catch-the-ingredients bonus. StartBonus stores the prize and precomputes a strip of
 * score entries. The go button hides the instructions and starts a coroutine that drops an
 * ingredient in one of four lanes every 0.3 to 1.7 seconds. Each catch reported through
 * CollisionDetected pays the next entry, grows the cauldron sprite and shows a floating points
 * label; the catch that uses the last entry calls endGame. endGame stops spawning, clears
 * ingredients, locks the cauldron and plays its return, then closes the Screen and reports the
 * amount given to StartBonus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;

namespace MelriRia.Bonuses
{
	
	public class CauldronFillingBonus : AbstractBonus {

		public Action<int> onBonusEnd;

		public int maxIngredientsToCollect;
		public TextMeshPro scoreTextObject;
		public tk2dUIItem goButton;
		public GameObject instructionScreen;

		public GameObject ingredientPrefab;
        public GameObject cauldron;

        public GameObject leftMostPos;
        public GameObject leftPos;
        public GameObject rightPos;
        public GameObject rightMostPos;
		public GameObject pointsPrefab;

		public GameObject cauldraonSwitchingLayer;

		public GameObject cauldronGlow;

		public float scoreYOffset;
		bool generateIngredients;

		public AudioClip backGroundMusic;
		public AudioClip winBonusSound;
		public AudioClip catchIngredientSound;

		public List<AudioClip> hitSounds;

		/// <summary>
		/// Every spawned ingredient, kept so endGame can destroy those still falling.
		/// </summary>
		private List<GameObject> generatedItems;


		AudioSource musicSource;
		int score;
		 Screen screen;
		int finalWinAmount;
		List<BonusResultEntry> bonusResults;
        int resultsIndex;
       	
		void Awake () {
			goButton.OnClick += startGame;
			generatedItems = new List<GameObject>();
		}

		// Use this for initialization
		void Start () 
        {
			screen = GetComponent<Screen>();
		}
		
		// Update is called once per frame
		void Update () 
        {			
			// Refreshed every frame from score, so CollisionDetected only has to change the
			// number.
			scoreTextObject.text = score.ToString();
		}

		public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
		{
			SoundManager.sharedManager().crossInBackgroundMusic(backGroundMusic);
			finalWinAmount = scoreAmount;
			Debug.Log("bonus final win amount: " + finalWinAmount);

			this.onBonusEnd = onBonusEnd;
			LimitedLengthBonusResultsGenerator resultsGenerator = (LimitedLengthBonusResultsGenerator) 
                    BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
			// Sets the generator's minimum-strip request to 14 before generating; each catch then
			// consumes one entry of the result in order.
			resultsGenerator.isMinLengthStripRequest = true;
			resultsGenerator.MinimumLengthStrip = 14;
            bonusResults = resultsGenerator.GenerateBonusResults(scoreAmount, maxIngredientsToCollect, LOWEST_BONUS_DENOMINATOR);
		}

		void update()
		{
			scoreTextObject.text = score.ToString();
		}

		void startGame()
		{
			instructionScreen.SetActive(false);
			generateIngredients = true;
			startIngredientsGeneration();
		}

		void startIngredientsGeneration()
		{
			StartCoroutine(ingredientsGenerationRoutine());
		}

		IEnumerator ingredientsGenerationRoutine()
		{
			// Checked before each spawn, so clearing the flag in endGame stops spawning at the
			// next wake-up.
			while(generateIngredients)
			{
				generateItem();
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 1.7f));
			}
		}

		public void CollisionDetected()
		{
			// Ignores catches that arrive before the go button is pressed or after endGame.
			if(!generateIngredients)
			{
				return;
			}

			// Stage thresholds use integer division. Example with 14 entries: catches 1 and 2 keep
			// the sprite, catches 3 to 6 show cauldron1, catches 7 to 13 show cauldron2, and the
			// 14th shows cauldron3.
			if(resultsIndex + 1 == bonusResults.Count)
			{
				cauldraonSwitchingLayer.GetComponent<tk2dSprite>().SetSprite("cauldron3");
			}
			else if(resultsIndex + 1 >= (bonusResults.Count / 2) )
			{
				cauldraonSwitchingLayer.GetComponent<tk2dSprite>().SetSprite("cauldron2");
			}
			else if(resultsIndex + 1 >= (bonusResults.Count / 4) )
			{
				cauldraonSwitchingLayer.GetComponent<tk2dSprite>().SetSprite("cauldron1");
			}

			SoundManager.sharedManager().playEffectFromClip(catchIngredientSound);
			int scoreGotten = (int)bonusResults[resultsIndex].EntryValue;
			showPointsAnimation(scoreGotten);
			score += scoreGotten;
			
			// resultsIndex stops at the last entry; catches arriving after the game has ended
			// are ignored.
			if(resultsIndex + 1 == bonusResults.Count)
			{
				endGame();
			}
			else
			{
				resultsIndex++;
			}
		}

        public void endGame()
        {
            generateIngredients = false;
            destroyAllExistingItems();
            // Turns off both drag scripts so neither touch input nor DragLimit's clamp moves the
            // cauldron while it tweens back.
            cauldron.GetComponent<Dragging>().enabled = false;
            cauldron.GetComponent<DragLimit>().enabled = false;
			GoTweenFlow gameOverFlow = new GoTweenFlow();
            // Tweens the local position to x and y zero over 1.5 seconds, keeping the current z
            // value.
            GoTween cauldronReturnTween = cauldron.transform.localPositionTo(1.5f, new Vector3(0, 0, cauldron.transform.position.z));
            gameOverFlow.insert(0f, cauldronReturnTween);
			GoTweenChain tweenChain = new GoTweenChain();
			tweenChain.append(gameOverFlow);
			gameOverFlow.setOnBeginHandler( tween => 
			{
				cauldronGlow.GetComponent<ParticleSystem>().Play();
			});

			gameOverFlow.setOnCompleteHandler( tween => 
			{
				SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
				SoundManager.sharedManager().playEffectFromClip(winBonusSound);
			});

			tweenChain.appendDelay(2f);
		
			// Runs after the 1.5-second return and the 2-second delay. The reported amount is
			// finalWinAmount, not the caught total in score.
			tweenChain.setOnCompleteHandler( tween => {
				tweenChain.destroy();
            	screen.Close();
            	onBonusEnd(finalWinAmount);
			});

			tweenChain.play();
        }

		private void generateItem()
		{
			GameObject ingredient = Instantiate(ingredientPrefab, Vector3.one, Quaternion.identity);
			// Integer Range excludes the upper bound, so this yields 1 to 4, one value per lane
			// and sprite.
			int random = UnityEngine.Random.Range(1, 5);

			switch(random)
			{
				case 1:
					// Each lane spawns the item at its marker, with z reduced by 1.3.
					ingredient.transform.position = new Vector3(leftMostPos.transform.position.x, leftMostPos.transform.position.y, leftMostPos.transform.position.z - 1.3f);
					ingredient.GetComponent<tk2dSprite>().SetSprite("item1");
					break;
				case 2:
					ingredient.transform.position = new Vector3(leftPos.transform.position.x, leftPos.transform.position.y, leftPos.transform.position.z - 1.3f);
					ingredient.GetComponent<tk2dSprite>().SetSprite("item2");
					break;
				case 3:
					ingredient.transform.position = new Vector3(rightPos.transform.position.x, rightPos.transform.position.y, rightPos.transform.position.z - 1.3f);
					ingredient.GetComponent<tk2dSprite>().SetSprite("item3");
					break;
				case 4:
					ingredient.transform.position = new Vector3(rightMostPos.transform.position.x, rightMostPos.transform.position.y, rightMostPos.transform.position.z - 1.3f);
					ingredient.GetComponent<tk2dSprite>().SetSprite("item4");
					break;
				default:
					ingredient.transform.position = new Vector3(rightMostPos.transform.position.x, rightMostPos.transform.position.y, rightMostPos.transform.position.z - 1.3f);
					ingredient.GetComponent<tk2dSprite>().SetSprite("item4");
					break;
			}
			
            generatedItems.Add(ingredient);
		}

        private void destroyAllExistingItems()
        {
            foreach (GameObject item in generatedItems)
            {
                // Items already destroyed by a catch or by the destruction trigger compare equal
                // to null in Unity and are skipped.
                if(item != null)
                {
                    Destroy(item);
                }
            }
        }

		public void showPointsAnimation(int value)
		{
			// The points label spawns scoreYOffset above the cauldron; CauldronFillingPointsScript
			// then animates and removes it.
			Vector3 position = new Vector3(cauldron.transform.position.x, (cauldron.transform.position.y + scoreYOffset), cauldron.transform.position.z);
			GameObject points = Instantiate(pointsPrefab, position, Quaternion.identity);
			points.GetComponent<CauldronFillingPointsScript>().m_Points.text = "+" + value.ToString();
		}

		public void reactToSideHit()
		{
			// Picks index 0, 1 or 2, so only the first three hitSounds are used and the list needs
			// at least three.
			int index = UnityEngine.Random.Range(0, 3);

			SoundManager.sharedManager().playEffectFromClip(hitSounds[index]);
		}
	}
}
