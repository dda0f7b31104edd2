/*
 * Plays an entrance and idle animation on the object it is attached to. runStartAnimation spins
 * the object three full turns while it grows from zero to 1.1 scale and settles back to 1, and it
 * either hides the indication object or fades it in. When the scaling chain ends, runIdleRoutine
 * loops while the object is active: it wiggles through six angles, then sweeps a shine by tweening
 * scrollProp from 1 toward -1, which writes the material's "_ScrollY" float. disableIndication
 * fades the indication out and then deactivates it. Start must run before scrollProp is written,
 * because the setter uses the material that Start fetches.
 */
using UnityEngine;
using System.Collections;

namespace MelriRia
{
    public class CoinStoreCollectIndicationAnimation : MonoBehaviour
    {
        public GameObject indication;
        Coroutine idleRoutine;
        Material shineMaterial;

        /// <summary>
        /// Target z angles in degrees for the idle wiggle, one per 0.2 s step; the loop in
        /// runIdleRoutine reads exactly six entries.
        /// </summary>
        private float[] rotationValues = new float[] { 5, -10, 8, -7, 9, 0 };

        private readonly string ScrollY = "_ScrollY";
        private float scrollActualValue = 1;

        /// <summary>
        /// The shine tween in runIdleRoutine targets this property by its name, so renaming it
        /// breaks the sweep; every set also pushes the value to the shader.
        /// </summary>
        public float scrollProp
        {
            get { return scrollActualValue; }
            set
            {
                scrollActualValue = value;
                shineMaterial.SetFloat(ScrollY, scrollActualValue);
            }
        }


        private  void Start()
        {
            // Renderer.material returns a per-object material instance, so changing "_ScrollY"
            // here does not affect other renderers.
            shineMaterial = GetComponent<Renderer>().material;
            scrollProp = 1;
        }

        public void runStartAnimation(bool hasTakenCoinStoreBonusBefore)
        {
            if (indication != null)
            {
                if (hasTakenCoinStoreBonusBefore)
                {
                    indication.SetActive(false);
                }
                else
                {
                    indication.SetActive(true);
                    GoTween indicationTween = GoKitExtensions.Fade(indication.GetComponentInChildren<SpriteRenderer>(), 0.75f, 1);
                    Go.addTween(indicationTween);
                }
                
            }
            // Resets scale and rotation so the spin and growth start from nothing each time this
            // runs.
            transform.localScale = new Vector3(0, 0, 1);
            transform.rotation = Quaternion.Euler(0,0,0);
            // Relative rotation of 1080 degrees (three turns) over 0.75 s, running alongside the
            // scale chain, which takes 0.75 s up to 1.1 and then 0.15 s down to 1.
            GoTween rotateTween = transform.rotationTo(0.75f, new Vector3(0, 0, 360 * 3), true);
            GoTween enlarge = transform.scaleTo(0.75f, new Vector3(1.1f, 1.1f, 1), false);
            GoTween shrink = transform.scaleTo(0.15f, Vector3.one, false);
            GoTweenChain scalingChain = new GoTweenChain();
            scalingChain.append(enlarge).append(shrink);
            
            Go.addTween(rotateTween);
            scalingChain.setOnCompleteHandler((tween) =>
            {
                // Unity's overloaded equality makes a destroyed component compare equal to null,
                // which keeps the idle loop from starting on an object destroyed before the chain
                // ends.
                if (this != null && gameObject != null)
                {
                    idleRoutine = StartCoroutine(runIdleRoutine());
                }
            });
            scalingChain.play();
        }
        public IEnumerator runIdleRoutine()
        {
            yield return new WaitForSeconds(1);
            // The condition is checked once per cycle: 1.2 s of wiggle, a 0.5 s shine that
            // overlaps the 5 s wait, so about 6.2 s per cycle.
            while (gameObject.activeSelf)
            {
                
                for (int i = 0; i < 6; i++)
                {
                    Go.addTween(transform.rotationTo(0.2f, new Vector3(0, 0, rotationValues[i])));
                    yield return new WaitForSeconds(0.2f);
                }
                scrollProp = 1;
                GoTweenConfig configForScroll = new GoTweenConfig();
                FloatTweenProperty scrollTweenProp = new FloatTweenProperty(
                    "scrollProp", -1.0f, false);
                configForScroll.addTweenProperty(scrollTweenProp);
                GoTween shinePropTween = new GoTween(
                    this, .5f, configForScroll,
                    tween =>
                    {
                    });


                Go.addTween(shinePropTween);
                yield return new WaitForSeconds(5);
            }
        }
        /// <summary>
        /// Unlike runStartAnimation, this reads indication without a null check, so indication must
        /// be assigned.
        /// </summary>
        public void disableIndication()
        {
            if (indication.gameObject.activeSelf)
            {
                GoTween fadeAway = GoKitExtensions.Fade(indication.GetComponentInChildren<SpriteRenderer>(), 0.5f, 0);
                fadeAway.setOnCompleteHandler(
                (tween) =>
                {
                    indication.SetActive(false);                   
                });
                Go.addTween(fadeAway);
            }
        }
    }
}
