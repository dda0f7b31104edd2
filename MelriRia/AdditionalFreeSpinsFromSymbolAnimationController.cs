/*
 * Shows a badge over each symbol that grants extra free spins, choosing the badge prefab by the
 * number of spins and popping it in with a bounce scale tween. Init stores the machine type, which
 * decides whether badges are parented to their symbols, so it belongs before any playback. The
 * completion callback fires as soon as every badge is created, not when the tweens end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MelriRia
{
    

    public class AdditionalFreeSpinsFromSymbolAnimationController : MonoBehaviour
    {
        public float ZOffset = 4.0001f;
        /// <summary>
        /// Parallel to m_additionalFreeSpins: the prefab at index i is the badge for the spin count
        /// at index i of that list.
        /// </summary>
        public List<GameObject> m_additionalFreeSpinsPrefabs;
        public List<int> m_additionalFreeSpins;

        public List<GameObject> m_InstantiatedPrefabsList;

        private MachineType m_MachineType;

        private System.Action m_onComplete;

        public void Init(MachineType machineType)
        {
            m_MachineType = machineType;
        }

        public void playAnimationOnSymbolList(List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsList, System.Action onComplete)
        {
            m_onComplete = onComplete;
            foreach (var symbolData in symbolsList)
            {
                if (symbolData.AdditionalFreeSpins > 0)
                {
                    // A count absent from m_additionalFreeSpins gives -1, and indexing the prefab
                    // list with -1 throws, so every granted count must appear in that list.
                    int prefabIndex = m_additionalFreeSpins.IndexOf(symbolData.AdditionalFreeSpins);
                    GameObject additionalFreeSpinsGameObject = Instantiate(m_additionalFreeSpinsPrefabs[prefabIndex]);
                    symbolData.ReelObject.addReelObject(additionalFreeSpinsGameObject);

                    // Same x and y as the symbol, with z moved by ZOffset so the badge sits at a
                    // separate depth from the symbol.
                    additionalFreeSpinsGameObject.transform.position = new Vector3(symbolData.Symbol.transform.position.x, symbolData.Symbol.transform.position.y, symbolData.Symbol.transform.position.z + ZOffset);
                    additionalFreeSpinsGameObject.transform.localScale = Vector3.zero;
                    var tween = additionalFreeSpinsGameObject.transform.scaleTo(0.5f, Vector3.one);
                    tween.easeType = GoEaseType.BounceOut;
                    Go.addTween(tween);

                    if (m_MachineType == MachineType.CASCADE)
                    {
                        // In cascade machines the badge is parented to the symbol while keeping
                        // its world position, so it then follows that symbol's transform.
                        additionalFreeSpinsGameObject.transform.SetParent(symbolData.Symbol.transform, true);
                    }
                }
            }

            // Called synchronously after the loop; symbols with zero or fewer additional spins are
            // skipped, and an empty list completes at once.
            m_onComplete();
        }
    }
}
