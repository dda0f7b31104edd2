/*
 * A slot that parents one content transform under pivotContentObject, which defaults in Awake to
 * the first child found. resetContent destroys the stored content.
 */
using UnityEngine;

namespace MelriRia
{
    public class BonanzaTrailScrollableContentPivot : MonoBehaviour
    {
        public GameObject pivotContentObject;
        public int pivotIndex = 0;

        private Transform mContent;

        void Awake ()
        {
            if (pivotContentObject == null)
                pivotContentObject = GetComponentsInChildren<Transform>()[1].gameObject;
        }
        void Start ()
        {
        }
        void Update ()
        {
        }

        public void setContent (Transform content)
        {
            mContent = content;

            content.SetParent(pivotContentObject.transform, false);
        }

        public void resetContent (Transform content)
        {
            if (mContent)
                Destroy(mContent.gameObject);
        }
    }
}
