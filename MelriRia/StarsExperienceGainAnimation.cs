/*
 * Plays a burst of one to four star sprites that fly along a curved path from a start point to a
 * target transform, then calls onEnd. The star prefab is loaded once in the constructor. Each call
 * to ShowExperienceGainAnimation rebuilds the spline from the target's current position, so a
 * target that moved between calls is still reached. Every star's tweens are grouped into one
 * GoTweenFlow, and that flow's completion handler destroys the stars before invoking onEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{


    public class StarsExperienceGainAnimation : IExperienceGainAnimation
    {
        GameObject StarObject;
        GoSpline spline;
        string resourceRequestTag;

        Vector3 startPosition;
        Transform endPostionTransform;
        public StarsExperienceGainAnimation(Vector3 startPosition, Transform endPositionTransform,string resourceRequestTag)
        {
            endPostionTransform = endPositionTransform;
            this.startPosition = startPosition;
            StarObject = ResourceManager.sharedManager.LoadPrefab("ExperienceGainStar",resourceRequestTag);
        }

        void upadteSpline()
        {

            List<Vector3> points = new List<Vector3>();

            points.Add(startPosition);
            // The middle control point sits halfway between the two ends, pushed by (150, 200).
            // This bends the path into an arc instead of a straight line.
            Vector3 pos = startPosition + (endPostionTransform.position - startPosition) / 2;
            points.Add(pos + new Vector3(150f, 200, 0));
            points.Add(endPostionTransform.position);
            spline = new GoSpline(points, false);
            spline.buildPath();

        }

        public void ShowExperienceGainAnimation(float percent, Action onEnd)
        {
            upadteSpline();
            List<ExperienceGainStar> starObjects = new List<ExperienceGainStar>();
            GoTweenFlow flow = new GoTweenFlow();
            float DELAY = 0.2f;

            // percent is scaled to a count, truncated and then clamped to 1–4. For example, 0.025
            // gives 2 stars, 0.5 gives 4 and 0 still gives 1.
            int starsCount = (int)(percent * 100);


            for (int i = 0, count = Mathf.Clamp(starsCount, 1, 4); i < count; i++)
            {

                GameObject star = GameObject.Instantiate(StarObject);
                ExperienceGainStar experienceGainStar = star.GetComponent<ExperienceGainStar>();

                Color starColor = experienceGainStar.starSprite.color;
                // Alpha starts at zero so the 0.2 s fade-in begins from invisible.
                experienceGainStar.starSprite.color = new Color(starColor.r, starColor.g, starColor.b, 0f);

                var fadeInTween = experienceGainStar.starSprite.Fade(0.2f, 1f);


                // Scale is reset to 1 so the 1.6 s shrink always runs from full size down to 0.2.
                experienceGainStar.starSprite.transform.localScale = Vector3.one;

                var shrinkTween = experienceGainStar.starSprite.transform.scaleTo(1.6f, Vector3.one * 0.2f);



                var fadeOutTween = experienceGainStar.starSprite.Fade(0.2f, 0f);


                var spinTween = experienceGainStar.starSprite.transform.localEulerAnglesTo(1.6f, new Vector3(0, 0, 560));

                var pathTween = star.transform.FollowPath(1.8f, spline);


                // Stars are staggered by 0.2 s each. Star i starts at 0.2 × i, and its fade-out
                // begins at 1.6 s and ends at 1.8 s, together with its 1.8 s path.
                flow.insert(DELAY * i, spinTween);
                flow.insert(DELAY * i, pathTween);
                flow.insert(DELAY * i, fadeInTween);
                flow.insert(DELAY * i, shrinkTween);

                flow.insert((DELAY * i + 1.6f), fadeOutTween);
                starObjects.Add(experienceGainStar);
            }
            flow.setOnCompleteHandler((tween) =>
            {
                foreach (var item in starObjects)
                {
                    // The particle system is detached and stopped before the star is destroyed, so
                    // its emitted particles outlive the star. The added component handles the
                    // particle object's removal.
                    item.particleSystem.transform.parent = null;
                    item.particleSystem.Stop();
                    item.particleSystem.gameObject.AddComponent<CFX_AutoDestructShuriken>();
                    GameObject.Destroy(item.gameObject);
                }
                starObjects.Clear();
                if (onEnd != null)
                {
                    onEnd();
                }
            });
            flow.play();





        }

    }

}
