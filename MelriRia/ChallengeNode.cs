/*
 * Drives one clickable node on the challenge map. Its bubble, medal sprites and title text follow
 * an integer state, and a click passes the node to a registered handler. Create,
 * SetChallengeActiveImmediate and its helpers all lead into initState, which stores the state,
 * toggles the tk2dUIItem and picks the sprites. A state of zero or more shows the node with that
 * many medals lit, up to three. A negative state hides the medals and the text. The state is also
 * the index into challengeIds for GetActiveChallengeId.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Guarantees the tk2dUIItem that Awake fetches and subscribes to.
    /// </summary>
    [RequireComponent(typeof(tk2dUIItem))]
    public class ChallengeNode : MonoBehaviour, IChallengeNode
    {
        [Header("Challenge ID this node links to: ")]
        public string[] challengeIds = null;
        [Header("Challenges required to be completed: ")]
        public string[] requiredChallengeIds = null;
        [Header("Sprites:")]
        public tk2dSprite m_BubbleSpriteObject = null;
        public tk2dSprite m_GoldSpriteObject = null;
        public tk2dSprite m_SilverSpriteObject = null;
        public tk2dSprite m_BronzeSpriteObject = null;
        [Header("Texture Collection")]
        public tk2dSpriteCollectionData m_SpriteCollectionData = null;
        
        [Space(10)]
        public GameObject m_ChallengeTextObject = null;
        public string nodeTitle = "?";


        private ITextComponent m_ChallengeText;
        private Action<IChallengeNode> m_OnClick = null;

        private bool m_ChallengeActive;
        private int m_Progress;
        private tk2dUIItem m_UI;
        private int m_State;

        public bool IsActive { get { return m_ChallengeActive; } }
        private GameObject gameObject { get { return gameObject; } }

        public Action<IChallengeNode> OnClick
        {
            set { m_OnClick = value; }
        }

        void Awake ()
        {
            m_ChallengeText = (m_ChallengeTextObject == null) ? null : m_ChallengeTextObject.GetComponent<ITextComponent>();
            m_UI = GetComponent<tk2dUIItem> ();
            m_UI.OnClick += onClick;
        }
        void Start ()
        {
        }
        void Update ()
        {
        }
        /// <summary>
        /// State 0 makes the node visible and clickable with every medal off.
        /// </summary>
        void setChallengeActive()
        {
            m_ChallengeActive = true;
            m_UI.enabled = true;

            initState (true, 0);
        }

        public string GetNodeTitle()
        {
            return nodeTitle;
        }

        /// <summary>
        /// State -1 hides the node's details and makes the node report inactive.
        /// </summary>
        void setChallengeDisabled()
        {
            m_ChallengeActive = false;
            m_UI.enabled = false;

            initState (false, -1);
        }
        /// <summary>
        /// The progress value becomes the state. Create with progress 2 lights silver and bronze
        /// and makes challengeIds[2] the active id.
        /// </summary>
        public void Create(string challenge_title, int challenge_progress)
        {
            m_Progress = challenge_progress;

            initState(true, challenge_progress);
        }

        public void SetChallengeActiveImmediate (bool active)
        {
            if (active == true)
                setChallengeActive ();
            else
                setChallengeDisabled ();
        }

        private void initState(bool active, int state)
        {
            m_State = state;

            // Any state of zero or more counts as active and re-shows the objects that a disabling
            // call hid.
            if (state >= 0)
            {
                m_ChallengeActive = true;
                m_UI.enabled = true;
                // set sprite colors.
                m_GoldSpriteObject.gameObject.SetActive(true);
                m_SilverSpriteObject.gameObject.SetActive(true);
                m_BronzeSpriteObject.gameObject.SetActive(true);
                m_ChallengeTextObject.SetActive(true);

                m_BubbleSpriteObject.SetSprite(7);

                m_ChallengeText.text = nodeTitle;

                // Values above 3 fall to the default case, the same as 0.
                switch (state)
                {
                    case 3:
                        // all medals on.
                        m_GoldSpriteObject.SetSprite(9);
                        m_SilverSpriteObject.SetSprite(10);
                        m_BronzeSpriteObject.SetSprite(8);
                        break;

                    case 2:
                        // set silver and bronze, set gold to off.
                        m_GoldSpriteObject.SetSprite(11);
                        m_SilverSpriteObject.SetSprite(10);
                        m_BronzeSpriteObject.SetSprite(8);
                        break;

                    case 1:
                        // set bronze, gold and silver are off.
                        m_GoldSpriteObject.SetSprite(11);
                        m_SilverSpriteObject.SetSprite(11);
                        m_BronzeSpriteObject.SetSprite(8);
                        break;
                    default:
                        // hide them all.
                        m_GoldSpriteObject.SetSprite(11);
                        m_SilverSpriteObject.SetSprite(11);
                        m_BronzeSpriteObject.SetSprite(11);
                        break;
                }
            }
            else
            {
                m_ChallengeActive = false;
                m_UI.enabled = false;

                // set sprite colors.
                m_BubbleSpriteObject.SetSprite(5);

                m_ChallengeTextObject.SetActive(false);
                m_GoldSpriteObject.gameObject.SetActive(false);
                m_SilverSpriteObject.gameObject.SetActive(false);
                m_BronzeSpriteObject.gameObject.SetActive(false);
            }
        }

        public void SetChallengeActiveAnimation (bool active, Action onComplete)
        {
        }

        /// <summary>
        /// Writes the same field as the OnClick setter, so the last assignment wins. One of them
        /// must be set before the first click.
        /// </summary>
        public void SetOnChallengeUserClick (Action<IChallengeNode> action)
        {
            m_OnClick = action;
        }
        
        /// <summary>
        /// Passes this node so that one handler can serve many nodes.
        /// </summary>
        void onClick ()
        {
            m_OnClick (this);
        }
        public string[] GetChallengeIds()
        {
            return challengeIds;
        }

        public string[] GetRequiredChallengeIds()
        {
            return requiredChallengeIds;
        }

        /// <summary>
        /// Needs m_State to be a valid index into challengeIds; a disabled node holds -1.
        /// </summary>
        public string GetActiveChallengeId ()
        {
            return challengeIds[m_State];
        }

        public bool IsChallengeActive ()
        {
            return m_ChallengeActive;
        }

        /// <summary>
        /// An explicit interface member: base.gameObject reads the Component property directly, not
        /// the class's private gameObject.
        /// </summary>
        GameObject IChallengeNode.gameObject
        {
            get { return base.gameObject; }
        }
    }
}
