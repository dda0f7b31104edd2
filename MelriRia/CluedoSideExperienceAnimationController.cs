/*
 * Drives the Cluedo side experience's visuals and sound. It first draws squares around the
 * triggering symbols and waits. It then opens a suspect-choice screen and suspects bar with
 * looping audio. Later it plays kill animations on suspects and a game-over screen. init must run
 * before the screens are opened or squares drawn, since it stores the suspects, spin button and
 * line drawer. The chosen suspect and remaining victims list persist between calls until Reset
 * clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace MelriRia
{
    public class CluedoSideExperienceAnimationController : MonoBehaviour
    {
        public GameObject ChooseSuspectScreen;
        public GameObject SuspectsBar;
        public GameObject GameOverScreen;
        public AudioClip m_FreeSpinsSound;
        public AudioClip m_SirensAmbient;

        /// <summary>
        /// Used twice: to place the square corners at a lower z than the symbol, and then to shift
        /// the drawn line's object by the same amount again.
        /// </summary>
        float Z_VALUE_OFFSET = 2;

        GameObject m_ChooseSuspectScreen;
        GameObject m_SuspectsBar;
        SpinButton m_SpinButton;
        List<string> m_Suspects;
        /// <summary>
        /// Suspects that can still be picked as random victims. It is built when a suspect is
        /// chosen and shrinks with each random kill.
        /// </summary>
        List<string> m_VictimsList;
        string m_ChosenSuspect;
        LineDrawer m_LineDrawer;
        AudioSource m_LoopedEffect;
        AudioSource m_SirensLoop;

        CluedoSuspectsBar CluedoSuspectsBar;

        /// <summary>
        /// Creating the list in Awake lets Reset and buildVictimsList run before init.
        /// </summary>
        private void Awake()
        {
            m_VictimsList = new List<string>();
        }


        public void openChooseSuspectScreen(Action onClose)
        {
            SoundManager.sharedManager().stopSpinSound(1f);
            // Both looped sources are kept so hideScreens can stop them later.
            m_LoopedEffect = SoundManager.sharedManager().PlayEffectLooped(m_FreeSpinsSound);
            m_SirensLoop = SoundManager.sharedManager().PlayEffectLooped(m_SirensAmbient);

            m_ChooseSuspectScreen = GameObject.Instantiate(ChooseSuspectScreen);
            var screen = m_ChooseSuspectScreen.GetComponent<ChooseSuspectScreen>();
            screen.transform.SetParent(gameObject.transform);

            m_SuspectsBar = GameObject.Instantiate(SuspectsBar);
            m_SuspectsBar.transform.SetParent(gameObject.transform);
            CluedoSuspectsBar = m_SuspectsBar.GetComponent<CluedoSuspectsBar>();
            CluedoSuspectsBar.init(m_SpinButton);

            // Runs when the player picks a suspect. It records the choice, marks it on the bar and
            // rebuilds the victims list before letting the caller continue.
            screen.init((string suspect) =>
            {
                m_ChosenSuspect = suspect;
                CluedoSuspectsBar.setSeleted(m_ChosenSuspect);
                buildVictimsList(suspect, m_Suspects);
                onClose();
            });
        }



        public void playKillAnimation(string victim, Action onComplete)
        {
            CluedoSuspectsBar.playKillAnimationOnSuspect(victim, onComplete);
        }


        /// <summary>
        /// When isChosen is true, the player's chosen suspect is killed. Otherwise a random
        /// remaining victim is killed and removed so it cannot be picked again.
        /// </summary>
        public void playKillAnimation(bool isChosen, Action onComplete)
        {
            string victim = null;

            if (isChosen)
            {
                victim = m_ChosenSuspect;
            }
            else
            {
                victim = getRandomFromList(m_VictimsList);
                // With suspects A, B, C, D and B chosen, victims start as A, C, D. A random kill
                // of C leaves A and D.
                m_VictimsList.Remove(victim);
            }

            CluedoSuspectsBar.playKillAnimationOnSuspect(victim, onComplete);
        }

        /// <summary>
        /// The same suspects list is kept by reference and is read each time a suspect is chosen.
        /// </summary>
        public void init(List<string> suspects, string machineTag, SpinButton spinButton)
        {
            m_SpinButton = spinButton;
            m_Suspects = suspects;
            m_LineDrawer = new LineDrawer(machineTag, false);
        }

        public void Reset()
        {
            CluedoSuspectsBar.Reset();
            m_VictimsList.Clear();
        }

        public void playGameOverAnimation(bool isWon, long winAmount, Action onClose)
        {
            var gameOverGo = GameObject.Instantiate(GameOverScreen);
            var gameOver = gameOverGo.GetComponent<CluedoGameOverScreen>();
            gameOver.transform.SetParent(gameObject.transform);
            // Reset runs before onClose, so the bar and victims list are cleared before the caller
            // continues.
            gameOver.init(m_ChosenSuspect, isWon, winAmount, () =>
                {
                    Reset();
                    onClose();
                });

        }


        /// <summary>
        /// Stops both looped sounds and destroys the choice screen and suspects bar if they exist.
        /// </summary>
        public void hideScreens()
        {
            SoundManager.sharedManager().StopEffectLooped(m_LoopedEffect);
            SoundManager.sharedManager().StopEffectLooped(m_SirensLoop);

            if (m_ChooseSuspectScreen != null)
            {
                GameObject.Destroy(m_ChooseSuspectScreen);
            }
            if (m_SuspectsBar != null)
            {
                GameObject.Destroy(m_SuspectsBar);
            }
        }

        private void buildVictimsList(string killer, List<string> characters)
        {
            m_VictimsList.Clear();
            foreach (string s in characters)
            {
                if (s != killer)
                {
                    m_VictimsList.Add(s);
                }
            }
        }

        private string getRandomFromList(List<string> list)
        {
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Count minus 1.
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        public void StartAnimationSquare(List<CluedoSideExperienceSymbolData> symbolList, Action onComplete)
        {
            StartCoroutine(StartAnimationSquareAniamtionCoroutine(symbolList, onComplete));
        }

        private IEnumerator StartAnimationSquareAniamtionCoroutine(List<CluedoSideExperienceSymbolData> symbolList, Action onComplete)
        {
            //drawing animation around the door symbols
            drawWinAnimation(symbolList);
            // The squares stay on screen for three seconds before onComplete runs.
            yield return new WaitForSeconds(3.0f);
            onComplete();
        }

        private void drawWinAnimation(List<CluedoSideExperienceSymbolData> symbolList)
        {

            foreach (var symbolDatum in symbolList)
            {

                var symbol = symbolDatum.Symbol;
                var reel = symbolDatum.Reel;
                var viewport = reel.getViewportBounds();

                var symbolBounds = symbol.getSymbolBounds();

                var symbolPosition = symbol.getSymbolPosition();

                var symbolSize = new Vector2(reel.getSymbolWidth(), reel.getSymbolHeight());

                // Corners are the symbol centre plus or minus half the reel's symbol width and
                // height.
                var topLeft = new Vector3(symbolPosition.x - symbolSize.x / 2, symbolPosition.y + symbolSize.y / 2, symbolPosition.z - Z_VALUE_OFFSET);

                float viewpoirtMaxY = viewport.center.y + viewport.extents.y;

                // For a symbol at y 1 with height 2, the top is 2. If the viewport has centre 0
                // and extents 1.5, its top is 1.5, so the square's top is clamped to 1.5.
                if (viewpoirtMaxY < topLeft.y) {
                    topLeft.Set(topLeft.x, viewpoirtMaxY, topLeft.z);
                }

                float viewpoirtMinY = viewport.center.y - viewport.extents.y;

                var bottomRight = new Vector3(symbolPosition.x + symbolSize.x / 2, symbolPosition.y - symbolSize.y / 2, symbolPosition.z - Z_VALUE_OFFSET);

                // The bottom edge is clamped to the viewport's bottom in the same way. This keeps
                // squares for partly visible symbols inside the reel window.
                if(bottomRight.y < viewpoirtMinY) {
                    bottomRight.Set(bottomRight.x, viewpoirtMinY, bottomRight.z);
                }

                var line = m_LineDrawer.DrawSquare(topLeft, bottomRight, new Color(), 1, true);

                if (line != null)
                {
                    line.vectorObject.transform.position += new Vector3(0, 0, -Z_VALUE_OFFSET);
                }

            }

        }

    }
}
