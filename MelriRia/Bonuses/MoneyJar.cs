using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MelriRia.Bonuses
{
    [RequireComponent(typeof(Screen))]
	public class MoneyJar : AbstractBonus 
	{
        //Sounds.
        
        public AudioClip coinHitJarSound;
        public AudioClip coinHitCoinSound;
        public AudioClip coinWinSound;
        public AudioClip JarDraggingSound;
        public AudioClip correctAnswer;
        public AudioClip wrongAnswer;
        public AudioClip torchesBurn;
        public AudioClip backgroundTune;
        public AudioClip lionRoar;
        public AudioClip megaStagePassageTune;
        public AudioClip megaJarWin;
        private AudioSource a_BGSource;
        private AudioSource a_dragSource;
        private AudioSource a_coinPayoutSource;
        private AudioSource a_tourchSound;
        
        //Prefabs.
        public GameObject o_jar1;
        public GameObject o_jar2;
        public GameObject o_jar3;
        public GameObject o_megaJar;
        public GameObject o_BackGround;
        public GameObject o_LionHead;
        public GameObject o_coinSpawningPoint;
        public GameObject o_questionBar;
        public GameObject o_BronzeCoinPref;
        public GameObject o_SilverCoinPref;
        public GameObject o_GoldCoinPref;
        public GameObject o_DiamondPref;
        public GameObject o_RubyPref;
        public GameObject o_EmeraldPref;
        public GameObject o_SaphirPref;
        public GameObject o_AmethystPref;
        public GameObject o_BG_1;
        public GameObject o_BG_2;
        public GameObject o_BG_3;
        public GameObject o_BG_MEGA;
        public GameObject o_LeftEyeParticle;
        public GameObject o_rightEyeParticle;
        public GameObject o_Vanim;
        public GameObject o_Xanim;

        private GameObject o_Currentjar;                            //Holds the pointer to the jar of the current level.
        public tk2dTextMesh o_TotalScoreText;                       //Holds the text for the total score.
        public tk2dTextMesh o_RoundScoreText;                       //Holds the text for the current round score.
        public tk2dTextMesh o_option_1_text;                        //Holds the text for the 1st button.
        public tk2dTextMesh o_option_2_text;                        //Holds the text for the 2nd button.
        public tk2dTextMesh o_option_3_text;                        //Holds the text for the 3rd button.
        public tk2dButton o_option_1_btn;                           //Holds the 1st button object.
        public tk2dButton o_option_2_btn;                           //Holds the 2nd button object.
        public tk2dButton o_option_3_btn;                           //Holds the 3rd button object.
        private Vector3 o_questionBarHiddenPosition;                //Holds the positioning of the scorebar when its hidden.
        private Vector3 o_questionBarVisiblePosition;               //Holds the positioning of the scorebar when its visible.

        //Constants.
        private const int k_NumberOfLevels = 4;                     //Holds the number of levels that are in this bonus.

        //Callbacks,
        private Action<int> onBonusCompletion;                      //Call this function when the bonus is finished.

        //Dynamic vars.
        private eLevel e_CurrentLevel;                              //Holds enum value of Current level running.
        private int n_numberOfWinningRounds;                        //Holds the value of the number of rounds that are winning ones.
        private bool[] o_WinningRounds = new bool [k_NumberOfLevels];              //Holds the array of which round will be a winning one.
        List<BonusResultEntry> o_WinResult = new List<BonusResultEntry>();
        private List<GameObject> o_CoinGameObjects = new List<GameObject>();
        private bool f_isMegaWinWillBeReached;                      //Is the mega win will be reached.
        private System.Random o_random = new System.Random();
        private Vector3 o_centerOfView;                             //Holds the vector that its world is pointing to the center of my view.
        private Vector3 o_finalJarPosition;                         //Holds the vector that its world is pointing to the last position of the current jar.
        private int n_TotalScore;                                   //Holds the value of the total score that is going to be rewarded.
        private int n_ActualNumberOfCoinsThisRound;                 //Holds the value of the actual number of coins that are going to be spit from the lion mouth.
        private int n_ActualWinThisRound;                           //Holds the value of the actual number of coins that are going to be the round out put.

        //Random coin results.
        private int n_lowerBoundNumberOfCoins = 50;                    //Holds the value of the lower bound.
        private int n_higherBoundNumberOfCoins = 100;                  //Holds the value of the higher bound.

        //Buttons.
        private const int k_NumberOfSelectionButtons = 3;              //Holds the value of the number of selection buttons.
        private bool f_isBtnsEnabled;                                  //Holds the value if the buttons are active.

        //Minimum mount of win if win round will occur.
        private const int k_MinNumWin = 50;
        private int n_NumberOfWinningStages;                           //Holds the value of the number of winning stages that are going to be recived.

        //Screen.
        private Screen o_Screen;                                       //Pointer to screen.
        private int finalWinAmount;

        //Enums.
        enum eLevel
        {
            one = 0,
            two = 1,
            three = 2,
            mega = 3,
            end = 4
        }

        enum eCoin
        {
            bronze = 1,
            silver = 5,
            gold = 10
        }

        enum eGem
        {
            Ruby = 1,
            Saphir = 2,
            Emerald = 3,
            Amethyst = 4,
            Diamond = 5 
        }

        private void Start()
        {
        }

        /* Start Bonus.
         *  
         * Generate the round results and keep the callback.
         * 
         * Init the game and start it.
         * 
        */
        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            // The award reported at the end is this input value. The displayed totals are only for
            // show.
            finalWinAmount = scoreAmount;
            n_TotalScore = scoreAmount;
            // The generator splits the score into entries that the winning rounds consume one by
            // one. Their count decides how many rounds win and whether the mega jar is played.
            o_WinResult = new LimitedLengthBonusResultsGeneratorWithCompletionReward().GenerateBonusResults(scoreAmount, k_NumberOfSelectionButtons, k_MinNumWin); 
            onBonusCompletion = onBonusEnd;
            initGame();
            startGame();
        }

        /* Init Game,
         * 
         * Live initiation process of the bonus.
         * 
         * Set the number of widing stages that is going to happen.
         * 
         * Decide what would be winning rounds.
         * 
         * Disable buttons.
         * 
         * Set callbacks.
         * 
         * Move static elements to there initial position.
         * 
        */
        private void initGame()
        {
            // All jars share one hit handler, so jar sounds play whichever jar is active.
            o_jar1.GetComponentInChildren<Jar>().onCoinHit = coinCollisionWithJar;
            o_jar2.GetComponentInChildren<Jar>().onCoinHit = coinCollisionWithJar;
            o_jar3.GetComponentInChildren<Jar>().onCoinHit = coinCollisionWithJar;
            o_megaJar.GetComponentInChildren<Jar>().onCoinHit = coinCollisionWithJar;

            n_NumberOfWinningStages = o_WinResult.Count;
            decideWhichRoundWillBeWon();
            o_option_1_btn.ButtonPressedEvent += OnButtonClick;
            o_option_2_btn.ButtonPressedEvent += OnButtonClick;
            o_option_3_btn.ButtonPressedEvent += OnButtonClick;
            
            disableButtons();

            o_centerOfView = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
            // This mirrors jar 1 across the view centre, so jars leave on the opposite side to
            // where they enter. Example: a jar at x = 10 with the centre at 0 exits to x = 20,
            // since 10 + |0 - 10| * 2 = 20.
            o_finalJarPosition = new Vector3(o_jar1.transform.position.x + Math.Abs(o_centerOfView.x - o_jar1.transform.position.x) * 2f, o_jar1.transform.position.y, o_jar1.transform.position.z);

            n_numberOfWinningRounds = o_WinResult.Count;
            // The mega stage is entered only when all four rounds have results.
            f_isMegaWinWillBeReached = (n_numberOfWinningRounds == k_NumberOfLevels );

            moveStaticElementsToProperPosition();
        }

        /* Coin Collision With Jar.
         * 
         * Plays a hitting sounds.
         * 
        */
        private void coinCollisionWithJar(GameObject coin)
        {
            SoundManager.sharedManager().playEffect(coinHitJarSound, null);
            Rigidbody2D coinRigidBody = coin.GetComponentInChildren<Rigidbody2D>();
        }

        /* Coin Collision With Coin.
         * 
         * At the mega stage 1 out of 3 hits plays sound.
         * 
         * At the other stages every hit plays sound.
         * 
        */
        private void coinCollisionWithCoin(GameObject coin)
        {
            if( e_CurrentLevel == eLevel.mega )
            {
                // On the mega stage only about one in three coin-on-coin hits makes a sound, which
                // thins out the noise from the many gems.
                if( (o_random.Next() % 3) == 0)
                {
                    SoundManager.sharedManager().playEffect(coinHitCoinSound, null);
                }                
            }
            else
            {
                SoundManager.sharedManager().playEffect(coinHitCoinSound, null);
            }
        }

        
        /* Decides which round will be a winning one.
         * 
         * Under the condition that all 4 rounds are winning,
         * every round is won.
         * 
         * Under the condition that there is only one winning round,
         * one of the first three rounds is picked randomly.
         * 
         * Otherwise one of the first three rounds randomly loses
         * and the mega round is not won.
         * 
        */ 
        private void decideWhichRoundWillBeWon()
        {
            // All four rounds are won only when there are exactly four result entries. The mega
            // jar is only reached in that same case, through f_isMegaWinWillBeReached.
            if (n_NumberOfWinningStages == k_NumberOfLevels)
            {
                for (int currentRoundindex = 0; currentRoundindex < k_NumberOfLevels; ++currentRoundindex)
                {
                    o_WinningRounds[currentRoundindex] = true;
                }
            }
            else if (n_NumberOfWinningStages == 1)
            {
                // The winning round is picked only among the first three, so index 3 (mega) stays
                // false.
                int winStageIndex = (o_random.Next() % 3);
                for (int currentWinIndex = 0; currentWinIndex < k_NumberOfLevels; ++currentWinIndex)
                {
                    if (currentWinIndex == winStageIndex)
                    {
                        o_WinningRounds[currentWinIndex] = true;
                    }
                    else
                    {
                        o_WinningRounds[currentWinIndex] = false;
                    }
                }

            }
            else
            {
                // The else branch covers every count other than 1 and 4. It always marks exactly
                // two of the first three rounds as winning. This matches the result list only when
                // it holds two entries.
                int oneLosingRoundInWinningThree = (o_random.Next() % 3);
                for (int currentWinIndex = 0; currentWinIndex < 3; ++currentWinIndex)
                {
                    if (currentWinIndex == oneLosingRoundInWinningThree)
                    {
                        o_WinningRounds[currentWinIndex] = false;
                    }
                    else
                    {
                        o_WinningRounds[currentWinIndex] = true;
                    }
                }
                o_WinningRounds[3] = false;
            }
        }

        private void startGame()
        {
            SoundManager.sharedManager().crossInBackgroundMusic(backgroundTune);
            o_Screen = GetComponent<Screen>();
            StartCoroutine(executeLevel(eLevel.one));
        }

        private IEnumerator executeLevel(eLevel level)
        {
            loadNextLevel(level);

            moveJarToCenter(o_Currentjar);
            
            //Moving the jar from right to left to be in the center
            //and preperation for slide from left to the lion mouth.
            yield return new WaitForSeconds(3.0f);

            //Decide how many coins the round should give.
            n_ActualWinThisRound = getCurrentLevelCoinAmount();
            
            //Creates numbers of coins to be spit out of the Lion mouth.
            yield return StartCoroutine(spitCoinsFromLionMouth(n_ActualWinThisRound));

            yield return new WaitForSeconds(1.0f);

            //set text at buttons
            setButtonValues(n_ActualNumberOfCoinsThisRound);

            //Animate from off view to show the score bar.
            moveScoreBar(true);
    
            yield return new WaitForSeconds(2.50f);

            // Buttons are enabled only after the score bar's slide-in has mostly finished.
            enableButtons();

            //Animate witing for buttons to be clicked.
            yield return new WaitForSeconds(1.0f);

            // Coins are frozen once they have settled, so they stay put in the jar while the
            // player answers. Nothing here turns them back on.
            disableCoinsMovement();
        }

        private void disableCoinsMovement()
        {
            foreach( GameObject coin in o_CoinGameObjects )
            {
                Rigidbody2D coinRigidBody = coin.GetComponentInChildren<Rigidbody2D>();
                coinRigidBody.isKinematic = true;
            }
        }

        private void enableCoinsMovement()
        {
            foreach (GameObject coin in o_CoinGameObjects)
            {
                Rigidbody2D coinRigidBody = coin.GetComponentInChildren<Rigidbody2D>();
                coinRigidBody.isKinematic = false;
            }
        }

        /*Set Button Values
         *  
         *  Generates the three possible answers for the 3 buttons.
         *  
         *  Receives the actual amount of coins that will be spilted.
         *  
         *  Generates the three possible results.
         *  
         *  Sets the them at the three texts of the three buttons respectivily.
         * 
        */ 
        private void setButtonValues(int numberOfCoins)
        {
            List<int> generatedValues = generateButtonResultsFromActualCoinAmount(numberOfCoins);
            o_option_1_text.text = generatedValues[0].ToString() ;
            o_option_2_text.text = generatedValues[1].ToString();
            o_option_3_text.text = generatedValues[2].ToString();
        }

        /* Generate Button Results From Actual Coin Amount
         * 
         * Creates a temp list of generated results.
         * 
         * Given a number of coins 
         *      new Range will be n - 25 persents
         *                          n + 25 persents
         *                          
         * Generates numbers until the generated results are full with
         * three numers.
         * 
         * While the generate results are not full with numbers
         *      gnerate a number
         *      If the number is not already there, then insert it to the generated results
         *      If it is already there ignore it and roll for a new number.
         * 
         * return the list of generated results
         * 
         * 
        */
        private List<int> generateButtonResultsFromActualCoinAmount(int numberOfCoins)
        {
            List<int> generatedResults = new List<int>(k_NumberOfSelectionButtons);

            // The choices span 75% to 125% of the real count, truncated. Example: 80 coins gives
            // 60 to 100.
            int minRange = (int)(numberOfCoins * 0.75f);
            int maxRange = (int)(numberOfCoins * 1.25f);

            for( int currentResult = 0; currentResult < k_NumberOfSelectionButtons; ++currentResult)
            {
                bool f_IsResultHasBeenFound = false;
                // The loop needs at least three distinct values in the range, or it never ends.
                // Example: 6 coins gives a range of 4 to 7, which is enough. Around 3 coins the
                // range is 2 to 3, which holds only two values.
                while(!f_IsResultHasBeenFound)
                {
                    // Random.Next has an exclusive upper bound, so the +1 lets the maximum itself
                    // be rolled.
                    int generatedNewRandomNumber = o_random.Next(minRange, maxRange + 1);
                    if( !generatedResults.Contains( generatedNewRandomNumber ) )
                    {
                        generatedResults.Add(generatedNewRandomNumber);
                        f_IsResultHasBeenFound = true;
                    }
                }
            }

            return generatedResults;
        }

        /* On Button Click
         * 
         * If buttons are enabled,
         *      turn of all buttons
         *      if the current level was a "winning level"
         *          start on guess
         *      else 
         *          start on wrong guess
        */
        private void OnButtonClick(tk2dButton btn)
        {
            // This flag stops a second press from starting another guess while the first is still
            // playing out.
            if( f_isBtnsEnabled )
            {
                disableButtons();
                // The round's outcome is decided in advance. Which button is pressed, and the
                // value it shows, do not affect whether it counts as a win.
                if( o_WinningRounds[(int)e_CurrentLevel])
                {
                    StartCoroutine(onGuess(true));
                }
                else
                {
                    StartCoroutine(onGuess(false));
                }
            }
        } 

        /*
         * On Win Click Of Button
         * 
         *  Set the value if the game object V/X 
         *  to the correct one according to function params.
         *  
         *  Play a animation of V/X at the center of the jar.
         *  
         *  Win Mega Jar has different sound then the regular one.
         *  
         *  Play a sound that corrisponds to the guess value.
         *  
         *  Move score bar to be off the sceen view.
         *  
         *  Turn of V/X animation object.
         *  
         *  if the guess was winning one
         *      if the mega stage is active
         *          turn of the particles on the gems.
         *      start a coroutine of putting coins from the jar onto the balance bar
         *      wait for it to start and play a sound.
         *      
         *  otherwise
         *      to all the coin gameobjects: set there parent to be there last jar.
         *      start a coroutine onLevelComplete.
        */ 
        private IEnumerator onGuess(bool isWinAnimation)
        {
            GameObject animationObject = isWinAnimation ? o_Vanim : o_Xanim;
            animationObject.SetActive(true);
            animateGuess(animationObject);

            AudioClip answerTune = isWinAnimation ? correctAnswer : wrongAnswer;
            // On the mega jar the win tune replaces the answer sound whether the guess is right or
            // wrong.
            if( e_CurrentLevel == eLevel.mega )
            {
                answerTune = megaJarWin;
            }
            SoundManager.sharedManager().playEffect(answerTune);
            yield return new WaitForSeconds(0.50f);
            moveScoreBar(false);
            yield return new WaitForSeconds(1.0f);

            animationObject.SetActive(false);
            if( isWinAnimation )
            {
                if( e_CurrentLevel == eLevel.mega )
                {
                    tornOffParticlesOnGems();
                }

                // The winning path ends the level through the last coin's tween callback, not
                // here. The looped payout sound starts after a short delay and is stopped in that
                // callback.
                StartCoroutine(putCoinsFromJarToBalance());
                yield return new WaitForSeconds(0.3f);
                a_coinPayoutSource = SoundManager.sharedManager().PlayEffectLooped(coinWinSound);
                

            }
            else
            {
                foreach( GameObject currentCoin in o_CoinGameObjects )
                {
                    // On a loss the coins are parented to the jar so they slide out with it.
                    currentCoin.transform.parent = o_Currentjar.transform;
                }
                StartCoroutine(onLevelComplete(false));
            }
        }

        /* Torn Of Particles
         * 
         * Go over all gem objects.
         * 
         * Take the particle system component.
         * 
         * Call Stop.
         * 
        */
        private void tornOffParticlesOnGems()
        {
            foreach( GameObject currentGem in o_CoinGameObjects )
            {
                currentGem.GetComponentInChildren<ParticleSystem>().Stop();
            }
        }

        /* Level Complete.
         * 
         * Ask for what will be the next level to execute(bassed on current level running).
         * 
         * If the next level is not end
         *      move out jar from view animation.
         *      1.5 seconds wait.
         *      If the completed round was winning one
         *          update the scorebar with the actual number that was won in the round.
         *      1.5 seconds wait
         *      Go over all gem/coins left in the scene.
         *          Destroy them.
         *      Eraze the coin game object array
         *      start a coroutine of the next level.
         *      
         * if the next level is the end
         *      1.5 seconds wait.
         *      If the completed round was winning one
         *          update the scorebar with the actual number that was won in the round.
         *      1.0 seconds wait
         *      Go over all gem/coins left in the scene.
         *          Destroy them.
         *      Eraze the coin game object array
         *      call Bonus End function.
         * 
        */ 
        private IEnumerator onLevelComplete(bool isWinningRound)
        {
            eLevel nextLevel = getNextLevel();

            if (nextLevel != eLevel.end)
            {
                moveJarOutFromView(o_Currentjar);
                yield return new WaitForSeconds(1.5f);

                if( isWinningRound )
                {
                    updateScoreBar();
                }

                yield return new WaitForSeconds(1.5f);
                // Coins are destroyed only after the jar has moved out, so they are never seen
                // disappearing in view.
                for(int currentCoinIndex = 0; currentCoinIndex < o_CoinGameObjects.Count; ++currentCoinIndex )
                {
                    Destroy( o_CoinGameObjects[currentCoinIndex]);
                }

                o_CoinGameObjects.Clear();
                StartCoroutine(executeLevel(nextLevel));
            }
            else
            {
                yield return new WaitForSeconds(1.5f);

                if (isWinningRound)
                {
                    updateScoreBar();
                }

                yield return new WaitForSeconds(1.0f);

                for (int currentCoinIndex = 0; currentCoinIndex < o_CoinGameObjects.Count; ++currentCoinIndex)
                {
                    Destroy(o_CoinGameObjects[currentCoinIndex]);
                }
                o_CoinGameObjects.Clear();
                BonusEnd();
            }
        }

        private void updateScoreBar()
        {
            // The running total lives in the text meshes and is parsed back from them. Both texts
            // must always hold plain integers.
            o_TotalScoreText.text = ((int.Parse(o_TotalScoreText.text)) + (int.Parse(o_RoundScoreText.text))).ToString();
            o_RoundScoreText.text = "0";
        }

        /*Get Next Level.
         * 
         * if jar 1
         *      return 2
         * if jar 2
         *      return 3.
         * if jar 3
         *      return mega if f_isMegaWinWillBeReached, otherwise end.
         * if mega jar or anything else
         *      return end.
         *      
        */ 
        private eLevel getNextLevel()
        {
            eLevel nextLevel;
            switch (e_CurrentLevel)
            {
                case (eLevel.one):
                    {
                        nextLevel = eLevel.two;
                        break;
                    }
                case (eLevel.two):
                    {
                        nextLevel = eLevel.three;
                        break;
                    }
                case ( eLevel.three):
                    {
                        if ( f_isMegaWinWillBeReached )
                        {
                            nextLevel = eLevel.mega;
                        }
                        else
                        {
                            nextLevel = eLevel.end;
                        }
                        break;
                    }
                case ( eLevel.mega):
                    {
                        nextLevel = eLevel.end;
                        break;
                    }
                default:
                    {
                        nextLevel = eLevel.end;
                        break;
                    }
            }
            return nextLevel;
        }

        /*Put Coins From Jar To Balance
         * !
         * this function moves the coins from the jar back into the lion mouth
         * and counts the round score up meanwhile.
        !*/
        private IEnumerator putCoinsFromJarToBalance()
        {
            float totalTimeForCoinsMovemet = ( e_CurrentLevel != eLevel.mega ) ? 2.0f : 3.0f;
            // The payout always lasts the same total time however many coins there are. Example: 2
            // seconds over 80 coins is 0.025 seconds per coin. The mega jar gets 3 seconds.
            float tick = totalTimeForCoinsMovemet / n_ActualNumberOfCoinsThisRound;

            // Integer division by one less than the coin count, so the last coin's step is skipped
            // and the last coin sets the exact round win instead. Example: win 300 over 61 coins
            // gives 300 / 60 = 5 per coin. With a single coin the divisor is zero and this throws.
            int balanceTickPerCoin = n_ActualWinThisRound / (n_ActualNumberOfCoinsThisRound - 1);
            int numberOfTicksPerAddition = 1;

            // A per-coin step of zero means the win is smaller than the number of coins. The
            // counter then adds 1 every few coins instead. Example: win 40 over 80 coins gives 0.5
            // per coin, so 1 is added every ceil(1 / 0.5) = 2 coins.
            if( balanceTickPerCoin == 0)
            {
                float balanceTickPerCoinFloat = (float)n_ActualWinThisRound / (float)n_ActualNumberOfCoinsThisRound;
                numberOfTicksPerAddition = (int)Math.Ceiling(1.0f / balanceTickPerCoinFloat);
                int n_TickMarksWillBeAdded = n_ActualNumberOfCoinsThisRound / numberOfTicksPerAddition;
                balanceTickPerCoin = 1;
            }

            int tickInterval = 0;

            for ( int currentCoin = 0; currentCoin < n_ActualNumberOfCoinsThisRound; ++currentCoin )
            {
                // Coins are taken from the end of the list, so the last one spawned leaves the jar
                // first. Only the final coin carries the callback that completes the level.
                moveCoinFromJarToScoreBar(o_CoinGameObjects[o_CoinGameObjects.Count - 1 - currentCoin], (currentCoin == n_ActualNumberOfCoinsThisRound - 1));
                yield return new WaitForSeconds(tick);
                tickInterval ++;
                
                // Every coin but the last adds its step. The last coin overwrites the text with
                // the exact round win, so rounding in the steps never shows in the final figure.
                if ( currentCoin != n_ActualNumberOfCoinsThisRound - 1 )
                {
                    if( tickInterval == numberOfTicksPerAddition )
                    {
                        o_RoundScoreText.text = (int.Parse(o_RoundScoreText.text) + balanceTickPerCoin).ToString() ;

                        tickInterval = 0;
                    }
                }
                else
                {
                    o_RoundScoreText.text = n_ActualWinThisRound.ToString();
                }
            }
        }

        /* Move Coin from jar to score bar.
         * !
         * this function takes a coin in the jar, lifts it to a random height
         * above the jar and then moves it into the lion mouth.
         * 
         * when the last coin has reached the lion mouth the level is completed.
         * !
        */
        private void moveCoinFromJarToScoreBar(GameObject coin, bool isLastCoin)
        {
            GoTweenChain tweenChain = new GoTweenChain();

            float lionMouthBottomBounds = o_coinSpawningPoint.transform.position.y - (o_LionHead.GetComponentInChildren<SpriteRenderer>().bounds.extents.y * 2);
            int coinYPosition = (int)coin.transform.position.y;
            // The coin's lift target is capped at the mouth's lower edge. Random.Next needs its
            // minimum no higher than its maximum.
            if( coinYPosition >= (int)lionMouthBottomBounds )
            {
                coinYPosition = (int)lionMouthBottomBounds;
            }

            // The coin first rises inside the jar's column to a random height, then flies to the
            // spawn point.
            Vector3 coinReturnPos = new Vector3(o_Currentjar.transform.position.x, o_random.Next(coinYPosition, (int)lionMouthBottomBounds), coin.transform.position.z);

            GoTweenConfig f_coinFromLionMouthToJar = new GoTweenConfig();
            f_coinFromLionMouthToJar.setEaseType(GoEaseType.ExpoIn);
            PositionTweenProperty newPosition = new PositionTweenProperty(coinReturnPos);
            f_coinFromLionMouthToJar.addTweenProperty(newPosition);
            GoTween moveCoinFromLionMouthToJar = new GoTween( coin.transform, 0.2f, f_coinFromLionMouthToJar );
            tweenChain.append( moveCoinFromLionMouthToJar );

            Vector3 coinReturnPosInLionmouth = o_coinSpawningPoint.transform.position;
            GoTweenConfig f_coinFromJarToScore = new GoTweenConfig();
            f_coinFromJarToScore.setEaseType(GoEaseType.ExpoOut);
            PositionTweenProperty newPositionCoinToScore = new PositionTweenProperty(coinReturnPosInLionmouth);
            f_coinFromJarToScore.addTweenProperty(newPositionCoinToScore);
            GoTween moveCoinFromJarToScore;
            if (isLastCoin)
            {
                moveCoinFromJarToScore = new GoTween(coin.transform, 0.3f, f_coinFromJarToScore, (c) => onLastCoinEnteredLionMouth());
            }
            else
            {
                moveCoinFromJarToScore = new GoTween(coin.transform, 0.3f, f_coinFromJarToScore);
            }
            
            tweenChain.append(moveCoinFromJarToScore);

            tweenChain.play();
        }

        private void onLastCoinEnteredLionMouth()
        {
            SoundManager.sharedManager().StopEffectLooped(a_coinPayoutSource);
            StartCoroutine(onLevelComplete(true));
           
        }

        //Animation of Win/Lose.
        /* Animate Gues
         * !
         * places the X/V object in front of the current jar and plays its animation.
         * !
        */ 
        private void animateGuess(GameObject animationObject)
        {
            animationObject.transform.position = new Vector3(o_Currentjar.transform.position.x, o_Currentjar.transform.position.y, o_Currentjar.transform.position.z - 3.8f);

            tk2dSpriteAnimator thelpXVAnimator = animationObject.GetComponentInChildren<tk2dSpriteAnimator>();
            thelpXVAnimator.Play();
        }

        //Enable/Disable Buttons.
        private void enableButtons()
        {
            f_isBtnsEnabled = true;
            o_option_1_btn.enabled = true;
            o_option_2_btn.enabled = true;
            o_option_3_btn.enabled = true;
        }
        private void disableButtons()
        {
            f_isBtnsEnabled = false;
            o_option_1_btn.enabled = false;
            o_option_2_btn.enabled = false;
            o_option_3_btn.enabled = false;
        }

        /*Spit Coins From Lion Mouth
         *  
         *  Initiate lists for Gems and Coins.
         *  
         *  Initiate numberOfElements variable.
         *  
         *  Calculate actual numver of coins.
         *  
         *  Play a sound of lion roar.
         *  
         *  If it is not mega stage:
         *    generate a list of needed number of coins.
         *    pick the number of elements of generated Coin list.
         *  Otherwise:
         *      generated a list of needed number of gems.
         *      pick the number of elements of genreatd Gem list.
         *      
         *  Totla spitting time is given.
         *  
         *  Distribute the totla spitting time across number of elements,
         *  to evently have the same interval between spitting out a coin.
         *  
         *  go over all elements.
         *      if not mega stage:
         *          start creating coin of index.
         *      otherwise:
         *          start creationg a gem of index.
         *      wati for the interval.
         *   
        */
        private IEnumerator spitCoinsFromLionMouth( int amountOfGoldToSpit )
        {
            List<eGem> gems = new List<eGem>();
            List<eCoin> coins = new List<eCoin>();
            int numberOfElements = 0;

            n_ActualNumberOfCoinsThisRound = getTheActualNumberOfCoinsToGenerate(amountOfGoldToSpit);

            SoundManager.sharedManager().playEffect(lionRoar);
            if ( e_CurrentLevel != eLevel.mega)
            {
                coins = createNumberOfCoins(n_ActualNumberOfCoinsThisRound);
                numberOfElements = coins.Count;
            }
            else
            {
                gems = createNumberOfGems(n_ActualNumberOfCoinsThisRound);
                numberOfElements = gems.Count;
            }

            float totalSpittingTime = 3.0f;
            float tickDelay = totalSpittingTime / numberOfElements;

            for (int currentCoin = 0; currentCoin < numberOfElements; ++currentCoin)
            {
                if ( e_CurrentLevel != eLevel.mega)
                {
                    createCoin(coins[currentCoin]);
                }
                else
                {
                    createGem(gems[currentCoin]);
                }
                yield return new WaitForSeconds(tickDelay); 
            }
        }

        /* get The Actual Number Of Coins To Generate
         * !
         * this function choose how many coins there should be in an comparison to totalscore.
         * 
         * it check where the total score lies between the min and max amount the bonus can give. this gives a persent.
         * 
         * the persent is scaled by the share of the round in the total score.
         * 
         * the result is distributed across the range above the lower bound of coins.
         * !
        */       
        private int getTheActualNumberOfCoinsToGenerate(int amountOfGoldToSpit)
        {
            // This is where the total score lies between the generator's minimum and maximum, as a
            // fraction. n_TotalScore must be nonzero, because the next line divides by it.
            float persantageFromUpperBounds = (float)(n_TotalScore - BonusScoreGenerator.MIN_SCORE_MULTIPLYIER) / (float)(BonusScoreGenerator.MAX_SCORE_MULTIPLYIER - BonusScoreGenerator.MIN_SCORE_MULTIPLYIER);
            float disatanceFromUpperBound = persantageFromUpperBounds * (float)amountOfGoldToSpit / (float)n_TotalScore;
            // The coin count starts at the lower bound and grows with the round's share of the
            // total. Example: with bounds 50 and 100, a percentage of 0.5 and a round that is half
            // the total, 50 + (int)(0.25 * 50 * 2) = 75 coins. The factor 2 means a round can
            // reach the upper bound only when it is the whole total and the total sits at the
            // maximum.
            int numberOfCoins = n_lowerBoundNumberOfCoins + (int)(disatanceFromUpperBound * (float)(n_higherBoundNumberOfCoins - n_lowerBoundNumberOfCoins) * 2f);
            return numberOfCoins;
        }

        private void createCoin(eCoin coinType)
        {
            GameObject typeOfObjectToSpawn;
            switch (coinType)
            {
                case eCoin.bronze:
                    {
                        typeOfObjectToSpawn = o_BronzeCoinPref;
                        break;
                    }
                case eCoin.silver:
                    {
                        typeOfObjectToSpawn = o_SilverCoinPref;
                        break;
                    }
                case eCoin.gold:
                    {
                        typeOfObjectToSpawn = o_GoldCoinPref;
                        break;
                    }
                default:
                    {
                        typeOfObjectToSpawn = o_BronzeCoinPref;
                        break;
                    }
            }

            GameObject coinToSpawn = (GameObject)Instantiate(typeOfObjectToSpawn);
            o_CoinGameObjects.Add(coinToSpawn);
            coinToSpawn.GetComponent<LionCoin>().onCoinHit += coinCollisionWithCoin;

            coinToSpawn.transform.position = o_coinSpawningPoint.transform.position;

            addForceToCoinGeneration(coinToSpawn);
        }

        private void createGem(eGem gemType)
        {
            GameObject typeOfObjectToSpawn;
            switch (gemType)
            {
                case eGem.Amethyst:
                    {
                        typeOfObjectToSpawn = o_AmethystPref;
                        break;
                    }
                case eGem.Diamond:
                    {
                        typeOfObjectToSpawn = o_DiamondPref;
                        break;
                    }
                case eGem.Emerald:
                    {
                        typeOfObjectToSpawn = o_EmeraldPref;
                        break;
                    }
                case eGem.Ruby:
                    {
                        typeOfObjectToSpawn = o_RubyPref;
                        break;
                    }
                case eGem.Saphir:
                    {
                        typeOfObjectToSpawn = o_SaphirPref;
                        break;
                    }
                    default:
                    {
                        typeOfObjectToSpawn = o_DiamondPref;
                        break;
                    }
            }

            GameObject gemToSpawn = (GameObject)Instantiate(typeOfObjectToSpawn);
            o_CoinGameObjects.Add(gemToSpawn);
            gemToSpawn.GetComponent<LionCoin>().onCoinHit += coinCollisionWithCoin;

            gemToSpawn.transform.position = o_coinSpawningPoint.transform.position;

            addForceToCoinGeneration(gemToSpawn);
        }

        /*Add Force To Coin Generation
         * !
         * this function will be used after the coin will be instantiated.
         * 
         * this function will add the Coin one of three possible forces.
         * 
         * !
         */
        private void addForceToCoinGeneration(GameObject coin)
        {
            int xAdd = 0;
            int yAdd = 0;

            // Each coin gets one of three fixed pushes. The third has no force and drops straight
            // down.
            int directionOfSpit = o_random.Next() % 3;
            switch(directionOfSpit)
            {
                case 0:
                    {
                        xAdd = 20;
                        yAdd = -20;
                        break;
                    }
                case 1:
                    {
                        xAdd = -20;
                        yAdd = -10;
                        break;
                    }
                case 2:
                    {
                        xAdd = 0;
                        yAdd = 0;
                        break;
                    }
            }
            Rigidbody2D coinRigidBody = coin.GetComponentInChildren<Rigidbody2D>();
            coinRigidBody.AddForce(new Vector2(xAdd, yAdd));
        }

        /* Create Number Of Coins.
         * 
         * Create as much coins as dictated in amountOfGoldToSpit.
         * 
         * At each round randomize if it should be a bronze, silver or a gold coin.
         * 
        */
        private List<eCoin> createNumberOfCoins( int amountOfGoldToSpit )
        {
            List<eCoin> coins = new List<eCoin>();
            for ( int i = 0; i < amountOfGoldToSpit; ++i)
            {
                eCoin typeOfCoin;
                // Coin mix is 50% bronze, 30% silver and 20% gold. The type only changes the
                // prefab, not the value counted.
                switch (o_random.Next() % 10)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        {
                            typeOfCoin = eCoin.bronze;
                            break;
                        }
                    case 5:
                    case 6:
                    case 7:
                        {
                            typeOfCoin = eCoin.silver;
                            break;
                        }
                    case 8:
                    case 9:
                        {
                            typeOfCoin = eCoin.gold;
                            break;
                        }
                    default:
                        {
                            typeOfCoin = eCoin.bronze;
                            break;
                        }
                }
                coins.Add(typeOfCoin);
            }
            return coins;
        }

        private List<eGem> createNumberOfGems(int amountOfGoldToSpit)
        {
            List<eGem> gems = new List<eGem>();
            for (int i = 0; i < amountOfGoldToSpit; ++i)
            {
                eGem typeOfGem;
                switch (o_random.Next() % 5)
                {
                    case 0:
                         typeOfGem = eGem.Ruby;
                        break;

                    case 1:
                        typeOfGem = eGem.Saphir;
                        break;
                    
                    case 2:
                        typeOfGem = eGem.Emerald;
                        break;   

                    case 3:
                        typeOfGem = eGem.Amethyst;
                        break;
                    
                    case 4:
                        typeOfGem = eGem.Diamond;
                        break;

                    default:
                        typeOfGem = eGem.Diamond;
                        break;
                }
                gems.Add(typeOfGem);
            }
            return gems;
        }

        /* Get Current Level Coin Amount
         * !
         * this function returns the amount that is won during this round.
         * 
         * if current level was won accourding to the predefined win grid
         * remove from the win grid the first element and return it. 
         * 
         * if it was a lost stage,
         * roll a value from the lower bound range and return it.
         * 
         * !
        */
        private int getCurrentLevelCoinAmount()
        {
            int actualNumberOfCoins = 0;
            // Winning rounds take entries from the front of the precomputed list in order. The
            // number of rounds marked true must therefore not exceed the number of entries, or
            // RemoveAt(0) runs on an empty list.
            if (o_WinningRounds[((int)e_CurrentLevel)] == true)
            {
                BonusResultEntry bonusResult = o_WinResult[0];
                o_WinResult.RemoveAt(0);
                actualNumberOfCoins = (int)bonusResult.EntryValue;
            }
            else
            {
                // A losing round shows a value of the lower bound plus a roll between the lower
                // and upper bounds. With 50 and 100 that is 100 to 150. This value is only used to
                // size the coin count and is never added to the score.
                actualNumberOfCoins = n_lowerBoundNumberOfCoins + o_random.Next(n_lowerBoundNumberOfCoins, n_higherBoundNumberOfCoins + 1);
            }

            return actualNumberOfCoins;
        }

        /* Position static elements.
         * !
         * this function stores the current local position of the score bar as its hidden position.
         * 
         * the visible position is taken from the center of the field of view on the Y axis,
         * raised by part of the score bar height.
         * 
         * !
        */
        private void moveStaticElementsToProperPosition()
        {
            o_questionBarHiddenPosition = o_questionBar.transform.localPosition;

            // The visible position is worked out once from the starting local position, so the bar
            // must start in its hidden place.
            o_questionBarVisiblePosition = new Vector3(o_questionBarHiddenPosition.x, 
                                                       o_questionBar.transform.parent.InverseTransformPoint(0, o_centerOfView.y,0).y + o_questionBar.GetComponent<Renderer>().bounds.extents.y * 0.8f, 
                                                       o_questionBarHiddenPosition.z);
        }

        /* Load next level.
         * !
         * this function go over eLevel and do according to the level, in all levels it load the right
         * jar.
         * 
         * levels two, three and mega change the background from one to the other with fading.
         * 
         * mega stage will add the effect of sound and particles.
         * !
        */
        private void loadNextLevel(eLevel level)
        {
            e_CurrentLevel = level;

            switch (level)
            {
                case eLevel.one:
                    {
                        o_Currentjar = o_jar1;
                        break;
                    }
                case eLevel.two:
                    {
                        o_Currentjar = o_jar2;
                        changeBGs(o_BG_1, o_BG_2);
                        break;
                    }
                case eLevel.three:
                    {
                        o_Currentjar = o_jar3;
                        changeBGs(o_BG_2, o_BG_3);
                        break;
                    }
                case eLevel.mega:
                    {
                        o_Currentjar = o_megaJar;
                        changeBGs(o_BG_3, o_BG_MEGA);
                        addSpecialEffectsOnMegaStage();
                        break;
                    }
                default:
                    {
                        o_Currentjar = o_jar1;
                        break;
                    }
            }
        }

        void addSpecialEffectsOnMegaStage()
        {
            SoundManager.sharedManager().playEffect(megaStagePassageTune);
            o_LeftEyeParticle.GetComponent<ParticleSystem>().Play();
            o_rightEyeParticle.GetComponent<ParticleSystem>().Play();
        }

        /* Change Back grounds
         * 
         * places the new background over the old one, makes it transparent
         * and then fades it in while the old one fades out and is deactivated.
         * 
        */ 
        private void changeBGs(GameObject from, GameObject to)
        {
            to.transform.position = from.transform.position;
            
            // The incoming background starts fully transparent. The relative colour tweens then
            // add and subtract one unit of alpha over 2 seconds.
            to.transform.GetComponent<Renderer>().material.color = new Color(to.transform.GetComponent<Renderer>().material.color.r, to.transform.GetComponent<Renderer>().material.color.g, to.transform.GetComponent<Renderer>().material.color.b, 0f);

            Color newColAdd = new Color(0f, 0f, 0f, 1f);
            Color newColSub = new Color(0f, 0f, 0f, -1f);


            GoTweenConfig f_BGToComeInOperation = new GoTweenConfig();
            f_BGToComeInOperation.setEaseType(GoEaseType.Linear);
            ColorTweenProperty newColorSchema = new ColorTweenProperty("color", newColAdd, true);
            f_BGToComeInOperation.addTweenProperty(newColorSchema);
            GoTween addElements = new GoTween(to.transform.GetComponent<Renderer>().material, 2f, f_BGToComeInOperation );
            Go.addTween(addElements);

            GoTweenConfig f_BGToComeOutOperation = new GoTweenConfig();
            f_BGToComeOutOperation.setEaseType(GoEaseType.Linear);
            ColorTweenProperty newColorSchema2 = new ColorTweenProperty("color", newColSub, true);
            f_BGToComeOutOperation.addTweenProperty(newColorSchema2);
            // The old background is deactivated once its fade-out ends, so it does not stay behind
            // the new one.
            GoTween subElements = new GoTween(from.transform.GetComponent<Renderer>().material, 2f, f_BGToComeOutOperation, (c) => from.SetActive(false));
            Go.addTween(subElements);
        }

        /* Bonus end call a callback function and send the win out
         * !
        */
        private void BonusEnd()
        {
            SoundManager.sharedManager().crossInSpinSound();
            StopCoroutine(executeLevel(eLevel.end));
            o_Screen.Close();
            // The callback receives the preset award passed to StartBonus, not the figure shown on
            // screen.
            onBonusCompletion(finalWinAmount);
        }

        /* Move Jar In Animation.
         * !
         * this function actully move the jar into the
         * center of the field of view.
         * 
         * use centerOfView a static point only used for this
         * pupose of direction of the jar to the center.
         * !
        */ 
        private void moveJarToCenter(GameObject jar)
        {
            a_dragSource = SoundManager.sharedManager().PlayEffectLooped(JarDraggingSound);
            
            // Only x is taken from the view centre. The jar keeps its own local y and z.
            Vector3 localPointedToCenter = jar.transform.parent.InverseTransformPoint(o_centerOfView.x, 0, 0);
            Vector3 newVector = new Vector3(localPointedToCenter.x,jar.transform.localPosition.y, jar.transform.localPosition.z);

            GoTweenConfig f_MoveJarInViewOperation = new GoTweenConfig();
            f_MoveJarInViewOperation.setEaseType(GoEaseType.Linear);
            // The tween uses local space, matching the local target computed above.
            PositionTweenProperty newVectorToMoveTheJarTo = new PositionTweenProperty(newVector, false, true);
            f_MoveJarInViewOperation.addTweenProperty(newVectorToMoveTheJarTo);
            GoTween moveJarLeftToCenter = new GoTween(jar.transform, 3f, f_MoveJarInViewOperation, (c) => SoundManager.sharedManager().StopEffectLooped(a_dragSource));
            Go.addTween(moveJarLeftToCenter);
        }

        /* Move Jar Out of View Animation
         * ! 
         * used to move the current jar game object out of view.
         * 
        !*/
        private void moveJarOutFromView(GameObject jar)
        {
            a_dragSource = SoundManager.sharedManager().PlayEffectLooped(JarDraggingSound);
            GoTweenConfig f_moveJarOutOfView = new GoTweenConfig();
            f_moveJarOutOfView.setEaseType(GoEaseType.Linear);
            Vector3 bonusEndJarPosition = new Vector3(jar.transform.parent.InverseTransformPoint(o_finalJarPosition.x, 0f, 0f).x, jar.transform.localPosition.y, jar.transform.localPosition.z);
            PositionTweenProperty newVectorToMoveTheJarTo = new PositionTweenProperty(bonusEndJarPosition, false, true);
            f_moveJarOutOfView.addTweenProperty(newVectorToMoveTheJarTo);
            GoTween moveJarOutOfView = new GoTween(jar.transform, 3.0f, f_moveJarOutOfView, c => SoundManager.sharedManager().StopEffectLooped(a_dragSource));
            Go.addTween(moveJarOutOfView);
        }

        /* Move The Score Bar In/Out Of The Field Of View Animation.
         * ! 
         * this function moves the score bar that shows the possible answers.
         * 
         * it make it appear on jar reachng the field of view and disappear when done.
         * 
         * !
        */ 
        private void moveScoreBar(bool inView)
        {
            Vector3 newPositionOfScoreBar = (inView) ? o_questionBarVisiblePosition : o_questionBarHiddenPosition;
            GoTweenConfig f_MoveScoreBarToCenterOperation = new GoTweenConfig();
            f_MoveScoreBarToCenterOperation.setEaseType(GoEaseType.ExpoOut);
            PositionTweenProperty newCenterForScoreBar = new PositionTweenProperty(newPositionOfScoreBar, false, true);
            f_MoveScoreBarToCenterOperation.addTweenProperty(newCenterForScoreBar);
            GoTween moveScore_ = new GoTween(o_questionBar.transform, 3.0f, f_MoveScoreBarToCenterOperation);
            Go.addTween(moveScore_);
        }
	}
}
