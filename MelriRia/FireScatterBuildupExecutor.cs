/*
 * Draws a fire line around one reel's viewport as scatter anticipation, through the LineDrawer
 * handed in by Init. Init must run first, since both other methods use that drawer.
 * StopPreviousBuildups stops whatever square animation the drawer is running.
 */
using UnityEngine;
using UnityEngine.UI;
using MelriRia;
using UnityEngine.SceneManagement;


namespace MelriRia
{
    public class FireScatterBuildupExecutor : MonoBehaviour, IScatterBuildupExecutor
    {
        private LineDrawer lineDrawer;
        public void StopPreviousBuildups()
        {
            lineDrawer.stopSquareAnimation();
        }
        public void StartScatterBuildup(Reel reel, int scatterStage, float duration)
        {
            Bounds viewportBounds = reel.getViewportBounds();
            Vector3 center = viewportBounds.center;
            Vector3 extents = viewportBounds.extents;

            // Corners are the bounds center plus or minus its extents, all placed 5 units lower on
            // z than the center.
            Vector3 topLeft = new Vector3(center.x - extents.x, center.y + extents.y, center.z - 5);
            Vector3 topRight = new Vector3(center.x + extents.x, center.y + extents.y, center.z - 5);
            Vector3 bottomRight = new Vector3(center.x + extents.x, center.y - extents.y, center.z - 5);
            Vector3 bottomLeft = new Vector3(center.x - extents.x, center.y - extents.y, center.z - 5);
            int amountOfLoops = 1;
            bool isFreeSpin = false;

            // Corners are passed as bottom-left, top-left, top-right, bottom-right, with one loop
            // and the non-free-spin scatter buildup event.
            lineDrawer.startSquareAnimation(bottomLeft, topLeft, topRight, bottomRight, duration, amountOfLoops, isFreeSpin,
                                         FireLineDrawEvent.FIRE_LINE_DRAW_SCATTER_BUILDUP);

            
        }

        public void Init(MachineSettings settings, LineDrawer m_LineDrawer)
        {
            lineDrawer = m_LineDrawer;
        }
    }
}
