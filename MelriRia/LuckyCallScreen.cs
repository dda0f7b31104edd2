/*
 * Runs a timed reward sequence: an animated call plays with a looped sound, the player answers or
 * 5 seconds pass, and a collect button for a coin amount is then enabled. Create instantiates the
 * prefab and fills in the win amount, Screen and player that Start needs, which works because
 * Unity runs Awake inside Instantiate but Start only later. mainRoutine drives the steps and waits
 * on m_PendingUserCollect, which onCollectClick sets either directly or after a successful
 * Facebook share. When the player is logged in to Facebook, the name label and picture are
 * replaced with profile data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

namespace MelriRia
{
    [RequireComponent(typeof(Screen))]
    public class LuckyCallScreen : MonoBehaviour
    {
        public static readonly string EVENT_REPORT = "LUCKY_CALL_WIN";
        public static readonly string PREFAB_NAME = "LuckyCallScreen";
        private long m_WinAmount;
        private Screen m_Screen;
        private Player m_Player;
        private AudioSource m_BackgroundSoundSource;

        [SerializeField]
        private Animator m_Animator;
        [SerializeField]
        private GameObject m_UserPictureObject;
        [SerializeField]
        private tk2dUIItem m_AnswerBtn;
        [SerializeField]
        private tk2dUIItem m_CollectBtn;
        [SerializeField]
        private tk2dUIItem m_ShareCheckBoxBtn;
        [SerializeField]
        private tk2dSprite m_ShareCheckBoxToggleSprite;
        [SerializeField]
        private GameObject m_WinTextObject;
        [SerializeField]
        private GameObject m_NameTextObject;
        [SerializeField]
        private ITextComponent m_WinText;
        [SerializeField]
        private ITextComponent m_NameText;
        [SerializeField]
        private bool m_ShouldShareToFacebook = true;
        [SerializeField]
        private AudioClip m_EventSound;
        [SerializeField]
        private Transform m_CoinShootTarget;
        private bool m_PendingUserCollect;
        private bool didShare;

        /// <summary>
        /// Returns the Screen rather than this component so the caller can manage it; the fields
        /// are set directly because Awake has already run on the new instance.
        /// </summary>
        public static Screen Create(long win, string requestTag, Player player)
        {
            GameObject screenPrefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, requestTag);
            GameObject instance = GameObject.Instantiate(screenPrefab);
            LuckyCallScreen luckyCallScreenScript = instance.GetComponent<LuckyCallScreen>();
            Screen screenScript = instance.GetComponent<Screen>();

            luckyCallScreenScript.m_WinAmount = win;
            luckyCallScreenScript.m_Screen = screenScript;
            luckyCallScreenScript.m_Player = player;

            return screenScript;
        }

        void Awake()
        {
            // The animator stays hidden until mainRoutine starts, and the collect button stays
            // disabled until mainRoutine re-enables it after the answer step.
            m_Animator.gameObject.SetActive(false);
            m_WinText = m_WinTextObject.GetComponent<ITextComponent>();
            m_NameText = m_NameTextObject.GetComponent<ITextComponent>();
            m_CollectBtn.enabled = false;
        }

        // Use this for initialization
        void Start()
        {
            m_WinText.text = Tools.getNumericFormatString(m_WinAmount);
            m_NameText.text = "Panda Player";

            if (FacebookManager.instance.isLoggedIn())
            {
                getFacebookDetails();
            }

            m_CollectBtn.OnClick += onCollectClick;
            m_ShareCheckBoxBtn.OnClick += onShareCheckBoxToggle;
            StartCoroutine(mainRoutine());
            m_ShareCheckBoxToggleSprite.gameObject.SetActive(m_ShouldShareToFacebook);
        }

        #region Facebook Stuf

        /// <summary>
        /// Sends two Graph API requests whose answers can come in either order; each callback sets
        /// its own flag, and onComplete runs from whichever side finds the other flag already set.
        /// An error leaves the default label or picture in place.
        /// </summary>
        void getFacebookDetails(Action onComplete = null)
        {
            bool gotName = false;
            bool gotPicture = false;

            FB.API("/me?fields=name", HttpMethod.GET, (_result) => 
            {
                gotName = true;
                // Check for errors.
                if (_result.Error == null)
                    m_NameText.text = _result.ResultDictionary["name"].ToString();
                if (gotPicture && onComplete != null) onComplete();
            });

            FB.API("/me/picture?type=square&type=normal&redirect=0", HttpMethod.GET, _result =>
            {
                gotPicture = true;
                // Check for errors.
                if (_result.Error == null)
                {
                    object sender = new object();
                    // The picture request asks for JSON rather than a redirect, so the response
                    // carries data.url, which is then loaded through the cache.
                    string url = ((IDictionary<string, object>)_result.ResultDictionary["data"])["url"].ToString();
                    CachingManager.instance.LoadImageFromCacheOrWeb(url, sender, (_tex, _sender) =>
                    {
                        m_UserPictureObject.GetComponent<Renderer>().material.SetTexture("_MainTex", _tex);
                        if (gotName && onComplete != null) onComplete();
                    }, (_obj) =>
                    {
                        if (gotName && onComplete != null) onComplete();
                    });
                }
            });
        }
        
        void onShareCheckBoxToggle()
        {
            m_ShouldShareToFacebook = !m_ShouldShareToFacebook;
            m_ShareCheckBoxToggleSprite.gameObject.SetActive(m_ShouldShareToFacebook);
        }

        void facebookShareFeed(FacebookDelegate<IShareResult> callback)
        {
            // The shared link carries the win amount as a query value; the callback receives the
            // share outcome.
            FB.ShareLink(new Uri("https://share.example/facebook/og.php?type=luckycall&win=" + m_WinAmount), null, null, null, callback);
        }

        /// <summary>
        /// Without sharing, the reward is marked pending at once. With sharing, the share option is
        /// first turned off, so a retry after a cancelled or failed share collects without sharing;
        /// then it shares directly when logged in, or logs in first. A failed login or share only
        /// re-enables the button, and only a completed share sets didShare.
        /// </summary>
        void onCollectClick()
        {
            if (m_ShouldShareToFacebook)
            {
                onShareCheckBoxToggle();

                if (FacebookManager.instance.isLoggedIn())
                {
                    facebookShareFeed(_result => 
                    {
                        if (_result.Cancelled || _result.Error != null)
                        {
                            m_CollectBtn.enabled = true;
                        }
                        else
                        {
                            m_PendingUserCollect = true;
                            didShare = true;
                        }
                    });
                }
                else
                {
                    FacebookManager.instance.login(m_Player, () =>
                    {
                        m_CollectBtn.gameObject.SetActive(true);
                        facebookShareFeed(_result =>
                        {
                            if (_result.Cancelled || _result.Error != null)
                            {
                                m_CollectBtn.enabled = true;
                            }
                            else
                            {
                                m_PendingUserCollect = true;
                                didShare = true;
                            }
                        });
                    }, result => 
                    {
                        m_CollectBtn.enabled = true;
                    });
                }
            }
            else
            {
                m_PendingUserCollect = true;
            }
        }

        IEnumerator takeScreenShotRoutine(Action<Texture2D> onEnd)
        {
            // Waiting for the end of the frame lets ReadPixels copy the fully rendered frame;
            // Apply uploads the copied pixels before the texture goes to onEnd.
            yield return new WaitForEndOfFrame();

            Texture2D screenTexture = new Texture2D(UnityEngine.Screen.width, UnityEngine.Screen.height, TextureFormat.RGB24, true);
            screenTexture.ReadPixels(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), 0, 0);
            screenTexture.Apply();

            onEnd(screenTexture);
        }

        IEnumerator wait(float seconds, Action then)
        {
            yield return new WaitForSeconds(seconds);
            then();
        }
        #endregion

        /// <summary>
        /// Timeline from Start: 7.5 s intro, then up to 5 s for the answer, then 6 s before collect
        /// is enabled, so collecting becomes possible between 13.5 and 18.5 s; after collection, 2
        /// s pass before the close.
        /// </summary>
        IEnumerator mainRoutine()
        {
            m_Animator.gameObject.SetActive(true);
            SoundManager.sharedManager().stopSpinSound();
            m_BackgroundSoundSource = SoundManager.sharedManager().PlayEffectLooped(m_EventSound);
            
            yield return new WaitForSeconds(7.5f);

            bool waitUserClick = true;
            // The answer click and the 5-second timer clear the same flag, so whichever comes
            // first ends the polling loop below and the later one has no further effect.
            m_AnswerBtn.OnClick += ()=> { waitUserClick = false; };
            StartCoroutine(wait(5.0f, ()=> { waitUserClick = false; }));

            while (waitUserClick) { yield return null; }
            m_AnswerBtn.gameObject.SetActive(false);
            m_Animator.SetTrigger("UserClick");

            yield return new WaitForSeconds(6.0f);
            m_CollectBtn.enabled = true;

            // Polls once per frame until onCollectClick, directly or after a successful share,
            // marks the reward as pending.
            while (!m_PendingUserCollect) { yield return null; }
            // The analytics event records the coin amount and whether a share completed before the
            // coin effect starts.
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(EVENT_REPORT, new Dictionary<string, string> {
                { "coin_reward",    m_WinAmount.ToString() },
                { "did_share", didShare.ToString() }
            });
            Tools.ShootCoinsAt(m_CollectBtn.transform.position, m_CoinShootTarget.position, 2f, 10, this);
            m_Animator.SetTrigger("UserCollect");

            yield return new WaitForSeconds(2.0f);

            m_Screen.Close();
        }

        void onAnswerClick()
        {
        }

        void OnDestroy()
        {
            // Stops the looped event sound started in mainRoutine and resumes the spin sound that
            // was stopped there.
            SoundManager.sharedManager().StopEffectLooped(m_BackgroundSoundSource);
            SoundManager.sharedManager().playSpinSound();
        }
    }
}
