/*
 * Shows a gold frame sprite centered on a reel's viewport as scatter anticipation, fading it in on
 * start, then fading it out and destroying it on stop. Only the most recently started frame is
 * remembered. StopPreviousBuildups must therefore run before the next StartScatterBuildup for the
 * earlier frame to be removed.
 */
using UnityEngine;


namespace MelriRia
{
    public class GoldShineScatterBuildupExecutor : MonoBehaviour, IScatterBuildupExecutor
    {
        private LineDrawer lineDrawer;
        private SpriteRenderer goldFrameRenderer;
        public GameObject goldFrameObjectPrefab;

        private GameObject goldFrameObject;
        
        private SpriteRenderer previousGoldFrameSpriteRenderer;
        /// <summary>
        /// Set by StartScatterBuildup to the frame just created and read by StopPreviousBuildups.
        /// </summary>
        private GameObject previousGoldFrameObject;
        
        public void StopPreviousBuildups()
        {
            if (previousGoldFrameObject != null)
            {
                // Destroy is delayed by 1 second so the fade-out tween has time to play before the
                // object is removed.
                GoTween fadeOutTween = previousGoldFrameSpriteRenderer.FadeUUShader(0.75f, 0f);
                Go.addTween(fadeOutTween);
                Destroy(previousGoldFrameObject, 1f);
            }
        }
        public void StartScatterBuildup(Reel reel, int scatterStage, float duration)
        {

            Bounds viewportBounds = reel.getViewportBounds();
            Vector3 center = viewportBounds.center;
            goldFrameObject = Instantiate(goldFrameObjectPrefab);
            // Only the center of the bounds is used; the frame's size comes from the prefab.
            goldFrameObject.transform.position = center;
            goldFrameRenderer = goldFrameObject.GetComponent<SpriteRenderer>();

            GoTween fadeTween = goldFrameRenderer.FadeUUShader(0.2f, 1f);
            Go.addTween(fadeTween);
            previousGoldFrameObject = goldFrameObject;
            previousGoldFrameSpriteRenderer = goldFrameRenderer;

        }

        public void Init(MachineSettings settings, LineDrawer m_LineDrawer)
        {
            lineDrawer = m_LineDrawer;
        }
    }
}
