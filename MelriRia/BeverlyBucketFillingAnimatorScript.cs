/*
 * Animates a pick bonus in which each chosen ring box shoots a ring into a bucket. A result value
 * equal to the bucket count is treated as wild and sends a ring to every bucket. init must run
 * first: it fetches the score text that displayedScoreProp writes to, and it leaves every item
 * disabled until PlayGameStartAnimation shrinks the instructions away and re-enables them.
 * animateAction plays one pick, and playGameOverAnimation grows the win panel, counts the score
 * up, pulses the winning bucket and then calls onComplete. The wild sound flags are set here but
 * never cleared, so each wild sound plays at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MelriRia.Bonuses;

namespace MelriRia
{
	public class BeverlyBucketFillingAnimatorScript : MonoBehaviour, IItemSelectionAnimationComponent
	{
		/// <summary>
		/// Indexed by the bucket number taken from a result's EntryValue. Count doubles as the wild
		/// marker in animateAction.
		/// </summary>
		public List<ItemSelectionBucket> buckets;
		/// <summary>
		/// Parallel to buckets. Each name is used both as "ring-box_" + name and bare as a sprite
		/// name.
		/// </summary>
		public List<string> spriteNames;
		public GameObject instructions;
		public GameObject scoreTextObject;

        public GameObject ringInaBox;

        private ITextComponent scoreText;
        /// <summary>
        /// Animated by the name "displayedScoreProp" in playGameOverAnimation, and it needs
        /// scoreText from init.
        /// </summary>
        public int displayedScoreProp {
            get { return n_displayedScore; }
            set {
                this.n_displayedScore = value;
                scoreText.text = Tools.getNumericFormatString(value);
            }
        }
        private int n_displayedScore;

        public float INSTRUCTIONS_SCALE_DURATION;
		public float ITEM_SCALE_TWEEN_DURATION;
		public float ITEM_SHOOTING_DURATION;
		public float MAX_SCALE_FOR_WIN_UI;
        public float SCORE_RAISING_DURATION;
		public float DELAY_BEFORE_WIN_ANIMATION;
		public float DELAY_AFTER_WIN_ANIMATION;

        public AudioClip shootingSound;
        public AudioClip itemClickSound;
        public AudioClip bonusEndSound;
        public AudioClip soundsPerItem;
        public AudioClip soundWild;
        public AudioClip bonusScoreEndSound;

        /// <summary>
        /// Shared across all bucket animations of this instance. The first wild bucket sets each
        /// flag, so a wild pick plays each wild sound once instead of once per bucket.
        /// </summary>
        bool isWildSoundPlayed = false;
        bool isWildShootingSoundPlayed = false;
        bool isWildPickingSoundPlayed = false;

        public void init() {
			scoreText = scoreTextObject.GetComponent (typeof(ITextComponent)) as ITextComponent;

			// Items become active, but their components stay disabled, so nothing can be picked
			// before the start animation completes.
			List<ItemSelectionBonusItem> itemSelectionBonusItems = GetComponentsInChildren<ItemSelectionBonusItem> (true).ToList();
			foreach (ItemSelectionBonusItem itemSelection in itemSelectionBonusItems) {
				itemSelection.gameObject.SetActive (true);
				itemSelection.enabled = false;
			}
		}

		public void PlayGameStartAnimation(Action onComplete) {
			instructions.SetActive (true);
			// Takes the first tk2dUIItem under the instructions as its button. An empty result
			// throws on index 0.
			tk2dUIItem instructionsBtn = instructions.GetComponentsInChildren<tk2dUIItem>()[0];
			instructionsBtn.OnClick += delegate() {
				GoTween instructionScaleTween = GoKitTweenExtensions.scaleTo(instructions.transform,INSTRUCTIONS_SCALE_DURATION,new Vector3(0f,0f,1f),false);
				// Items are re-enabled only after the shrink tween finishes, then onComplete runs.
				instructionScaleTween.setOnCompleteHandler(delegate(AbstractGoTween tween) {
					instructions.SetActive(false);
					List<ItemSelectionBonusItem> items = GetComponentsInChildren<ItemSelectionBonusItem>(true).ToList();

					foreach (ItemSelectionBonusItem item in items) {
						item.enabled = true;
					}

					if(onComplete != null) {
						onComplete();
					}

				});

				Go.addTween(instructionScaleTween);
			};

		}
			
		public void animateAction(BonusResultEntry result, ItemSelectionBonusItem item, Action onComplete) {
			// Disabling the button keeps the same item from being picked again.
			item.button.enabled = false;
			// For a wild pick, onComplete is passed only to the first bucket animation, so it runs
			// once.
			item.sprite.SetSprite("ring-box_open");
			int bucketNumber = (int)result.EntryValue;

            Vector3 BucketPosition ;
            Vector3 itemPosition = item.gameObject.transform.position;
            // Any value other than buckets.Count is used directly as a bucket index.
            if (bucketNumber != buckets.Count)
            {
                BucketPosition = buckets[bucketNumber].gameObject.transform.position;
                animationActionForBucket(result, item, onComplete, bucketNumber, BucketPosition, itemPosition, false);
            }
            else
            {
                for (int i = 0; i < buckets.Count; i++)
                {
                    bucketNumber = i;
                    BucketPosition = buckets[bucketNumber].gameObject.transform.position;
                    itemPosition = item.gameObject.transform.position;
                    animationActionForBucket(result, item, i == 0 ? onComplete : null, bucketNumber, BucketPosition, itemPosition, true);
                }
                

            }

        }

        /// <summary>
        /// Spawns a ring at the item, then chains four steps. The ring shrinks to half size and
        /// swaps its sprite, grows back, shoots to the bucket while shrinking, and then the bucket
        /// squashes and recovers. onComplete fires when the shot begins, not when the ring lands.
        /// </summary>
        private void animationActionForBucket(BonusResultEntry result, ItemSelectionBonusItem item, Action onComplete, int bucketNumber,   Vector3 BucketPosition,Vector3 itemPosition,bool isWild )
        {
            // && binds tighter than ||, so the click sound plays for every normal pick but only
            // for the first bucket of a wild pick.
            if (isWild == true && isWildPickingSoundPlayed == false || isWild == false)
            {
               isWildPickingSoundPlayed = true;
                SoundManager.sharedManager().playEffect(itemClickSound);
            }

            GameObject ringInaBoxObject = GameObject.Instantiate(ringInaBox, itemPosition, Quaternion.identity) as GameObject;
            // Moves the ring 0.2 along -z so it sits in front of the opened box.
            ringInaBoxObject.transform.position -= new Vector3(0, 0, 0.2f);
            ItemSelectionBonusItem ring = ringInaBoxObject.GetComponent<ItemSelectionBonusItem>();
            // Parenting to the item makes the ring move with it.
            ring.transform.parent = item.transform;
            if (isWild == false)
            {
                ring.sprite.SetSprite("ring-box_" + spriteNames[bucketNumber]);
            }
            else
            {
                ring.sprite.SetSprite("ring-box_symbol_wild");

            }


            GoTweenChain tweenChain = new GoTweenChain();

            GoTween tweenBackScale = ring.gameObject.transform.scaleTo(ITEM_SCALE_TWEEN_DURATION, new Vector3(0.5f, 0.5f, 1f));
            // After the shrink, a normal ring switches from its boxed sprite to the plain bucket
            // symbol. A wild ring keeps the wild sprite.
            tweenBackScale.setOnCompleteHandler(delegate (AbstractGoTween tween) {
                if (isWild == false)
                {
                    ring.sprite.SetSprite(spriteNames[bucketNumber]);
                }
                else
                {
                    ring.sprite.SetSprite("ring-box_symbol_wild");

                }
            });

            tweenBackScale.easeType = GoEaseType.BackIn;
            tweenChain.append(tweenBackScale);
            GoTween revertBackScale = ring.gameObject.transform.scaleTo(ITEM_SCALE_TWEEN_DURATION, new Vector3(1, 1, 1));
            revertBackScale.easeType = GoEaseType.BackOut;
            tweenChain.append(revertBackScale);
            GoTweenFlow shootTween = new GoTweenFlow();
            // Runs at the start of the shoot step, so callers are told of completion while the
            // ring is still flying.
            shootTween.setOnBeginHandler(delegate (AbstractGoTween tween) {
                if (isWild == true && isWildShootingSoundPlayed == false || isWild == false)
                {
                    isWildShootingSoundPlayed = true;
                    SoundManager.sharedManager().playEffect(shootingSound);
                }
                if (onComplete != null)
                {
                    onComplete();
                }
            });
            // Aims 0.5 in front of the bucket on z.
            GoTween positionTween = ring.gameObject.transform.positionTo(ITEM_SHOOTING_DURATION, buckets[bucketNumber].gameObject.transform.position + new Vector3(0, 0, -0.5f));
            positionTween.easeType = GoEaseType.ExpoIn;
            shootTween.insert(0, positionTween);
            GoTween scaleDownTween = ring.gameObject.transform.scaleTo(ITEM_SHOOTING_DURATION, 0.5f);
            scaleDownTween.easeType = GoEaseType.ExpoInOut;
            shootTween.insert(0, scaleDownTween);
            // The bucket is counted only on landing. Normal rings play the per-item sound every
            // time; the wild sound plays once.
            shootTween.setOnCompleteHandler(delegate (AbstractGoTween tween) {
                ring.gameObject.SetActive(false);
                buckets[bucketNumber].addItemToBucket();
                if (isWild == true && isWildSoundPlayed == false)
                {
                    isWildSoundPlayed = true;
                    SoundManager.sharedManager().playEffect(soundWild);
                }
                if (isWild == false)
                {
                    SoundManager.sharedManager().playEffect(soundsPerItem);
                }
            });

            // The bucket scales to 0.4 and back to 1 over 0.3 s each after the ring lands.
            float changeScaleDuraion = 0.3f;
            GoTween tweenChangeUpBucket = buckets[bucketNumber].gameObject.transform.scaleTo(changeScaleDuraion, 0.4f);
            tweenChangeUpBucket.easeType = GoEaseType.BackIn;
            GoTween tweenChangeDownBucket = buckets[bucketNumber].gameObject.transform.scaleTo(changeScaleDuraion, 1f);
            tweenChangeDownBucket.easeType = GoEaseType.BackOut;
            tweenChain.append(shootTween);
            tweenChain.setOnCompleteHandler(delegate (AbstractGoTween tween) {


            });
            tweenChain.append(tweenChangeUpBucket);
            tweenChain.append(tweenChangeDownBucket);
            tweenChain.play();
        }

		/// <summary>
		/// The panel is the score text's parent and grows from zero scale. The timeline runs a
		/// delay, then the panel growth (0.7 s) and score count (SCORE_RAISING_DURATION) together,
		/// then a second delay. After that both chains are destroyed and onComplete runs.
		/// </summary>
		public void playGameOverAnimation(Action onComplete) {
			GameObject winPanel = this.scoreTextObject.transform.parent.gameObject;
			winPanel.transform.localScale = new Vector3 (0f, 0f, 1f);
			winPanel.SetActive (true);

			ItemSelectionBonus itemSelection = GetComponent<ItemSelectionBonus> ();
            // Uses the last result entry. An empty result list throws here.
            int winningBucket = (int) itemSelection.resultsAsList [itemSelection.resultsAsList.Count - 1].EntryValue; 
            // Iterations of -1 make the pulse repeat until it is destroyed in the final handler.
            GoTweenChain scaleForever = new GoTweenChain(new GoTweenCollectionConfig().setIterations(-1));
            int score = base.GetComponent<ItemSelectionBonus>().resultScore;
            GoTweenFlow tweenFlow = new GoTweenFlow();
			tweenFlow.setOnBeginHandler(delegate(AbstractGoTween tween) {
                SoundManager.sharedManager().playEffect(bonusEndSound);
                SoundManager.sharedManager().playEffect(bonusScoreEndSound);
                // A wild result (value equal to buckets.Count) gets no pulse.
                if (winningBucket < buckets.Count)
                {
                    // One pulse lasts 1.6 s: up to 1.25 in 0.4 s, down to 0.75 in 0.8 s, back to 1
                    // in 0.4 s.
                    scaleForever.append(buckets[winningBucket].transform.scaleTo(0.4f,1.25f));
                    scaleForever.append(buckets[winningBucket].transform.scaleTo(0.8f, 0.75f));
                    scaleForever.append(buckets[winningBucket].transform.scaleTo(0.4f, 1f));
                    scaleForever.play();
                }
            });
            tweenFlow.insert (0f, winPanel.transform.scaleTo(0.7f, MAX_SCALE_FOR_WIN_UI));

            GoTweenConfig scoreRaisingConfig = new GoTweenConfig ();
			scoreRaisingConfig.setEaseType (GoEaseType.ExpoOut);
			// false makes the target absolute, so the display counts from its current value up to
			// resultScore.
			IntTweenProperty tweenScoreProperty = new IntTweenProperty ("displayedScoreProp", score, false); //to get the displayed number animate
			scoreRaisingConfig.addTweenProperty(tweenScoreProperty);
			GoTween rasingScoreTween = new GoTween (this, SCORE_RAISING_DURATION, scoreRaisingConfig, delegate (AbstractGoTween tween) {
            });
			tweenFlow.insert (0f, rasingScoreTween);
            GoTweenChain tweenChain = new GoTweenChain ();
			tweenChain.appendDelay (DELAY_BEFORE_WIN_ANIMATION);
			tweenChain.append (tweenFlow);
			tweenChain.appendDelay(DELAY_AFTER_WIN_ANIMATION);
			tweenChain.setOnCompleteHandler (delegate (AbstractGoTween tween) {
				tweenChain.destroy();
                scaleForever.destroy();
                if (onComplete != null)
					onComplete();
			});

			tweenChain.play ();
		}

	}
}
