/*
 * Runs a three-shot skill bonus in which a ball is fired along a spline path and scores if it
 * comes to rest near one of six holes. StartBonus wires the start button: the first click tweens
 * the instructions away, starts mainRoutine and enables the shot button. For each shot,
 * mainRoutine waits for m_ShotClicked (set by the shot button handler from Awake), reads power
 * from an oscillating arrow, then moves the ball frame by frame under a position-dependent pull
 * until it leaves the path or stops in a hole. animateScore adds to m_Win and tweens the displayed
 * total. At the end a finish panel appears, and its button closes the Screen and reports m_Win
 * through the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class BamboBallBonus : AbstractBonus
    {
        [SerializeField]
        GameObject m_InstructionsSprite;
        [SerializeField]
        tk2dUIItem m_StartBtn;

        [SerializeField]
        GameObject m_FinishSprite;
        [SerializeField]
        GameObject m_FinishScoreTextObj;
        ITextComponent m_FinishScoreText;
        [SerializeField]
        tk2dUIItem m_FinishBtn;

        [SerializeField]
        GameObject m_WinTextObj;
        ITextComponent m_WinText;

        [SerializeField]
        GameObject m_BallsLeftTextObj;
        ITextComponent m_BallsLeftText;


        [SerializeField]
        TextAsset m_PathBytes;
        /// <summary>
        /// Built in Awake from m_PathBytes. Positions are read as 1 - ballPathLoc, so a shot begins
        /// at the path end (parameter 1) and moves toward its start.
        /// </summary>
        GoSpline m_SplinePath;
        /// <summary>
        /// First point of the path data. The pull in mainRoutine is worked out from the ball's
        /// direction to this point.
        /// </summary>
        Vector3 m_CircleCenter;

        [SerializeField]
        tk2dSprite m_BallSprite;

        [SerializeField]
        tk2dButton m_ShotBtn;
        /// <summary>
        /// Set by the shot button handler and cleared at the start of each shot, so only a click
        /// made during that shot's aiming phase fires it.
        /// </summary>
        bool m_ShotClicked = false;

        [SerializeField]
        tk2dSprite m_ArrowSprite;
        [SerializeField]
        float m_Power;
        [SerializeField]
        float m_PowerBase;
        [SerializeField]
        float m_PowerRigged;
        [SerializeField]
        float m_GravityPower;
        [SerializeField]
        Transform m_ArrowTop;
        [SerializeField]
        Transform m_ArrowBottom;

        [SerializeField]
        GameObject m_WinParticlePrefab;
        [SerializeField]
        Transform[] m_HoleLocations;
        /// <summary>
        /// Points per hole. The index matches m_HoleLocations and the hole checks in mainRoutine,
        /// and index 5 also picks a different sound in animateScore.
        /// </summary>
        int[] m_Scores = { 25, 50, 100, 250, 500, 800 };

        int m_ShotCount = 3;

        /// <summary>
        /// m_Win is the true total. m_DisplayedWin trails it while the displayWin tween in
        /// animateScore counts up.
        /// </summary>
        int m_Win = 0;
        int m_DisplayedWin = 0;
        /// <summary>
        /// Tweened by the property name "displayWin" in animateScore, so renaming it breaks the
        /// count-up. The setter writes to m_WinText, which is only set in Awake.
        /// </summary>
        public int displayWin {
            get { return m_DisplayedWin; }
            set {
                m_DisplayedWin = value;
                m_WinText.text = Tools.getNumericFormatString(m_DisplayedWin);
            }
        }

        [Header("Sounds")]
        [SerializeField]
        AudioClip[] m_Sounds;

        void Awake() {
            m_WinText = m_WinTextObj.GetComponent<ITextComponent>();
            m_BallsLeftText = m_BallsLeftTextObj.GetComponent<ITextComponent>();
            m_FinishScoreText = m_FinishScoreTextObj.GetComponent<ITextComponent>();

            // The shot button stays disabled until the start click in StartBonus enables it.
            m_ShotBtn.enabled = false;

            m_FinishSprite.SetActive(false);

            m_ShotBtn.ButtonPressedEvent += (tk2dButton _source) => {
                m_ShotClicked = true;
            };

            List<Vector3> pathPoints = GoSpline.bytesToVector3List(m_PathBytes.bytes);
            m_CircleCenter = pathPoints[0];
            m_SplinePath = new GoSpline(pathPoints, false);
            m_SplinePath.buildPath();

            m_BallSprite.gameObject.SetActive(false);
        }

        void Start() {
            m_BallsLeftText.text = "x" + m_ShotCount;
            displayWin = 0;

            SoundManager.sharedManager().crossInBackgroundMusic(m_Sounds[0]);
        }

        public override void StartBonus(int scoreAmount, Action<int> onBonusEnd) {
            // Guards against extra clicks starting a second mainRoutine. The handler is added on
            // every StartBonus call.
            bool started = false;
            m_StartBtn.OnClick += () => {
                if (started) return;
                started = true;
                Go.to(m_InstructionsSprite.transform, 0.5f, new GoTweenConfig().position(new Vector3(0f, 600f, 0f), true)
                    .onComplete((AbstractGoTween _t) => {
                        Destroy(m_InstructionsSprite);
                    })
                    .setEaseType(GoEaseType.SineIn));

                StartCoroutine(mainRoutine(onBonusEnd));
                m_ShotBtn.enabled = true;
            };
        }

        public override BonusType getBonusType() {
            return BonusType.SKILL;
        }

        void OnDestroy() {
            SoundManager.sharedManager().fadeOutSecondryBackgroundMusic();
        }

        IEnumerator mainRoutine(Action<int> onEnd) {
            m_Win = 0;
            // Counts down so i is the number of balls left after this shot, which is the value
            // shown in the "x" text.
            for (int i = m_ShotCount - 1; i >= 0; i--) {
                float power = 0f;
                m_ShotClicked = false;

                AudioSource arrowSoundLooped = SoundManager.sharedManager().PlayEffectLooped(m_Sounds[1]);
                while (!m_ShotClicked) {
                    yield return null;
                    // Triangle wave between 0 and 1 with a period of 2/3 s. At t = 1/3 s it gives
                    // |1 - 1| = 0; at t = 0.5 s it gives |1.5 - 1| = 0.5. The yield comes first,
                    // so the value drawn on the last frame is the one used.
                    power = Mathf.Abs((Time.time * 3f) % 2f - 1f);
                    Vector3 arrowPos = Vector3.Lerp(m_ArrowBottom.position, m_ArrowTop.position, power);
                    m_ArrowSprite.transform.position = arrowPos;
                }
                SoundManager.sharedManager().StopEffectLooped(arrowSoundLooped);

                m_BallSprite.gameObject.SetActive(true);

                m_BallSprite.color = Color.white;

                m_BallsLeftText.text = "x" + i;

                float ballPathLoc = 0f;
                // With power 0.5 the starting speed is m_PowerBase + 0.5 * m_Power path fractions
                // per frame.
                float ballSpeed = m_PowerBase + power * m_Power;
                bool done = false;
                Vector3 ballPathPos = m_SplinePath.getPointOnPath(1f);

                SoundManager.sharedManager().playEffect(m_Sounds[2], null);
                AudioSource ballSound = SoundManager.sharedManager().PlayEffectLooped(m_Sounds[8]);
                while (!done) {
                    Vector3 vecFromCenterToBall = m_CircleCenter - ballPathPos;
                    // Cosine of the angle between the ball-to-center direction and +x. When the
                    // center lies to the ball's right the value is positive, and the next line
                    // lowers the speed.
                    float dotPower = Vector3.Dot(vecFromCenterToBall.normalized, Vector3.right);

                    ballSpeed += m_GravityPower * -dotPower * Time.deltaTime;
                    // A 2% drag per frame, applied per frame rather than per second.
                    ballSpeed *= 0.98f;

                    ballPathLoc += ballSpeed;
                    ballPathPos = m_SplinePath.getPointOnPath(1f - ballPathLoc);

                    ballPathPos.z = m_BallSprite.transform.localPosition.z;
                    m_BallSprite.transform.localPosition = ballPathPos;

                    yield return null;

                    // Lerp clamps, so volume reaches 1 at |speed| ≥ 0.002. At speed 0.001, volume
                    // is 0.5 and pitch is 0.6 + 0.3 = 0.9.
                    float soundCoefficent = Mathf.Lerp(0f, 1f, Mathf.Abs(ballSpeed / 0.002f));
                    ballSound.volume = soundCoefficent;
                    ballSound.pitch = 0.6f + soundCoefficent * 0.6f;

                    // Past 0.9905 the ball counts as having run off the path, and no score is
                    // given.
                    if (ballPathLoc > 0.9905f) {
                        done = true;
                        SoundManager.sharedManager().playEffect(m_Sounds[3], null);
                    } else if (Math.Abs(ballSpeed) < 0.001f) {
                        if (inRange(ballPathLoc, 0.2717f)) {
                            animateScore(0);
                            done = true;
                        } else if (inRange(ballPathLoc, 0.4740f)) {
                            animateScore(1);
                            done = true;
                        } else if (inRange(ballPathLoc, 0.6433f)) {
                            animateScore(2);
                            done = true;
                        } else if (inRange(ballPathLoc, 0.7795f)) {
                            animateScore(3);
                            done = true;
                        } else if (inRange(ballPathLoc, 0.8829f)) {
                            animateScore(4);
                            done = true;
                        } else if (inRange(ballPathLoc, 0.9530f)) {
                            animateScore(5);
                            done = true;
                        }
                    }
                }
                SoundManager.sharedManager().StopEffectLooped(ballSound);

                GoTween fadeTween = m_BallSprite.Fade(1f, 0f);
                Go.addTween(fadeTween);
                // The next shot waits for the one-second fade to finish.
                yield return StartCoroutine(fadeTween.waitForCompletion());
                m_BallSprite.gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(1f);

            m_FinishSprite.SetActive(true);
            m_FinishScoreText.text = Tools.getNumericFormatString(m_Win);
            // The handler closes the Screen first, then reports the final m_Win.
            m_FinishBtn.OnClick += () => {
                GetComponent<Screen>().Close();
                onEnd(m_Win);
                m_FinishBtn.enabled = false;
            };
            SoundManager.sharedManager().playEffect(m_Sounds[7], null);
            Go.from(m_FinishSprite.transform, 0.5f, new GoTweenConfig().position(new Vector3(0f, 600f, 0f), true).setEaseType(GoEaseType.SineOut));
        }

        /// <summary>
        /// Adds the hole's points, spawns particles at that hole under this object's parent, and
        /// counts displayWin up to the new total over one second while a looping tick sound plays.
        /// </summary>
        void animateScore(int hole_index) {
            m_Win += m_Scores[hole_index];

            Vector3 pos = m_HoleLocations[hole_index].position;
            GameObject winParticles = Instantiate(m_WinParticlePrefab) as GameObject;
            winParticles.transform.parent = transform.parent;
            winParticles.transform.position = pos;

            AudioSource tickSound = SoundManager.sharedManager().PlayEffectLooped(m_Sounds[6]);
            // The tick loop stops only in this tween's onComplete.
            Go.to(this, 1f, new GoTweenConfig().intProp("displayWin", m_Win)
                .onComplete((AbstractGoTween _t) => {
                    SoundManager.sharedManager().StopEffectLooped(tickSound);
                }));
            if (hole_index == 5) {
                SoundManager.sharedManager().playEffect(m_Sounds[5], null);
            } else {
                SoundManager.sharedManager().playEffect(m_Sounds[4], null);
            }
        }

        /// <summary>
        /// Open window of ±0.0006 around holeCenter. For example, holeCenter = 0.4740 accepts values
        /// strictly between 0.4734 and 0.4746.
        /// </summary>
        bool inRange(float ballPathLocation, float holeCenter) {
            return ballPathLocation < holeCenter + 0.0006f && ballPathLocation > holeCenter - 0.0006f;
        }
    }
}
