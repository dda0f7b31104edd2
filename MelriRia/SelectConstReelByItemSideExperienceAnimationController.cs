/*
 * Plays the collect-bar visuals for the item collection mechanic. RunAnimation first handles
 * collectible symbols, each sending a diamond to the next empty slot on the bar, then waits. It
 * then plays wild-transformation animations for symbols marked for the end of free spins and
 * finally calls the completion callback. The count of filled slots also drives a looping fire
 * trail drawn around the bar symbol of every threshold reached. init slides the bar in and starts
 * that loop; resetBar clears particles, ends the loop, slides the bar out and empties the slots.
 * SetMachineSettings must run first, since the animations and the loop read what it sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SelectConstReelByItemSideExperienceAnimationController : MonoBehaviour
    {

		#region VARIABLES

        /// <summary>
        /// Matched by index with itemNamesForAnimations in Awake, mapping an item identifier to its
        /// wild animation prefab.
        /// </summary>
        public GameObject[] animationPrefabs;
        public string[] itemNamesForAnimations;

        public AudioClip m_diamondSound,
                         m_diamondFlightSound,
                         m_transitionSound;


        /// <summary>
        /// Corner markers of each symbol on the bar, indexed like the thresholds; the fire trail
        /// loop reads entries 0 up to the highest threshold index reached.
        /// </summary>
        [SerializeField]
        private List<BarSymbolBounds> barSymbols;

        private bool initialized;
        private bool finished;

        /// <summary>
        /// Latest fire-trail particle system per bar symbol index, kept so resetBar can clear them.
        /// </summary>
        private Dictionary<int, ParticleSystem> lastParticles;
        public GameObject[] collectiblesOnBar;
        public GameObject collectiblePrefab;

		#endregion

        /// <summary>
        /// Count of filled bar slots and index of the next slot to fill. getObjectsTarget advances
        /// it, latestThresholdReachedIndex compares it against the thresholds, and it returns to 0
        /// when resetBar finishes sliding the bar out.
        /// </summary>
        int nextAvailableCollectibleIndex;


        public GameObject sideBar;
        public GameObject outOfScreenPosition;
        public GameObject inScreenPosition;

        public GameObject fireTrail;
        public GameObject effectOnSymbolPrefab;

        /// <summary>
        /// Wild animation objects to destroy, and hidden symbols to show again, once an animation
        /// completes.
        /// </summary>
        private List<GameObject> m_WildSymbolsToDestroyList;
        private List<Symbol> m_WildSymbolsToRecreate;

        /// <summary>
        /// Seconds waited after each phase of the animation; collect flights take half of it.
        /// </summary>
        private float ANIMATION_DURATION = 2.0f;

        private MachineSettings _machineSettings;
        private SelectConstReelByItemSideExperienceOdds odds;

        private int[] thresholds;

        private Dictionary<int, GameObject> m_WildAnimationDict;
        [System.Serializable]
        private class BarSymbolBounds
        {
            [SerializeField]
            private GameObject _topLeft;
            [SerializeField]
            private GameObject _bottomRight;

            /// <summary>
            /// The second argument is stored as the bottom-right corner.
            /// </summary>
            public BarSymbolBounds(GameObject _topLeft, GameObject _topRight)
            {
                this._topLeft = _topLeft;
                this._bottomRight = _topRight;
            }

            public GameObject TopLeft
            {
                get
                {
                    return _topLeft;
                }

                set
                {
                    _topLeft = value;
                }
            }

            public GameObject BottomRight
            {
                get
                {
                    return _bottomRight;
                }

                set
                {
                    _bottomRight = value;
                }
            }
        }

        /// <summary>
        /// Sprite names set on a bar slot when it is filled and when it is emptied.
        /// </summary>
        public string collectibleFullName = "Diamond-full";
        public string collectibleEmptyName = "Diamond-slot";
        

        /// <summary>
        /// Pairs item names with prefabs by index, so a duplicate name makes Add throw and
        /// animationPrefabs must be at least as long as itemNamesForAnimations. The object also
        /// needs a tk2dCameraAnchor component, which is anchored to the main camera.
        /// </summary>
        void Awake()
        {
            lastParticles = new Dictionary<int, ParticleSystem>();


            tk2dCameraAnchor cameraAnchor = GetComponent<tk2dCameraAnchor>();
            cameraAnchor.AnchorCamera = Camera.main;
            m_WildSymbolsToDestroyList = new List<GameObject>();
            m_WildSymbolsToRecreate = new List<Symbol>();
            m_WildAnimationDict = new Dictionary<int, GameObject>();
            animationsDict = new Dictionary<string, GameObject>();
            for (int i = 0; i < itemNamesForAnimations.Length; i++)
            {
                animationsDict.Add(itemNamesForAnimations[i], animationPrefabs[i]);
            }
        }

        private Dictionary<string, GameObject> animationsDict;

        /// <summary>
        /// Starts the coroutine and returns at once; onCompletion runs when both phases end.
        /// </summary>
        public void RunAnimation(List<SelectConstReelByItemSideExperienceSymbolData> symbolsList, Action onCompletion)
        {
            StartCoroutine(transformTowildAnimation(symbolsList, onCompletion));
        }

        /// <summary>
        /// Makes all the animations related to turn existing items into wilds, with an option to add a callback at the end of the animation.
        /// </summary>
        /// <returns>The towild animation.</returns>
        /// <param name="symbolsList">Symbols list.</param>
        /// <param name="onCompletion">On completion.</param>
        private IEnumerator transformTowildAnimation(List<SelectConstReelByItemSideExperienceSymbolData> symbolsList, Action onCompletion)
        {
            // Phase one handles collectibles. A slot is filled only while one remains, so items
            // past the bar's capacity still animate but are not collected. If animateSymbol
            // reports a missing prefab, the loop stops and the remaining collectibles are skipped.
            bool willAnimate = false;
            foreach (SelectConstReelByItemSideExperienceSymbolData symbolData in symbolsList)
            {
                if(symbolData.isCollectible){
                    bool isFreeSpinEndAnimation = animateSymbol(symbolData);
                    if( nextAvailableCollectibleIndex < collectiblesOnBar.Length)
                    {
                        collectSymbol(symbolData);
                    }

                    if(isFreeSpinEndAnimation){
                        break;
                    }
                    willAnimate = true;
                }
            }
            // Waits only if at least one collectible got through without a missing prefab.
            if (willAnimate)
            {
                yield return new WaitForSeconds(ANIMATION_DURATION);
            }

            willAnimate = false;
            // Phase two handles the non-collectible symbols, with the same early stop and the same
            // rule for waiting.
            foreach (SelectConstReelByItemSideExperienceSymbolData symbolData in symbolsList)
            {
                if(!symbolData.isCollectible){
                    bool isFreeSpinEndAnimation = animateSymbol(symbolData);
                    if(isFreeSpinEndAnimation){
                        break;
                    }
                    willAnimate = true;
                }

            }

            if (willAnimate)
            {
                yield return new WaitForSeconds(ANIMATION_DURATION);
            }

            // With an empty list neither wait runs, so the callback fires during the
            // StartCoroutine call itself.
            if (onCompletion != null)
            {
                onCompletion();
            }


        }
        
        /// <summary>
        /// Collects the symbol and puts it in the collectBar.
        /// </summary>
        /// <param name="symbolData">Symbol data.</param>
        private void collectSymbol(SelectConstReelByItemSideExperienceSymbolData symbolData){

            // Takes the next slot and advances the counter. The item starts at the symbol's x and
            // y with z -9.2 and flies to the slot's position offset by -9.2 in z.
            GameObject bar = getObjectsTarget ();
            Vector3 targetPosition = bar.transform.position + new Vector3 (0, 0, -9.2f);

            Symbol currentSymbol = symbolData.symbol;

            GameObject collectible = (GameObject)Instantiate (collectiblePrefab);
            collectible.transform.parent = currentSymbol.transform.parent;
            collectible.transform.position = new Vector3 (currentSymbol.transform.position.x, currentSymbol.transform.position.y, -9.2f);

            // The flight takes half of ANIMATION_DURATION, 1 second by default, so it ends inside
            // the following wait.
            shootItem (collectible, bar, targetPosition, ANIMATION_DURATION/2f);


            GameObject glow = (GameObject)Instantiate (effectOnSymbolPrefab);
            glow.transform.parent = collectible.transform;
            glow.transform.position = collectible.transform.position + new Vector3 (0, 0, -0.5f);
            // The glow is parented to the flying item and removed after 1 second.
            Destroy (glow, 1);

            SoundManager.sharedManager().playEffectFromClip(m_diamondFlightSound);
            
        }

        /// <summary>
        /// Returns the next empty slot and advances the counter. Callers must first check that
        /// nextAvailableCollectibleIndex is below collectiblesOnBar.Length, or the array access
        /// throws.
        /// </summary>
        public GameObject getObjectsTarget()
        {
            GameObject barToReturn = collectiblesOnBar [nextAvailableCollectibleIndex];

            nextAvailableCollectibleIndex++;

            return barToReturn;
        }

        private void shootItem(GameObject itemToShoot, GameObject targetObject, Vector3 targetPosition, float duration, bool isParticleSystem = true)
        {
            // The item moves for the full duration while it scales up to 1.5 over the first half
            // and down to 0 over the second. The move's completion handler is attached only when
            // the first scale step ends. When the move ends, that handler fills the target slot's
            // sprite and detaches and stops the item's child particle systems.
            GoTween shootTween = itemToShoot.transform.positionTo (duration, targetPosition);
            GoTween scaleTween = itemToShoot.transform.scaleTo (duration/2, 1.5f);
            scaleTween.setOnCompleteHandler (tween => {
                GoTween scaleTweenBack=itemToShoot.transform.scaleTo(duration/2,0);
                shootTween.setOnCompleteHandler(tween2=>{targetObject.GetComponent<tk2dSprite>().SetSprite(collectibleFullName);
                    if(isParticleSystem){
                        ParticleSystem[] particleSystems = itemToShoot.GetComponentsInChildren<ParticleSystem>();
                        foreach (ParticleSystem pS in particleSystems)
                        {
                            pS.transform.parent = null;
                            pS.Stop();
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Animates the symbol.
        /// </summary>
        /// <returns><c>true</c>, if no animation could be instantiated, <c>false</c> otherwise.</returns>
        /// <param name="symbolData">Symbol data.</param>
        private bool animateSymbol(SelectConstReelByItemSideExperienceSymbolData symbolData){
            bool willAnimate = false;
            // Only symbols marked for end-of-free-spin animation are handled; all others return
            // false. The symbol is switched to the wild sprite and hidden first, so it appears as
            // a wild when resetAnimations shows it again.
            if (symbolData.shouldAnimateEndOfFreeSpin)
            {
                List<string> symbolSpriteName = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);
                symbolData.symbol.setSymbol((int)OddsData.SYMBOLS.WILD, symbolSpriteName, _machineSettings.HEIGHT_CONFIGURATION);
                symbolData.symbol.gameObject.SetActive(false);
                m_WildSymbolsToRecreate.Add(symbolData.symbol);

                GameObject animationPrefab;
                // The prefab is looked up by the symbol's current item identifier; a missing entry
                // yields null.
                GameObject wildAnimation = animationsDict.TryGetValue(symbolData.resultSymbolData.itemIdentifier, out animationPrefab) ? Instantiate(animationPrefab) as GameObject : null;
				if(symbolData.isCollectible) {
                	SoundManager.sharedManager().playEffectAndBlockForInterval(m_diamondSound, "SelectConstReelByItemSideExperienceAnimationController", 0.3f);
            	}
				else {
					SoundManager.sharedManager().playEffectAndBlockForInterval(m_transitionSound, "SelectConstReelByItemSideExperienceAnimationController", 0.3f);
				}
                // With no prefab, the symbol, already set to wild, is shown again at once and true
                // is returned, which stops the current phase loop in transformTowildAnimation.
                if (wildAnimation == null)
                {
                    LogManager.sharedManager.LogError("Couldn't find animation to instantiate");
                    symbolData.symbol.gameObject.SetActive(true);
                    willAnimate = true;
                    return willAnimate;
                }
                // When any of these animations finishes, every hidden symbol is shown again and
                // every recorded animation object is destroyed, not only this one.
                wildAnimation.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate (tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip clip) {
                    resetAnimations();
                    destroyWildSymbols();
                };
                wildAnimation.transform.parent = symbolData.symbol.transform.parent;
                // Placed at the symbol's position with z raised by 4.
                wildAnimation.transform.position = symbolData.symbol.transform.position + new Vector3(0, 0, 4);
                symbolData.symbol.gameObject.SetActive(false);
                m_WildSymbolsToRecreate.Add(symbolData.symbol);
                m_WildSymbolsToDestroyList.Add(wildAnimation);

            }
            return willAnimate;
        }

        private IEnumerator moveFireTrailAroundSymbols()
        {
            float animationTime = 1.0f;
            float waitBetweenAnimationTime = 1.0f;
            // Runs until finished is set. Each cycle draws a trail around bar symbols 0 through
            // the highest threshold index reached, or none when that index is -1. It then waits 2
            // seconds (1 of drawing plus 1 of pause) before reading the count again.
            while (!finished)
            { 
                int latestThresholdIndexReached = latestThresholdReachedIndex();
                for (int k = 0; k <= latestThresholdIndexReached; k++)
                {
                    if (!finished)
                    {
                        animateSquareFireParticleAroundSymbol(barSymbols[k], animationTime, k);
                    }
                }

                yield return new WaitForSeconds(animationTime + waitBetweenAnimationTime);
            }
        }

        private void animateSquareFireParticleAroundSymbol(BarSymbolBounds barSymbol, float animationTime, int symbolIndex)
        {
            float topLeftX = barSymbol.TopLeft.transform.position.x;
            float topLeftY = barSymbol.TopLeft.transform.position.y;
            float bottomRightX = barSymbol.BottomRight.transform.position.x;
            float bottomRightY = barSymbol.BottomRight.transform.position.y;
            // Builds a closed path from the two corners at the top-left marker's z minus 5. For
            // example, top-left (0, 2) and bottom-right (3, 0) give (0,2), (3,2), (3,0), (0,0),
            // (0,2).
            Vector3 topLeft = new Vector3(topLeftX, topLeftY, barSymbol.TopLeft.transform.position.z-5);
            Vector3 topRight = new Vector3(bottomRightX, topLeftY, barSymbol.TopLeft.transform.position.z - 5);
            Vector3 bottomRight = new Vector3(bottomRightX, bottomRightY, barSymbol.TopLeft.transform.position.z - 5); ;
            Vector3 bottomLeft = new Vector3(topLeftX, bottomRightY, barSymbol.TopLeft.transform.position.z - 5); ;
            Vector3[] points = { topLeft, topRight, bottomRight, bottomLeft, topLeft };
            startReelLineAnimation(points, Color.white, animationTime, symbolIndex);
        }

        private void startReelLineAnimation(Vector3[] points, Color color, float animationDuration, int symbolIndex)
        {
            GameObject instantiatedFireTrail = Instantiate(fireTrail, points[0], Quaternion.identity) as GameObject;
            // Parented to the side bar so the trail moves with it.
            instantiatedFireTrail.transform.SetParent(sideBar.transform);

            // Keeps only the newest particle system per bar symbol, replacing the entry from the
            // previous cycle.
            if (!lastParticles.ContainsKey(symbolIndex))
            {
                lastParticles.Add(symbolIndex, instantiatedFireTrail.GetComponent<AnimatedLineDrawer>().builtInParticleSystem);
            }
            else
            {
                lastParticles[symbolIndex] = instantiatedFireTrail.GetComponent<AnimatedLineDrawer>().builtInParticleSystem;
            }

            // The duration is split evenly over the segments: 1 second over the 4 segments of a
            // rectangle gives 0.25 each.
            float spendPerSegment = animationDuration / (points.Length - 1);
            IAnimatedLineDrawer animatedLineDrawer = (IAnimatedLineDrawer)instantiatedFireTrail.GetComponent(typeof(IAnimatedLineDrawer));
            animatedLineDrawer.SetMovementPoints(points);
            animatedLineDrawer.SetMovementSpeedPerSegment(spendPerSegment);
            animatedLineDrawer.SetColor(color);
            animatedLineDrawer.startMoving();
        }

        private int latestThresholdReachedIndex()
        {
            // Returns the index of the last threshold, in array order, that the filled-slot count
            // meets, or -1 when none does. With thresholds {3, 6, 9} and 7 filled slots it returns
            // 1.
            int index = -1;
            for (int k = 0; k < thresholds.Length; k ++)
            {
                int threshold = thresholds[k];
                bool currentItemCountReachesThreshold = threshold <= nextAvailableCollectibleIndex;
                if (currentItemCountReachesThreshold)
                {
                    index = k;
                }
            }
            return index;
        }

		#region CALLED FROM SELECT CONST REEL DISPLAYER

        public void SetMachineSettings(MachineSettings machineSettings)
        {
            _machineSettings = machineSettings;
            // Builds its own odds from the same settings, so the bar's thresholds match those used
            // by the logic side.
            this.odds = new SelectConstReelByItemSideExperienceOdds(_machineSettings);
            
            this.thresholds = this.odds.thresholdsToChangeReelTag;
        }
		/// <summary>
		/// Destroies the wild symbols.
		/// </summary>
		public void destroyWildSymbols ()
		{
            // Destroys every animation object recorded by animateSymbol.
            foreach (GameObject wildAnimation in m_WildSymbolsToDestroyList) {
                Destroy(wildAnimation);
            }
		}

		/// <summary>
		/// Resets the bar.
		/// </summary>
		public void resetBar(){
			// Clears the fire-trail particles, then sets finished so the running trail loop ends
			// at its next check.
			foreach (KeyValuePair<int, ParticleSystem> lastParticleSystem in lastParticles)
			{
				if (lastParticleSystem.Value != null)
				{
                    lastParticleSystem.Value.Clear(true);
				}
			}

			finished = true;
			StopCoroutine(moveFireTrailAroundSymbols());


			// Slides the bar out over 1 second. Only after it arrives are the slots emptied, the
			// counter reset and initialized cleared, so the next init starts the trail loop again.
			GoTween itemMovingToOutOfScreenPosition = sideBar.transform.positionTo(1.0f, outOfScreenPosition.transform.position);
			itemMovingToOutOfScreenPosition.setOnCompleteHandler(tween =>
			{
				foreach (GameObject collectible in collectiblesOnBar)
				{
					collectible.GetComponent<tk2dSprite>().SetSprite(collectibleEmptyName);
				}

                nextAvailableCollectibleIndex = 0;
                initialized = false;
			});
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public void init(){
			// Slides the bar in over 0.5 seconds and, on arrival, starts the trail loop only while
			// initialized is false, so repeated init calls do not start a second loop.
			finished = false;
			GoTween itemMovingToScreenPosition = sideBar.transform.positionTo(0.5f, inScreenPosition.transform.position);
			itemMovingToScreenPosition.setOnCompleteHandler(tween => {
				if (!initialized)
				{
					StartCoroutine(moveFireTrailAroundSymbols());
					initialized = true;
				}
			});
		}
		/// <summary>
		/// Resets the animations.
		/// </summary>
		public void resetAnimations ()
		{
			// Shows again every symbol hidden by animateSymbol, now bearing the wild sprite, and
			// empties the list.
			foreach (Symbol symbol in m_WildSymbolsToRecreate) {
				symbol.gameObject.SetActive (true);
			}
			m_WildSymbolsToRecreate.Clear();
		}
		#endregion
	}
}
