/*
 * Runs a pick-a-card bonus round. StartBonus has a results generator split the awarded score into
 * values and AGAIN entries, and queues them followed by an END. Each card tap takes the next
 * queued result, shows it on that card and animates the running score. After an AGAIN, every card
 * runs its reset animation, and once all have finished the cards are reset and re-enabled. After
 * an END, a cash-out sound plays, the screen closes and the awarded amount is reported. Start must
 * have collected the cards, and StartBonus must have filled the queue, before the first tap.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace MelriRia.Bonuses
{
    [RequireComponent(typeof(Screen))]
    public class TreasureHunt : AbstractBonus
    {
        /// <summary>
        /// Called with finalWinAmount, the amount passed to StartBonus, not the score accumulated
        /// from the cards.
        /// </summary>
        public Action<int> OnBonusEnd;

        public AudioClip backgroundMusic;
        public AudioClip cashOut;

        public tk2dTextMesh scoreText;

        private int score = 0;

        /// <summary>
        /// The value currently on screen; it trails score while the score tween runs.
        /// </summary>
        private int displayedScore = 0;

        /// <summary>
        /// The score tween targets this property by name, so every tween step also rewrites the
        /// score text.
        /// </summary>
        public int displayedScoreProp
        {
            get { return displayedScore; }
            set
            {
                displayedScore = value;
                scoreText.text = Tools.getNumericFormatString(value);
            }
        }

        public GameObject background;


        private Screen screen;

        private Queue<TreasureData> bonusGameResult;

        /// <summary>
        /// These four values are passed to the generator as maxValues and are used in
        /// getSpriteForResult to pick a sprite.
        /// </summary>
        private readonly int LOW_SCORE = 25;
        private readonly int MID_SCORE = 50;
        private readonly int HIGHT_SCORE = 75;
        private readonly int BEST_SCORE = 125;

        private readonly int NUMBER_OF_CARDS_ON_SCREEN = 5;

        /// <summary>
        /// Holds one entry per result kind; getNextResult removes the kind just drawn, and
        /// setPossibleResults rebuilds it after each redo.
        /// </summary>
        private List<TreasureData> possibleResults;

        private List<AbstractCard> cardsList;

        public List<Sprite> cardSprites;

        private int finalWinAmount;

        private void Start()
        {
            // The background is stretched only on iPad and only for this app id.
            if (Tools.IS_IPad() == true && GameConfig.data.APP_ID == "casinoslots")
            {
                background.transform.localScale = new Vector3(background.transform.localScale.x, 1.34f, 0);
            }
            screen = GetComponent<Screen>();
            setPossibleResults();
            SoundManager.sharedManager().crossInBackgroundMusic(backgroundMusic);
            cardsList = new List<AbstractCard>();
            {
                // Cards are found among this object's children; each one shares cardSprites and
                // reports its taps to onCardTouch.
                AbstractCard[] cards = this.gameObject.GetComponentsInChildren<AbstractCard>();
                cardsList.AddRange(cards);
                foreach (AbstractCard card in cards)
                {
                    card.sprites = cardSprites;
                    card.onCardTouch += onCardTouch;
                }
            }
        }

        private void Redo()
        {
            // Disabling first blocks taps during the 1 second wait and the reset animations that
            // follow.
            Disable();
            StartCoroutine(RedoRoutine());
        }

        private IEnumerator RedoRoutine()
        {
            yield return new WaitForSeconds(1f);
            redoAll(() =>
            {
                StartCoroutine(OnRedoEnd());
            });

        }

        /// <summary>
        /// Sprite index by result: 0 for AGAIN, 1 for END, 2 to 4 for the 25, 50 and 75 scores, and
        /// 5 for any other amount. For example, SCORE 125 or SCORE 40 both get cardSprites[5].
        /// </summary>
        private Sprite getSpriteForResult(TreasureData treasureData)
        {

            if (treasureData.type == TreasureType.AGAIN)
            {
                return cardSprites[0];
            }
            else if (treasureData.type == TreasureType.END)
            {
                return cardSprites[1];
            }
            else if (treasureData.winAmount == LOW_SCORE)
            {
                return cardSprites[2];
            }
            else if (treasureData.winAmount == MID_SCORE)
            {
                return cardSprites[3];
            }
            else if (treasureData.winAmount == HIGHT_SCORE)
            {
                return cardSprites[4];
            }
            else
            {
                return cardSprites[5];
            }
        }

        private void redoAll(Action onRevealEnd)
        {
            // Counts down outstanding reset animations. Each card's completion decrements it, and
            // onRevealEnd fires when it reaches 0: with 5 cards, on the fifth completion. With no
            // cards it never fires.
            int cardsReveald = cardsList.Count;

            foreach (ICard card in cardsList)
            {
                // The local function captures the shared counter, so every card decrements the
                // same variable.
                void call()
                {
                    cardsReveald--;
                    if (cardsReveald <= 0)
                    {
                        onRevealEnd();
                    }
                }
                card.displayReset(call);
            }
        }

        private IEnumerator OnRedoEnd()
        {
            // Cards are reset only after every reset animation has finished; then the pool is
            // rebuilt and the unrevealed cards are enabled.
            foreach (ICard card in cardsList)
            {
                card.Reset();
            }
            setPossibleResults();
            Enable();
            yield return null;
        }

        private void Enable()
        {
            foreach (ICard card in cardsList)
            {
                card.Enable();
            }
        }

        private void Disable()
        {
            foreach (ICard card in cardsList)
            {
                card.Disable();
            }
        }

        private void addToScore(int score)
        {
            // The total keeps growing across AGAIN rounds, because a redo does not clear it.
            this.score += score;
            // Stops any running score tween, so the new one starts from the currently displayed
            // value and heads to the new total.
            Go.killAllTweensWithTarget(this);
            GoTweenConfig scoreTextConfig = new GoTweenConfig();
            scoreTextConfig.setEaseType(GoEaseType.ExpoInOut);
            // Tweens the displayed value to the total over 1 second; the completion then sets the
            // backing field directly.
            IntTweenProperty scoreTextProperty = new IntTweenProperty("displayedScoreProp", this.score);
            scoreTextConfig.addTweenProperty(scoreTextProperty);
            GoTween scoreTween = new GoTween(this, 1f, scoreTextConfig, (tween) =>
                {
                    displayedScore = this.score;
                });
            Go.addTween(scoreTween);
        }

        private void onCardTouch(object sender, System.EventArgs args)
        {
            ICard iCard = (ICard)sender;

            // Each tap dequeues the next result, whichever card was touched.
            TreasureData result = getNextResult(true);

            Sprite sprite = getSpriteForResult(result);
            // Runs after the card's reveal animation. It re-enables the unrevealed cards and adds
            // the win, then AGAIN starts a redo and END ends the bonus, both of which disable the
            // cards again.
            iCard.Display(result, sprite, () =>
           {
               Enable();
               int winAmount = result.winAmount;
               addToScore(winAmount);
               if (result.type == TreasureType.AGAIN)
               {
                   Redo();
               }
               else if (result.type == TreasureType.END)
               {
                   End();
               }
           });
            // Runs right after Display starts, so no other card can be tapped while the reveal
            // animates.
            Disable();
        }

        private void setPossibleResults()
        {
            possibleResults = new List<TreasureData> { };
            possibleResults.Add(new TreasureData(LOW_SCORE, TreasureType.SCORE));
            possibleResults.Add(new TreasureData(MID_SCORE, TreasureType.SCORE));
            possibleResults.Add(new TreasureData(HIGHT_SCORE, TreasureType.SCORE));
            possibleResults.Add(new TreasureData(BEST_SCORE, TreasureType.SCORE));
            possibleResults.Add(new TreasureData(0, TreasureType.AGAIN));
            possibleResults.Add(new TreasureData(0, TreasureType.END));
        }


        /// <summary>
        /// When true, the result is dequeued from the real queue, and an empty queue yields a fresh
        /// END. When false, the first remaining pool entry is used. In both cases one matching
        /// entry is then removed from the pool; if none matches, Find returns null and nothing is
        /// removed.
        /// </summary>
        private TreasureData getNextResult(bool takeFromRealResult)
        {
            TreasureData result;
            if (takeFromRealResult)
            {
                if (0 < bonusGameResult.Count)
                {
                    result = bonusGameResult.Dequeue();
                }
                else
                {
                    result = new TreasureData(0, TreasureType.END);
                }
            }
            else
            {
                result = possibleResults[0];
            }
            TreasureData itemToRemove = possibleResults.Find((data) => { return data.type == result.type && data.winAmount == result.winAmount; });
            possibleResults.Remove(itemToRemove);

            return result;
        }

        private void End()
        {
            Disable();
            StartCoroutine(EndRoutine());
        }

        private IEnumerator EndRoutine()
        {
            // Waits 3 seconds for the cash-out sound, switches the audio and closes the screen
            // before reporting the result.
            SoundManager.sharedManager().playEffect(cashOut, null);
            yield return new WaitForSeconds(3f);
            SoundManager.sharedManager().crossInSpinSound();
            screen.Close(() =>
            {
                OnBonusEnd(finalWinAmount);
            });

        }

        private void Destroy()
        {
            // Detaches this controller from the tap event of every collected card.
            foreach (ICard card in cardsList)
            {
                card.onCardTouch -= this.onCardTouch;
            }
        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            finalWinAmount = scoreAmount;
            OnBonusEnd = onBonusEnd;
            Debug.Log("Display bonus score:" + scoreAmount);

            // The factory result is cast to the unlimited-length generator, which accepts the list
            // of maximum values.
            UnlimitedLengthWithInventoryBonusResultsGenerator resultsGenerator =
                (UnlimitedLengthWithInventoryBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                    BonusResultsGeneratorFactory.BonusResultsGeneratorType.UnlimitedLengthWithInventory);

            List<int> maxValues = new List<int>();
            maxValues.Add(LOW_SCORE);
            maxValues.Add(MID_SCORE);
            maxValues.Add(HIGHT_SCORE);
            maxValues.Add(BEST_SCORE);

            List<BonusResultEntry> bonusResult = resultsGenerator.GenerateBonusResult(scoreAmount, maxValues);

            Queue<TreasureData> queue = new Queue<TreasureData>();

            // Decimal entries become SCORE results with the value truncated to int, AGAIN enum
            // entries become AGAIN, and other entries are skipped. For example, entries [50,
            // AGAIN, 100] give the queue SCORE 50, AGAIN, SCORE 100, END.
            for (int i = 0; i < bonusResult.Count; i++)
            {
                BonusResultEntry entry = bonusResult[i];
                if (entry.EntryType == BonusEntryType.DecimalValue)
                {
                    queue.Enqueue(new TreasureData((int)entry.EntryValue, TreasureType.SCORE));
                }
                else if (entry.EntryType == BonusEntryType.EnumValue && (UnlimitedLengthEnum)entry.EntryValue == UnlimitedLengthEnum.AGAIN)
                {
                    queue.Enqueue(new TreasureData(0, TreasureType.AGAIN));
                }
            }

            // Appending END means the queue always ends with an END, so the round can finish.
            queue.Enqueue(new TreasureData(0, TreasureType.END));

            StartGameWithResult(queue);
        }

        /// <summary>
        /// Replaces the queue that taps draw from; getNextResult reads it on every tap, so it must
        /// be set before the first one.
        /// </summary>
        public void StartGameWithResult(Queue<TreasureData> bonusGameResult)
        {
            this.bonusGameResult = bonusGameResult;
        }
    }
}
