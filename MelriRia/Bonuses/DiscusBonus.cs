/*
 * Runs a bonus round in which discs fly out of a head's mouth and the player clicks them to
 * collect a preset list of prize entries. StartBonus builds that list from the awarded amount, the
 * go button shrinks the instruction popup and opens the mouth, and the head's ready event starts
 * the spawner inside the rectangle of four mouth markers. Clicks on the displayed render texture
 * are mapped into the bonus camera's view and raycast to reach discs, and each destroyed disc
 * takes the next entry, adds it to the score and lowers the power bar by its share. After the last
 * entry, spawning stops, the popup returns with the total counted up, and three seconds later the
 * screen closes and onBonusEnd gets the total.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace MelriRia.Bonuses
{
    public class DiscusBonus : AbstractBonus
    {
        /// <summary>
        /// Set in StartBonus and called once from finishGame with the awarded amount truncated to
        /// int.
        /// </summary>
        public Action<int> onBonusEnd;
        public GameObject background;

        /// <summary>
        /// Mesh whose material shows the bonus camera's render texture; its world bounds also map
        /// clicks back into that texture.
        /// </summary>
        [UnityEngine.SerializeField]
        private MeshRenderer m_RenderScreen;
        private RenderTexture m_TargetTexture;

        public List<GameObject> discPrefabs;
        public GameObject discSpawnerprefab;
        private ISpawner discSpawner;
        private List<GameObject> generatedItems;
        public int maxDiscsToExplode;
        /// <summary>
        /// Fraction of the power bar removed by the most recent hit; it is recomputed for every
        /// destroyed disc.
        /// </summary>
        private float amountPerDisc;

        public GameObject lightningPrefab;
        public GameObject headObject;
        private HeadController head;
        public GameObject mouthLeft;
        public GameObject mouthRight;
        public GameObject mouthTop;
        public GameObject mouthBottom;

        public PowerBarController powerBar;

        public GameObject instructionScreen;
        public GameObject instructions;
        public ClickButton goButton;
        public GameObject darkenLayer;

        private int score;
        public TMPro.TextMeshPro scoreTextObject;

        /// <summary>
        /// The target total from StartBonus, while displayedFinalWinAmount is the counted value,
        /// which starts at 0.
        /// </summary>
        private float finalWinAmount;
        private float displayedFinalWinAmount;
        public GameObject finalScore;
        public TMPro.TextMeshPro finalScoreTextObject;
        public GameObject finalScoreAmount;
        public Camera bonusCamera;

        //Sounds
        public AudioClip backGroundMusic;
        public AudioClip winBonusSound;
        public AudioClip mouthOpenSound;
        public AudioClip discFlightSound;
        public AudioClip discExplodeSound;

        private Screen screen;
        private bool isAnimationComplete;
        /// <summary>
        /// Set on the last entry so that later hits neither read past the list nor change the
        /// score.
        /// </summary>
        private bool isFinished;
        private GoTween amountCounterTween;
        List<BonusResultEntry> bonusResults;
        /// <summary>
        /// Index of the next entry to consume; it stops at the last index and never moves past it.
        /// </summary>
        private int resultsIndex;
        /// <summary>
        /// The counter tween writes this by its string name, so renaming the property breaks the
        /// count-up; each write also refreshes the final score text.
        /// </summary>
        public float finalWinProp
        {
            get
            {
                return displayedFinalWinAmount;
            }
            set
            {
                displayedFinalWinAmount = value;
                finalScoreTextObject.text = Tools.getNumericFormatString(displayedFinalWinAmount);
            }
        }

        void OnDestroy()
        {
            Destroy(m_TargetTexture);
        }

        void Awake()
        {
            // The camera renders at 1136 by 768 into this texture, and the screen mesh displays
            // it; OnDestroy releases it.
            m_TargetTexture = new RenderTexture(1136, 768, 24);
            goButton.clicked += startGame;
            head = headObject.GetComponent<HeadController>();
            // Discs spawn only after the head reports that it is ready, after the mouth opens.
            head.finishedPreperations += StartPlay;

            discSpawner = discSpawnerprefab.GetComponent<ISpawner>();
            discSpawner.itemGenerated += itemGenerated;
            generatedItems = new List<GameObject>();
        }

        void Start()
        {
            screen = GetComponent<Screen>();

            // Runs after Awake has created the texture, so both the material and the camera get
            // the same instance.
            m_RenderScreen.sharedMaterial.SetTexture("_MainTex", m_TargetTexture);
            bonusCamera.targetTexture = m_TargetTexture;

            showInstructions();
        }

        void Update()
        {
            // The score text is refreshed every frame, so handlers only need to change the score
            // field.
            scoreTextObject.text = score.ToString();

            if (Input.GetMouseButtonDown(0))
            {
                // The mouse point is converted to Camera.main world coordinates, mapped onto the screen
                // mesh bounds, and scaled to pixels of the texture that bonusCamera renders into.
                Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                Bounds screenBounds = m_RenderScreen.bounds;
                // Example: bounds starting at x -5 with width 10 and a click at x 0 give u 0.5,
                // which is pixel 568 of the 1136-wide texture.
                float u = (worldPoint.x - screenBounds.min.x) / screenBounds.size.x;
                float v = (worldPoint.y - screenBounds.min.y) / screenBounds.size.y;
                Ray ray = bonusCamera.ScreenPointToRay(new Vector2(u * m_TargetTexture.width, v * m_TargetTexture.height));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.gameObject != null)
                {
                    // Only hit objects with an IClickableButton component react; other hits are
                    // ignored.
                    IClickableButton projectile = hit.collider.gameObject.GetComponent<IClickableButton>();
                    if (projectile != null)
                    {
                        projectile.Clicked();
                    }

                }
            }
        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
        {
            SoundManager.sharedManager().crossInBackgroundMusic( backGroundMusic );
            
			// Kept as a float so the count-up tween and the per-disc share can both use it.
			finalWinAmount = scoreAmount;

			Debug.Log ("bonus final win amount: " + finalWinAmount);

            this.onBonusEnd = onBonusEnd;
            var resultsGenerator = (LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
            resultsGenerator.isMinLengthStripRequest = true;
            // The results list holds at least 14 entries, and each one is used up by a single
            // destroyed disc.
            resultsGenerator.MinimumLengthStrip = 14;
            bonusResults = resultsGenerator.GenerateBonusResults(scoreAmount, maxDiscsToExplode, LOWEST_BONUS_DENOMINATOR);
        }

        private void update()
        {
            scoreTextObject.text = score.ToString();
        }

        private void showInstructions()
        {
            darkenLayer.SetActive(true);
        }

        private void hideInstructions()
        {
            instructions.SetActive(false);
            goButton.gameObject.SetActive(false);
        }

        private void showFinalScore()
        {
            darkenLayer.SetActive(true);
            finalScore.SetActive(true);
            instructionScreen.SetActive(true);
        }

        private void startGame()
        {
            // Shrinks the popup to nothing in 0.3 seconds; the round starts only when this tween
            // completes.
            var goTween =  GoKitTweenExtensions.scaleTo(instructionScreen.transform, .3f, Vector3.zero);
            goTween.setOnCompleteHandler((tween) =>
            {
                instructionScreen.SetActive(false);
                darkenLayer.SetActive(false);
                SoundManager.sharedManager().playEffectFromClip(mouthOpenSound);
                head.OpenMouth();
            });
            
        }

        private void StartPlay()
        {
            // Discs spawn inside the rectangle given by the local x of the left and right markers
            // and the local y of the top and bottom markers.
            discSpawner.SetSpawnBoundries(mouthLeft.transform.localPosition.x, mouthRight.transform.localPosition.x, mouthTop.transform.localPosition.y, mouthBottom.transform.localPosition.y);
            discSpawner.StartSpawn(discPrefabs);
        }

        /// <summary>
        /// Called by name through Invoke in discDestroyed, so its name has to stay as is; it reuses
        /// the instruction screen as the result popup.
        /// </summary>
        public void endGame()
        {
            // Hiding the instructions and go button leaves only the final score inside the popup
            // that is scaled back up.
            hideInstructions();
            showFinalScore();
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
            SoundManager.sharedManager().playEffectFromClip(winBonusSound);

            // The chain plays the popup growth first and the count-up second, so the number starts
            // rising once the popup is at full size.
            GoTweenChain chain = new GoTweenChain();

            GoTween popUpShow = GoKitTweenExtensions.scaleTo(instructionScreen.transform, .3f, Vector3.one);

            // Counts the displayed total from its current value up to finalWinAmount over 1.5
            // seconds through the finalWinProp setter.
            amountCounterTween = new GoTween(this, 1.5f, new GoTweenConfig().setEaseType(GoEaseType.Linear).floatProp("finalWinProp", finalWinAmount), (tween3) =>
            {

            });
            amountCounterTween.setOnCompleteHandler((tween2) =>
            {
                isAnimationComplete = true;
                StartCoroutine(finishGame());
            });

            chain.append(popUpShow);
            chain.append(amountCounterTween);
            chain.play();
        }

        private IEnumerator finishGame()
        {

            // Holds the final total on screen for three seconds after the count-up ends.
            yield return new WaitForSeconds(3);

            screen.Close(()=>{

            });
            // Called right after Close starts, without waiting for Close to finish.
            onBonusEnd((int)finalWinAmount);

          
        }

        private void itemGenerated(GameObject item)
        {
            // Each spawned disc is hooked to the three handlers below, and generatedItems keeps a
            // reference to it.
            IProjectile projectile = item.GetComponent<IProjectile>();
            projectile.onDestroyed += discDestroyed;
            projectile.onLeftScreen += discLeftScreen;
            projectile.onFlyBy += discFlyBy;

            generatedItems.Add(item);
        }

        /// <summary>
        /// Each hit consumes the next result entry; hits after the last entry are ignored through
        /// isFinished.
        /// </summary>
        private void discDestroyed(GameObject disc)
        {
            if (isFinished)
                return;

            // The entry is read before resultsIndex moves on, so hit n uses entry n.
            var entry = bonusResults[resultsIndex];

            // This is the entry's share of the total. Example: an entry of 50 with a total of 1000
            // lowers the bar by 0.05.
            amountPerDisc = (int)entry.EntryValue / (float)finalWinAmount;
            powerBar.LowerBar(amountPerDisc);

            // The lightning effect appears at the disc's position and no reference to it is kept.
            var lightning = Instantiate(lightningPrefab, new Vector3(disc.transform.position.x, disc.transform.position.y, disc.transform.position.z), Quaternion.identity);

            // The speed rises on each hit from a quarter of the list onward. Example with 16
            // entries: hits 4 through 16 each speed up.
            if (resultsIndex + 1 == bonusResults.Count)
            {
                discSpawner.SpeedUp();
            }
            else if (resultsIndex + 1 >= bonusResults.Count / 2)
            {
                discSpawner.SpeedUp();
            }
            else if (resultsIndex + 1 >= bonusResults.Count / 4)
            {
                discSpawner.SpeedUp();
            }

            SoundManager.sharedManager().playEffectFromClip(discExplodeSound);

            // Example: entries of 50 and 30 leave the score at 80 after two hits.
            var winValue = (int)entry.EntryValue;
            score += winValue;

            if (resultsIndex + 1 == bonusResults.Count)
            {
                isFinished = true;
                // Spawning stops at once, but the final popup waits for the Invoke delay.
                discSpawner.StopSpawn();
                // The final score popup appears two seconds after the last disc.
                Invoke("endGame", 2f);
            }
            else
            {
                // Only reached when entries remain, so the index stays within the list.
                resultsIndex++;
            }
        }

        private void discLeftScreen(GameObject disc)
        {
            float duration = 1f;
            // A disc that leaves the screen only shakes the background and head for one second by
            // up to 2 units in x and y; it takes no entry and changes no score.
            GoTween backGroundTween = GoKitTweenExtensions.shake(background.transform, duration, new Vector3(2, 2, 0), GoShakeType.Position, 1, false);
            GoTween headTween = GoKitTweenExtensions.shake(headObject.transform, duration, new Vector3(2, 2, 0), GoShakeType.Position, 1, false);
            backGroundTween.play();
            headTween.play();
        }

        private void discFlyBy(GameObject disc)
        {
            // A fly-by only plays the flight sound, with no effect on the score or the entries.
            SoundManager.sharedManager().playEffectFromClip(discFlightSound);
        }
    }
}
