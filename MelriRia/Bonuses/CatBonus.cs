/*
 * Runs the cat-picking bonus. StartBonus stores the prize and callback, and Display splits the
 * prize into score pieces. Each cat press in onCatPress draws one remaining piece at random,
 * reveals it on the cat and tweens the score display. The round ends with a cash-out sound, a
 * 3-second pause and closing the Screen, after which onBonusEnd receives the amount passed to
 * StartBonus, not the summed pieces. Start wires every child Cat to onCatPress, so StartBonus must
 * fill Scores before the first press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace MelriRia.Bonuses
{
    [RequireComponent(typeof(Screen))]
    public class CatBonus : AbstractBonus {

        /// <summary>
        /// Pieces not yet revealed; each press removes the piece it shows, so no piece appears
        /// twice.
        /// </summary>
        List<int> Scores = new List<int>();
        int minScoreValue = 25;
		int score;
		int displayedScore;

		int displayedYarns;
		int numberOfYarns;
		int maxYarns;

		public AudioClip backgroundMusic;
		public AudioClip cashOut;
		public AudioClip collectBall;

		int winAmount;

		Cat[] cats;

		public tk2dTextMesh scoreText;

		Action<int> onBonusEnd;

		Screen screen;

        public int displayedScoreProp
        {
            get
            {

                return displayedScore;
            }

            set
            {
                displayedScore = value;
                
                scoreText.text = Tools.getNumericFormatString(value);
            }
        }

		void Start() {

			screen = GetComponent<Screen>();

			cats = GetComponentsInChildren<Cat>();
			// One possible reveal per cat; reaching this count ends the round even if pieces
			// remain.
			maxYarns = cats.Length;

			foreach(Cat cat in cats) {
				cat.onCatPress += onCatPress;
			}

			SoundManager.sharedManager().crossInBackgroundMusic(backgroundMusic);

		}
		
        private void onCatPress(Cat cat)
        {
			 // Presses beyond the number of pieces end the round on an empty cat. Example: with 3
			 // pieces and 6 cats, presses 1 to 3 reveal wins and press 4 shows the plain cat and
			 // ends.
			 if(displayedYarns < numberOfYarns)
            {
                int randomScoreIndex = UnityEngine.Random.Range(0, Scores.Count);
                int scoreToAdd = Scores[randomScoreIndex];

                Scores.RemoveAt(randomScoreIndex);
                addToScore(scoreToAdd); 

                cat.Display(true, scoreToAdd);
				SoundManager.sharedManager().playEffect(collectBall);
            }
            else
            {
				cat.Display(false, 0);
                DisableAll();
                End();
                return;
            }

            displayedYarns++;

           if( displayedYarns == maxYarns) {
				DisableAll();
				End();
			}
        }

		private void DisableAll()
		{
			foreach(Cat cat in cats) {
				cat.Disable();
			}
		}

		private void End()
		{
			StartCoroutine(EndRoutine());
		}


		private IEnumerator EndRoutine()
		{
            SoundManager.sharedManager().playEffect(cashOut);
			yield return new WaitForSeconds(3f);
			SoundManager.sharedManager().crossInSpinSound();
			screen.Close( () =>
				{
					onBonusEnd(winAmount);
				}
			);
		}

        public void Display(int winAmount)
        {

            // Only multiples of 25 are split. Otherwise Scores stays empty and numberOfYarns stays
            // 0, so the first press shows an empty cat and ends the round.
            if(winAmount % minScoreValue != 0)
            {
                Debug.Log("cant display bonus");
            }
            else
            {
                LimitedLengthBonusResultsGenerator resultsGenerator = (LimitedLengthBonusResultsGenerator) 
                    BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);

                List<BonusResultEntry> bonusResults = resultsGenerator.GenerateBonusResults(winAmount, 5, minScoreValue);

                foreach (BonusResultEntry entry in bonusResults)
                {
                    Scores.Add((int)entry.EntryValue);
                }

                numberOfYarns = Scores.Count;
                
            }
           
        } 
        

        /***** Score area *****/

        void addToScore(int score)
        {
            this.score += score;

          	// Stops a still-running score tween so two tweens never drive displayedScoreProp at
          	// once when presses come quickly.
          	Go.killAllTweensWithTarget(this);
            GoTweenConfig scoreTweenConfig = new GoTweenConfig();
            scoreTweenConfig.setEaseType(GoEaseType.ExpoInOut);
            IntTweenProperty prop = new IntTweenProperty("displayedScoreProp", this.score);
            scoreTweenConfig.addTweenProperty(prop);
            GoTween tween = new GoTween(this, 1f, scoreTweenConfig, (AbstractGoTween completedTween) => {
                // Sets the backing field, not the property, so the text keeps the last value the
                // tween wrote.
                displayedScore = (int)this.score;
            });
            Go.addTween(tween);     

        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            this.winAmount = scoreAmount;
            this.onBonusEnd = onBonusEnd;
            Display(scoreAmount);
        }
    }
}
