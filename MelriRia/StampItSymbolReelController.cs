/*
 * Animates a number reel landing on a result. A random spin sound plays and abe drops one step,
 * then a blurred reel scrolls ten steps using a BounceOnce loop. After two seconds the real reel
 * scrolls result steps with QuartOut easing. When specialEffect is set, landing adds an explosion
 * and a 1.4 scale pulse before onComplete; otherwise onComplete fires on landing. The coroutine
 * ends once the final tween is set up, so callers should wait on onComplete instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class StampItSymbolReelController : MonoBehaviour, ISymbolReelController
    {
        public List<AudioClip> spinSounds;
        public GameObject numberReel;
        public GameObject blurredNumberReel;
        public GameObject abe;
        public ParticleSystem explosion;
        /// <summary>
        /// Local distance of one number step; with 100, a result of 7 moves the reel 700 units
        /// down.
        /// </summary>
        public float numberDiff = 100;
        private System.Action _onComplete;

        public System.Action onComplete
        {
            set
            {
                _onComplete = value;
            }
            get
            {
                return _onComplete;
            }
        }

        public IEnumerator DisplayNumberAnimation(int result, bool specialEffect)
        {
            // The integer Random.Range excludes its upper bound, so any index is in range, though
            // an empty list leaves none to pick.
            int selectedSpinSoundIndex = Random.Range(0, spinSounds.Count);
            SoundManager.sharedManager().playEffectFromClip(spinSounds[selectedSpinSoundIndex]);
            GoTweenCollectionConfig blurConfig = new GoTweenCollectionConfig();
            blurConfig.iterations = 1;
            blurConfig.loopType = GoLoopType.BounceOnce;

            GoTweenChain blurredMoveChain = new GoTweenChain(blurConfig);
            blurredMoveChain.append(blurredNumberReel.transform.localPositionTo(2.1f, new Vector3(blurredNumberReel.transform.localPosition.x, blurredNumberReel.transform.localPosition.y - 10 * numberDiff, blurredNumberReel.transform.localPosition.z)));
            blurredMoveChain.setOnCompleteHandler((tween2 =>
            {
                blurredNumberReel.SetActive(false);
            }));

            GoTweenChain finaleChain = new GoTweenChain();
            finaleChain.append(transform.scaleTo(0.2f, new Vector3(1.4f, 1.4f, 1)));
            finaleChain.append(transform.scaleTo(0.2f, new Vector3(1, 1, 1)));
            finaleChain.setOnCompleteHandler((tween2 =>
            {
                if(_onComplete != null) 
                    _onComplete();
            }));

            // When abe finishes its one-step linear drop, it is hidden and the blurred reel takes
            // over.
            GoTween abeMove = abe.transform.localPositionTo(0.3f, new Vector3(abe.transform.localPosition.x, abe.transform.localPosition.y - 1 * numberDiff, abe.transform.localPosition.z));
            abeMove.easeType = GoEaseType.Linear;
            abeMove.setOnCompleteHandler((tween =>
            {
                abe.SetActive(false);
                blurredNumberReel.SetActive(true);
                blurredMoveChain.play();
            }));

            yield return new WaitForSeconds(2);
            GoTween reelMove = numberReel.transform.localPositionTo(2,new Vector3(numberReel.transform.localPosition.x,numberReel.transform.localPosition.y- result*numberDiff,numberReel.transform.localPosition.z));
            reelMove.easeType = GoEaseType.QuartOut;
            // The real reel is activated only when its tween begins, keeping it hidden during the
            // two-second blur.
            reelMove.setOnBeginHandler((tween) =>
                {
                    numberReel.SetActive(true);
                });
            reelMove.setOnCompleteHandler((tween3 =>
            {
                // The special effect places the explosion one unit nearer in z and delays
                // onComplete until the scale pulse ends.
                if (specialEffect)
                {
                    ParticleSystem particleSystem = (ParticleSystem)Instantiate(explosion);
                    particleSystem.transform.SetParent(transform);
                    particleSystem.transform.localPosition = new Vector3(0,0,transform.localPosition.z-1);
                    finaleChain.play();
                }
                else
                {
                    if(_onComplete != null)
                        _onComplete();
                }
            }));
        }
    }
}
