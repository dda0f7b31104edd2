/*
 * Runs a pick-a-cloud bonus round. StartBonus precomputes a queue of win entries for the given
 * amount, and Start plays a Zeus intro, flashes the first cloud row and enables it. Each pick on a
 * CloudRow arrives through onCloudRowSelected, which takes the head entry, shows it on the row,
 * counts the score up, drops the unpicked clouds and slides the next row into place. If the queue
 * is empty at a pick, that cloud is struck by lightning and the round closes after five seconds.
 * After a pick on the fourth row, showBonusCompletion brings Zeus back and adds the next queued
 * entry to the shown score in three lightning strikes, and both endings call OnBonusEnd with the
 * amount given to StartBonus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


namespace MelriRia.Bonuses {
    
    /// <summary>
    /// Start reads this Screen component, and both the lightning ending and the completion ending
    /// call Close on it.
    /// </summary>
    [RequireComponent (typeof(Screen))]
    public class MythologyBonus : AbstractBonus {
        
        
        public AudioClip backgroundMusic;
        
        public AudioClip lightningStrike;
        

        public AudioClip holyWin;

        public AudioClip zeusLaugh;

        public AudioClip electricShock;
        
        public AudioClip zeusTaunt;
        
        public AudioClip zeusAppearance;
        
        /// <summary>
        /// StartBonus has to assign this before either ending runs, since EndGame invokes it
        /// directly with finalWinAmount.
        /// </summary>
        public Action<int> OnBonusEnd;
        
        public tk2dTextMesh scoreText;
        
        /// <summary>
        /// Gate for picks, true while the current row may accept one. onCloudRowSelected sets it
        /// false on every accepted pick and only onCloudRowMovementEnd sets it back, so picks after
        /// a lightning strike or after the fourth row are ignored.
        /// </summary>
        bool f_isCloudRowAnimationEnded = true;
        
        public GameObject cloudRow1;
        
        public GameObject cloudRow2;
        
        public GameObject cloudRow3;
        
        public GameObject cloudRow4;
        
        public GameObject zeusObject;
        
        public GameObject scoreBar;
        
        /// <summary>
        /// The Zeus component of zeusObject, fetched in Start; the lightning ending destroys its
        /// game object.
        /// </summary>
        private Zeus m_zeusObject;

        private GameObject m_currentCloudRowObj;

        /// <summary>
        /// Start places the start point at the top-center x with Zeus's own scene y, and the
        /// destination one full Zeus sprite height below the top edge of the view; moveZeusToView
        /// recomputes the destination.
        /// </summary>
        private Vector3 zeusFinalDestination;
        private Vector3 zeusStartingPosition;

        public tk2dSprite m_lightiningSprite;

        /// <summary>
        /// Start replaces this with the CloudRow components found among the children, in the order
        /// GetComponentsInChildren returns them; m_cloudRowIndex indexes into it.
        /// </summary>
        CloudRow[] cloudRows = new CloudRow[NUMBER_OF_CLOUD_ROWS];
        
        /// <summary>
        /// Entries are consumed from the front, one per winning pick; an empty list turns the next
        /// pick into the losing lightning strike.
        /// </summary>
        List<BonusResultEntry> winResults = new List<BonusResultEntry>();

        public GameObject textBar;
        
        public const int NUMBER_OF_CLOUD_ROWS = 4;

        /// <summary>
        /// Light-ray objects spawned on winning clouds, destroyed later by
        /// removeLightBeamsFromScreen.
        /// </summary>
        private List<GameObject> m_lightRays;
        
        /// <summary>
        /// Becomes true only when MoveToNextCloudRow runs with the fourth row current, switching it
        /// from sliding in a row to the completion sequence.
        /// </summary>
        private bool m_shouldDisplayZeus;
        
        public GameObject lightRayprefab;
        
        public GameObject electricityprefab;

        public GameObject sparksprefab;
        
        /// <summary>
        /// score is the running total of revealed entries; displayedScore is the number shown,
        /// which lags score while the count-up tween runs and is raised further by the completion
        /// strikes.
        /// </summary>
        private int score = 0;
        private int displayedScore = 0;

        private Screen screen;
        
        private int m_cloudRowIndex = 0;

        /// <summary>
        /// The amount given to StartBonus, reported to OnBonusEnd on either ending whatever was
        /// revealed or shown.
        /// </summary>
        private int finalWinAmount;
        
        /// <summary>
        /// Only stores state; the visual round starts from Unity's Start. The generator gets the
        /// amount, the row count and LOWEST_BONUS_DENOMINATOR, and its result replaces winResults.
        /// </summary>
        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd) {
            this.finalWinAmount = scoreAmount;
            this.winResults = new LimitedLengthBonusResultsGeneratorWithCompletionReward().GenerateBonusResults(scoreAmount, NUMBER_OF_CLOUD_ROWS, LOWEST_BONUS_DENOMINATOR);
            this.OnBonusEnd = onBonusEnd;
        }

        /// <summary>
        /// addToScore tweens this property by name, so each step of the count-up passes through the
        /// setter and rewrites scoreText with the formatted value.
        /// </summary>
        public int displayedScoreProp {
            set {
                displayedScore = value;
                scoreText.text = Tools.getNumericFormatString(value);
            }
            get {
                return displayedScore;
            }
        }

        // Use this for initialization
        void Start () {
            SoundManager.sharedManager().crossInBackgroundMusic(backgroundMusic);
            screen = GetComponent<Screen>();
            // Every row's onCloudSelect goes to the same handler, which uses m_cloudRowIndex
            // rather than the sender to find the row to disable.
            cloudRows = GetComponentsInChildren<CloudRow>();
            foreach(CloudRow cloudRow in cloudRows) {
                cloudRow.onCloudSelect += onCloudRowSelected;
            }
            m_lightRays = new List<GameObject>();
            m_zeusObject = zeusObject.GetComponent<Zeus>();
            var textPos = textBar.transform.position;
            // Only textBar's z changes, to match scoreBar's depth.
            textBar.transform.position = new Vector3(textPos.x, textPos.y, scoreBar.gameObject.transform.position.z);
            Vector3 topCenterPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, 0));
            float spriteHeight = m_zeusObject.zeusSprite.GetBounds().extents.y * 2;
            // Zeus keeps its scene y as the start point and is placed 10 less in z than textBar.
            zeusStartingPosition = new Vector3(topCenterPosition.x, m_zeusObject.transform.position.y, textBar.gameObject.transform.position.z - 10);
            m_zeusObject.transform.position = zeusStartingPosition;
            zeusFinalDestination = new Vector3(topCenterPosition.x, topCenterPosition.y - spriteHeight, m_zeusObject.transform.position.z);
            m_shouldDisplayZeus = false;
            // Row 0 stays disabled until the intro coroutine enables it, so no pick is taken while
            // Zeus is moving.
            cloudRows[0].Disable();
            StartCoroutine("animateZeusStartingBonus");
        }

        /// <summary>
        /// On a win, OnEnd runs at once, not after the glare or the falling tweens. On a loss the
        /// lightning and endGame coroutines run side by side, and OnEnd runs from endGame after
        /// five seconds.
        /// </summary>
        private void animateCloudSelection(CloudRow cloudRow, bool isWinningCloud, Action OnEnd) {
            Cloud selectedCloud = cloudRow.GetSelectedCloud();
            if (isWinningCloud) {
                StartCoroutine("animateCloudGlare", selectedCloud);
                foreach (Cloud cloud in cloudRow.getAllClouds()) {
                    if (cloud != selectedCloud) {
                        animateCloudDescendingMovement(cloud);
                    }
                }
                // This synchronous call means MoveToNextCloudRow starts the next row's tween while
                // these clouds are still falling.
                OnEnd();
            }else {
                StartCoroutine("animateLightningOnCloud", selectedCloud);
                StartCoroutine("endGame", OnEnd);
            }
        }

        /// <summary>
        /// Zeus descends over 2 s and laughs at 1 s. He rises from 2 s over 3 s, the first row
        /// flashes from 3 s and StartGame enables it about 4 s in, so the Enable at 5 s reaches a
        /// row that is already enabled.
        /// </summary>
        IEnumerator animateZeusStartingBonus() {
            moveZeusDown();
            yield return new WaitForSeconds(1);
            SoundManager.sharedManager().playEffect(zeusLaugh);
            yield return new WaitForSeconds(1);
            moveZeusUp();
            yield return new WaitForSeconds(1);
            StartCoroutine(flashFirstCloudRow());
            yield return new WaitForSeconds(2);
            cloudRows[0].Enable();
        }

        private void moveZeusDown () {
            Vector3 finalPosition = zeusFinalDestination;
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.ExpoOut);
            PositionTweenProperty property = new PositionTweenProperty(finalPosition);
            tweenConfig.addTweenProperty(property);
            GoTween tween = new GoTween(m_zeusObject.transform, 2, tweenConfig);
            Go.addTween(tween);
        }

        private void moveZeusUp () {
            Vector3 finalPosition = zeusStartingPosition;
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.ExpoIn);
            PositionTweenProperty property = new PositionTweenProperty(finalPosition);
            tweenConfig.addTweenProperty(property);
            GoTween tween = new GoTween(m_zeusObject.transform, 3, tweenConfig);
            Go.addTween(tween);
        }


        /// <summary>
        /// Reads cloudRows[m_cloudRowIndex] before resetting the index to 0; the index is still 0
        /// from its initializer here, so row 0 is used either way.
        /// </summary>
        void StartGame() {
            CloudRow cloudRow = cloudRows[m_cloudRowIndex];
            m_currentCloudRowObj = cloudRow1;
            m_cloudRowIndex = 0;
            cloudRow.ShowSelected(false);
            cloudRow.Enable();
        }

        IEnumerator animateCloudGlare(Cloud cloud) {
            SoundManager.sharedManager().playEffect(holyWin);
            // The ray is recorded in m_lightRays so a later lightning strike or the completion
            // sequence can destroy it. It sits at the cloud's x and y, 0.85 further in z.
            GameObject lightRayObject = Instantiate(lightRayprefab) as GameObject;
            m_lightRays.Add(lightRayObject);
            lightRayObject.transform.position = cloud.gameObject.transform.position;
            lightRayObject.transform.position = new Vector3(lightRayObject.transform.position.x, lightRayObject.transform.position.y, cloud.gameObject.transform.position.z + 0.85f);
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// The five-second wait lets the lightning sequence, about 2.7 s long, finish first; then
        /// the screen closes and the callback leads to EndGame.
        /// </summary>
        IEnumerator endGame(Action onEnd) {
            yield return new WaitForSeconds(5);
            screen.Close();
            onEnd();
        }

        /// <summary>
        /// Flickers the shared lightning sprite onto the cloud and back twice, on at 0.5 s, off at
        /// 0.7 s, on at 0.8 s and off at 1.0 s, with a strike sound each time it lands.
        /// </summary>
        IEnumerator animateLightningOnCloud(Cloud cloud) {
            yield return new WaitForSeconds(0.5f);
            Vector3 basePosition = m_lightiningSprite.gameObject.transform.position;
            m_lightiningSprite.transform.position = cloud.gameObject.transform.position;
            GameObject electricityObject = Instantiate(electricityprefab) as GameObject;
            electricityObject.transform.position = cloud.gameObject.transform.position;
            // Parented to the cloud, so the effect falls with it when the cloud descends.
            electricityObject.transform.parent = cloud.transform;
            electricityObject.GetComponent<ParticleSystem>().Play();
            SoundManager.sharedManager().playEffect(lightningStrike);
            yield return new WaitForSeconds(0.2f);
            SoundManager.sharedManager().playEffect(electricShock);
            m_lightiningSprite.transform.position = basePosition;
            yield return new WaitForSeconds(0.1f);
            m_lightiningSprite.transform.position = cloud.gameObject.transform.position;
            SoundManager.sharedManager().playEffect(lightningStrike);
            yield return new WaitForSeconds(0.2f);
            SoundManager.sharedManager().playEffect(zeusLaugh);
            m_lightiningSprite.transform.position = basePosition;
            // Zeus is destroyed here, so no Zeus animation can follow a lightning strike.
            Destroy(m_zeusObject.gameObject);
            yield return new WaitForSeconds(1.5f);
            animateCloudDescendingMovement(cloud);
            yield return new WaitForSeconds(0.2f);
            removeLightBeamsFromScreen();
            // Drops every other cloud in rows 0 through the current row; clouds already sent down
            // on earlier wins are tweened again to the same target.
            for (int i = 0; i <= m_cloudRowIndex; i++) {
                foreach (Cloud otherCloud in cloudRows[i].getAllClouds()) {
                    if (otherCloud != cloud) {
                        animateCloudDescendingMovement(otherCloud);
                    }
                }
            }
        }

        void removeLightBeamsFromScreen () {
            for(int i = 0; i < m_lightRays.Count; i++) {
                Destroy(m_lightRays[i]);
            }
        }

        /// <summary>
        /// Runs right after a winning pick. For index 0 to 2 it picks the next row object and
        /// slides it in, and the first move also sends textBar away. At index 3 it starts the
        /// completion sequence instead and leaves the pick gate closed.
        /// </summary>
        private void MoveToNextCloudRow () {
            switch (m_cloudRowIndex) {
                case 0:
                    m_currentCloudRowObj = cloudRow2;
                    moveTextAwayFromScreen();
                    break;
                case 1:
                    m_currentCloudRowObj = cloudRow3;
                    break;
                case 2:
                    m_currentCloudRowObj = cloudRow4;
                    break;
                case 3:
                    m_shouldDisplayZeus = true;
                    break;

            }
            if (!m_shouldDisplayZeus) {
                m_cloudRowIndex++;
                animateCloudRowAddition();
            }else {
                // Four winning picks have removed four entries by now, so the entry then at the
                // head of winResults is the completion amount.
                StartCoroutine("showBonusCompletion", (int)winResults[0].EntryValue);
            }
        }

        private void moveTextAwayFromScreen() {
            // Tripling y moves the bar three times as far from world y 0; for example y 2 ends at
            // 6, and a bar at y 0 does not move.
            Vector3 finalPosition = new Vector3(textBar.transform.position.x, textBar.transform.position.y * 3, textBar.transform.position.z);
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.Linear);
            PositionTweenProperty property = new PositionTweenProperty(finalPosition);
            tweenConfig.addTweenProperty(property);
            GoTween tween = new GoTween(textBar.transform, 3, tweenConfig);
            Go.addTween(tween);
        }

        private void animateCloudRowAddition() {
            // The target keeps the row's own y and takes cloudRow1's x and z, so the row slides
            // sideways into the first row's column.
            Vector3 finalPosition = new Vector3(cloudRow1.transform.position.x, m_currentCloudRowObj.transform.position.y, cloudRow1.transform.position.z);
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.CubicOut);
            PositionTweenProperty property = new PositionTweenProperty(finalPosition);
            tweenConfig.addTweenProperty(property);
            // On completion onCloudRowMovementEnd enables the new row and reopens the pick gate.
            GoTween tween = new GoTween(m_currentCloudRowObj.transform, 2.5f, tweenConfig, (completedTween) => {
                onCloudRowMovementEnd();
            });
            Go.addTween(tween);
        }

        private void animateCloudDescendingMovement(Cloud cloud) {
            // The target y is the bottom edge of the camera view minus the cloud sprite's full
            // height (twice its y extent), with x and z unchanged, so the cloud ends below the
            // view.
            Vector3 finalPosition = new Vector3(cloud.gameObject.transform.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, 0)).y - cloud.cloudSprite.GetBounds().extents.y * 2, cloud.gameObject.transform.position.z);
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.ExpoInOut);
            PositionTweenProperty property = new PositionTweenProperty(finalPosition);
            tweenConfig.addTweenProperty(property);
            GoTween tween = new GoTween(cloud.transform, 1, tweenConfig, (completedTween) => {

            });
            Go.addTween(tween);
        }

        private void onCloudRowMovementEnd() {
            // Checks the index after MoveToNextCloudRow incremented it, which happens only up to
            // 3.
            if (m_cloudRowIndex < cloudRows.Length) {
                cloudRows[m_cloudRowIndex].ShowSelected(false);
                cloudRows[m_cloudRowIndex].Enable();
                f_isCloudRowAnimationEnded = true;
            }
        }

        /// <summary>
        /// Both branches ignore the pick while the gate is closed.
        /// </summary>
        private void onCloudRowSelected(CloudRow cloudRow) {


            if(0 < winResults.Count) {

                //Animation still in progess.
                if(f_isCloudRowAnimationEnded == false) {
                    return ;
                }

                // The current row is disabled and the gate closed before the entry is revealed, so
                // a repeat pick during the animation is ignored.
                cloudRows[m_cloudRowIndex].Disable();
                f_isCloudRowAnimationEnded = false;

                // For example, with entries 50, 20, 10, 5, 40 the first pick reveals 50 and leaves
                // 20, 10, 5, 40; after four picks 40 remains as the completion amount.
                BonusResultEntry winResult = winResults[0];
                winResults.RemoveAt(0);

                cloudRow.Display((int)winResult.EntryValue);
                addToScore((int)winResult.EntryValue);
                animateCloudSelection( cloudRow, true, () => {
                    MoveToNextCloudRow();
                });

            }
            else {

                //Animation still in progess.
                if(f_isCloudRowAnimationEnded == false) {
                    return ;
                }

                // No entry remains, so this pick is struck by lightning. The flag is cleared
                // here so later picks are ignored.
                f_isCloudRowAnimationEnded = false;
                animateCloudSelection( cloudRow, false, () => {
                    EndGame();
                });
            }
        }

        /// <summary>
        /// Creates the three spark objects at once but places and plays them only after about six
        /// seconds. It clears the screen, brings Zeus in and laughs, moves the score bar under
        /// Zeus, then three strikes each add a part of addedAmount to the shown number; three
        /// seconds later the screen closes and EndGame runs.
        /// </summary>
        IEnumerator showBonusCompletion(int addedAmount) {
            GameObject sparks1 = Instantiate(sparksprefab) as GameObject;
            GameObject sparks2 = Instantiate(sparksprefab) as GameObject;
            GameObject sparks3 = Instantiate(sparksprefab) as GameObject;
            yield return new WaitForSeconds(2);
            SoundManager.sharedManager().playEffect(zeusAppearance);
            // For example, 100 splits into 33, 33, 34, so the shown number rises by exactly 100
            // over the three strikes.
            List<int> finalScoreAddition = devideScoreTo(3, addedAmount);
            moveElementsFromScreen();
            moveZeusToView();
            yield return new WaitForSeconds(2);
            SoundManager.sharedManager().playEffect(zeusLaugh);
            yield return new WaitForSeconds(2);
            moveScoreToCenter();
            yield return new WaitForSeconds(2);
            // The sparks go at the score bar's center and half a Zeus sprite width to either side
            // of it.
            sparks1.transform.position = new Vector3(scoreBar.gameObject.transform.position.x + m_zeusObject.zeusSprite.GetBounds().extents.x, scoreBar.gameObject.transform.position.y, scoreBar.gameObject.transform.position.z);
            sparks2.transform.position = new Vector3(scoreBar.gameObject.transform.position.x - m_zeusObject.zeusSprite.GetBounds().extents.x, scoreBar.gameObject.transform.position.y, scoreBar.gameObject.transform.position.z);
            sparks3.transform.position = scoreBar.gameObject.transform.position;
            strikeScoreWithLightnings(0.1f);
            sparks1.GetComponent<ParticleSystem>().Play();
            // Each strike adds its part to the number currently shown, not to score.
            displayedScoreProp += finalScoreAddition[0];
            SoundManager.sharedManager().playEffect(lightningStrike);
            yield return new WaitForSeconds(0.2f);
            sparks2.GetComponent<ParticleSystem>().Play();
            displayedScoreProp += finalScoreAddition[1];
            SoundManager.sharedManager().playEffect(lightningStrike);
            yield return new WaitForSeconds(0.2f);
            sparks3.GetComponent<ParticleSystem>().Play();
            displayedScoreProp += finalScoreAddition[2];
            SoundManager.sharedManager().playEffect(lightningStrike);
            yield return new WaitForSeconds(3);
            Destroy(sparks1.gameObject);
            Destroy(sparks2.gameObject);
            Destroy(sparks3.gameObject);
            screen.Close();
            EndGame();
        }

        /// <summary>
        /// Recomputes the same destination as Start from the current camera view, keeping Zeus's
        /// current z, and tweens there over 4 s.
        /// </summary>
        private void moveZeusToView () {
            Vector3 topCenterPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, 0));
            float spriteHeight = m_zeusObject.zeusSprite.GetBounds().extents.y * 2;
            zeusFinalDestination = new Vector3(topCenterPosition.x, topCenterPosition.y - spriteHeight, m_zeusObject.transform.position.z);
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.CubicOut);
            PositionTweenProperty property = new PositionTweenProperty(zeusFinalDestination);
            tweenConfig.addTweenProperty(property);
            GoTween tween = new GoTween(m_zeusObject.transform, 4, tweenConfig);
            Go.addTween(tween);
        }

        private void moveScoreToCenter () {
            Vector3 screenCenter = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
            float lightningHeight = m_zeusObject.lightning1.GetBounds().extents.y * 2;
            float zeusHeight = m_zeusObject.zeusSprite.GetBounds().extents.y;
            // The x is centered, and y is Zeus's destination minus one full lightning sprite
            // height and half the Zeus sprite height.
            Vector3 finalPosition = new Vector3(screenCenter.x, zeusFinalDestination.y - lightningHeight - zeusHeight, scoreBar.transform.position.z);
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.Linear);
            PositionTweenProperty property = new PositionTweenProperty(finalPosition);
            tweenConfig.addTweenProperty(property);
            GoTween tween = new GoTween(scoreBar.transform, 1, tweenConfig);
            Go.addTween(tween);
        }

        private void strikeScoreWithLightnings(float timeBetweenLightning) {
            m_zeusObject.StrikeWithLightnings(timeBetweenLightning);
        }

        private void addToScore(int score) {
            this.score += score;
            // Killing tweens on this stops an unfinished count-up from the previous pick, so the
            // new tween starts from the number shown. For example, at shown 30 while counting from
            // 0 to 50, a pick of 20 counts from 30 to 70.
            Go.killAllTweensWithTarget(this);
            GoTweenConfig tweenConfig = new GoTweenConfig();
            tweenConfig.setEaseType(GoEaseType.ExpoInOut);
            IntTweenProperty property = new IntTweenProperty("displayedScoreProp", this.score);
            tweenConfig.addTweenProperty(property);
            GoTween tween = new GoTween(this, 1, tweenConfig, completedTween => {
                // Sets the field, not the property, so the text keeps the last value the tween
                // wrote.
                displayedScore = this.score;
            });
            Go.addTween(tween);
        }

        /// <summary>
        /// Unpicked clouds already fell on each win, so only each row's selected cloud is sent down
        /// here.
        /// </summary>
        private void moveElementsFromScreen() {
            removeLightBeamsFromScreen();
            foreach (CloudRow cloudRow in cloudRows) {
                animateCloudDescendingMovement(cloudRow.GetSelectedCloud());
            }
        }
        
        /// <summary>
        /// Gives numberOfParts equal parts with the remainder added to the last one. For example,
        /// 100 in 3 gives 33, 33 and 100 - 2*33 = 34, and 99 gives 33, 33, 33; both branches yield
        /// the same list when the division is exact.
        /// </summary>
        private List<int> devideScoreTo(int numberOfParts, int score) {
            int partSize = score/numberOfParts;
            List<int> returnList = new List<int>();
            if (score % numberOfParts == 0) {
                for(int i = 0; i < numberOfParts; i++) {
                    returnList.Add(partSize);
                }
            }else {
                for (int i = 0; i < numberOfParts; i++) {
                    if (i == numberOfParts - 1) {
                        returnList.Add(score - i*partSize);
                    }else {
                        returnList.Add(partSize);
                    }
                }
            }
            return returnList;
        }

        private void EndGame () {
            SoundManager.sharedManager().crossInSpinSound();
            OnBonusEnd(finalWinAmount);
        }
        
        /// <summary>
        /// Toggles the row's selected look three times in 0.2 s steps, 1 s in all, then calls
        /// StartGame.
        /// </summary>
        IEnumerator flashFirstCloudRow() {
            cloudRows[0].ShowSelected(true);
            yield return new WaitForSeconds(0.2f);
            cloudRows[0].ShowSelected(false);
            yield return new WaitForSeconds(0.2f);
            cloudRows[0].ShowSelected(true);
            yield return new WaitForSeconds(0.2f);
            cloudRows[0].ShowSelected(false);
            yield return new WaitForSeconds(0.2f);
            cloudRows[0].ShowSelected(true);
            yield return new WaitForSeconds(0.2f);
            cloudRows[0].ShowSelected(false);
            StartGame();
            yield return null;
        }
        // Update is called once per frame
        void Update () {
        
        }
    }
}
