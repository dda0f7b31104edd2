/*
 * Turns a carousel object about its vertical axis as the user drags sideways, then lets it coast
 * after release. Awake hooks press and release on the tk2d item and finds or creates a shared
 * RetroLobbyMachineCaraouselData object. While pressed, Update turns finger movement into degrees;
 * after release it applies a shrinking velocity. Every change goes through rotateCarousel, which
 * clamps the angle to [0, 110], saves it in the shared object and sets the transform.
 */
using UnityEngine;

using Spine.Unity;
using Spine;

namespace MelriRia
{
    [RequireComponent(typeof(tk2dUIItem))]
    public class RetroMachineCarousel : MonoBehaviour
    {
        tk2dUIItem m_Ui;
        [SerializeField] GameObject m_CarouselObject;

        bool m_Pressed = false;
        float m_LastXPos = 0;
        float m_FreeRotationVelocity = 0;
        const float MAX_ROTATION = 110;
        float m_Rotation = 0; // On a range [0, 110]
        float m_LastRotation = 0; // On a range [0, 110]

        bool m_ShouldDisableChildrenUiEvents = false;
        float m_PendingSwipeDistance = 0;

        Coroutine m_UserInputWaitRoutine;

        RetroLobbyMachineCaraouselData m_PersistentData;

        void Awake()
        {
            m_Ui = GetComponent<tk2dUIItem>();
            m_Ui.OnUp += () =>
            {
                m_Pressed = false;
                return;
            };
            m_Ui.OnDown += () =>
            {
                // A new press restarts swipe detection and stops any coasting left over from the
                // previous release.
                m_PendingSwipeDistance = 0;
                m_ShouldDisableChildrenUiEvents = false;
                m_Pressed = true;
                m_LastXPos = m_Ui.Touch.position.x;
                m_FreeRotationVelocity = 0;
                if (m_UserInputWaitRoutine != null)
                    StopCoroutine(m_UserInputWaitRoutine);
                return;
            };

            // Found by name; when it already exists, its saved angle is applied as an absolute
            // value.
            var go = GameObject.Find("RetroLobbyMachineCaraouselData");
            if (go == null)
                m_PersistentData = new GameObject("RetroLobbyMachineCaraouselData").AddComponent<RetroLobbyMachineCaraouselData>();
            else
            {
                m_PersistentData = go.GetComponent<RetroLobbyMachineCaraouselData>();
                rotateCarousel(m_PersistentData.rotation, false);
            }
        }

        void Start()
        {
        }

        void Update()
        {
            if(m_Pressed)
            {
                // Pixels are scaled by the target width and by -40, so a drag across the full
                // width turns 40 degrees the other way; e.g. 96 px right at a 1920 wide target
                // gives -2 degrees.
                rotateCarousel((m_Ui.Touch.position.x - m_LastXPos) / tk2dCamera.Instance.TargetResolution.x  * -40f);
                // Continuing that example at 0.02 s per frame: 2 / 0.02 * 0.5 = 50 degrees per
                // second. At a clamped end both angles match, so the velocity is 0.
                m_FreeRotationVelocity = (m_LastRotation - m_Rotation) / Time.deltaTime * 0.5f; // Save some movement for when the user releases

                if (!m_ShouldDisableChildrenUiEvents)
                {
                    // Sums absolute movement, so back-and-forth jitter also counts; once set, the
                    // flag stays until the next press.
                    m_PendingSwipeDistance += Mathf.Abs(m_Ui.Touch.position.x - m_LastXPos);
                    // If we go over 50 pixels of distance, we consider this as a swipe between UI elements,
                    // in that case we disable all children button events (So the user doesn't press buttons by accident..)
                    if (m_PendingSwipeDistance > 50)
                    {
                        m_ShouldDisableChildrenUiEvents = true;
                        tk2dUIManager.Instance.OverrideClearAllChildrenPresses(m_Ui);
                    }
                }
                m_LastXPos = m_Ui.Touch.position.x;
            }
            else
            {
                // The velocity shrinks by 5% per frame, not per second, and coasting stops once it
                // is 1 or less.
                if (Mathf.Abs(m_FreeRotationVelocity) > 1)
                {
                    // Update rotation, slowing down the velocity by a factor over time
                    rotateCarousel(-m_FreeRotationVelocity * Time.deltaTime);
                    m_FreeRotationVelocity *= 0.95f;
                }
            }

        }

        void OnDestroy()
        {
            if (m_UserInputWaitRoutine != null)
                StopCoroutine(m_UserInputWaitRoutine);
        }

        void rotateCarousel(float rotation, bool relative = true)
        {
            m_LastRotation = m_Rotation;
            if (relative)
                m_Rotation += rotation;
            else
                m_Rotation = rotation;
            m_Rotation = Mathf.Clamp(m_Rotation, 0, MAX_ROTATION);
            // Saves the angle after this change, so a carousel created again restores it.
            m_PersistentData.rotation = m_Rotation;
            m_CarouselObject.transform.localRotation = Quaternion.AngleAxis(m_Rotation , Vector3.up);
        }
    }
}
