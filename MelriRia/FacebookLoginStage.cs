/*
 * Runs the Facebook connect prompt and closes into the next stage with a reward value. setPlayer
 * subscribes to FacebookManager events and calls updateLoginScreen, which either closes at once
 * when the player is already connected or shows one of two connect buttons. Later closes with
 * reward 0, and a successful login from the connect button closes with the reward worked out when
 * the button was pressed. Every close goes through delayFrame and closeStage, which stores
 * FacebookStageData as pending data for the target bundle before replacing the stage. OnDestroy
 * removes the event subscriptions.
 */
using MelriRia;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
public class FacebookLoginStage : AbstractStage
{
    public string STAGE_NAME = "facebookloginstage";

    [Header("Index in GameConfig.AssetBundles of the Stage to open on close")]
    public int m_AssetBundleIndex = 0;

    [Space(height: 10f)]
    public GameObject m_ConnectRibbonButtonObj;

    public GameObject m_ConnectCleanButtonObj;

    public GameObject m_LaterButtonObj;

    public GameObject m_ConnectTextObj;

    private tk2dUIItem m_ConnectButton;

    private tk2dUIItem m_LaterButton;

    private TMPro.TextMeshPro m_ConnectText;

    private Player m_Player;

    /// <summary>
    /// Set once ConnectButton_OnClick has unsubscribed onFBLogIn, so OnDestroy does not unsubscribe
    /// it a second time.
    /// </summary>
    private bool wasListenerRemoved;

    #region implemented abstract members of AbstractStage
    public override void open(System.Action onCompletion)
    {

    }

    public override void close(System.Action onCompletion)
    {

    }

    #endregion

    void Awake()
    {       
        m_LaterButton = m_LaterButtonObj.GetComponent<tk2dUIItem>();
        m_ConnectText = (TMPro.TextMeshPro)m_ConnectTextObj.GetComponent(typeof(TMPro.TextMeshPro));

        m_LaterButton.OnClick += LaterButton_OnClick;      

        AdManager.instance.startTransition();
        AdManager.instance.disableAds();
    }


    private void LaterButton_OnClick()
    {
        StartCoroutine(delayFrame(() =>
            {
                closeStage(0);
            }));
    }


    private void ConnectButton_OnClick()
    {
        // Dropping the generic login listener first means a login started here closes the stage
        // only through the success callback below, with the computed reward, and not also through
        // onFBLogIn with 0.
        FacebookManager.instance.OnLogIn -= onFBLogIn;
        wasListenerRemoved = true;

        //added for analytics reporting
        Dictionary<string, string> parameters = new Dictionary<string, string>{
            {"placement", "LOGIN_SCREEN"}
        };

        // A player who has connected before gets 0; only a first connect asks GameConfig for a
        // reward.
        long reward = 0;

        if (!m_Player.didConnectToFB())
        {
            reward = GameConfig.data.getFBConnectRewardForPlayer(m_Player);
            AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_PRESSED, parameters);
        }       
    
        FacebookManager.instance.login(m_Player, delegate {
            
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("FACEBOOK_LOGIN", parameters);
            StartCoroutine(delayFrame(() =>
                {
                    closeStage(reward);
                }));
            
            },
            delegate(Facebook.Unity.IResult result)
            { 
               // On failure the stage stays open, and only the failure event is reported.
               AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_FAILED, parameters);
            },
            true
        );
    }

    #region implemented abstract members of AbstractStage

    public override void setPlayer(Player player)
    {
        m_Player = player;				      

        FacebookManager.instance.OnLogIn += onFBLogIn;

        FacebookManager.instance.onDidConnectFacebookRequestAnswer += onFBUpdateDidConnectState;
       
        updateLoginScreen();	
    }


    #endregion

    private void onFBUpdateDidConnectState(Player player)
    {
        m_Player = player;

        updateLoginScreen();
    }


    private void updateLoginScreen()
    {
        // Unhooking the previous button first stops repeated calls, from setPlayer and from each
        // didConnect answer, from stacking handlers or leaving a hidden button wired.
        if (m_ConnectButton != null)
        {
            m_ConnectButton.OnClick -= ConnectButton_OnClick;
        }

        if (FacebookManager.instance.isLoggedIn() || m_Player.isConnectedToFB())
        {
            StartCoroutine(delayFrame(() =>
                {
                    closeStage(0);	
                }));
            
        }
        else
        {
            m_ConnectTextObj.SetActive(true);
            m_LaterButtonObj.SetActive(true);
        
            // A player who connected before but is not connected now sees the plain button and the
            // bonuses text. A player who never connected sees the ribbon button and the gift text
            // in a larger font, and a promotion-displayed event is reported each time this branch
            // runs.
            if (m_Player.didConnectToFB())
            {
                m_ConnectRibbonButtonObj.SetActive(false);
                m_ConnectCleanButtonObj.SetActive(true);

                m_ConnectButton = m_ConnectCleanButtonObj.GetComponent<tk2dUIItem>();                    
                m_ConnectText.text = "CONNECT TO FACEBOOK FOR EXCLUSIVE BONUSES AND MORE!";
                m_ConnectText.fontSize = 260;
            }
            else
            {
                //added for analytics reporting purposes
                Dictionary<string, string> parameters = new Dictionary<string, string>(){
                    {"placement", "LOGIN_SCREEN"}
                };                    
                AnalyticsManager.sharedManager().reportEventWithStandardParameters("FACEBOOK_CONNECT_REWARD_PROMOTION_DISPLAYED", parameters);
                    
                m_ConnectCleanButtonObj.SetActive(false);
                m_ConnectRibbonButtonObj.SetActive(true);
                
                m_ConnectButton = m_ConnectRibbonButtonObj.GetComponent<tk2dUIItem>();
                m_ConnectText.text = "CONNECT TO ENJOY YOUR FREE GIFT!";
                m_ConnectText.fontSize = 340;
            }

            m_ConnectButton.OnClick += ConnectButton_OnClick;           
        }                   
    }


    /// <summary>
    /// Runs the action after WaitForEndOfFrame, so the stage is replaced at the end of the current
    /// frame and not inside the click or event callback that asked for it.
    /// </summary>
    private IEnumerator delayFrame(System.Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }


    public override string getStageName()
    {
        return STAGE_NAME;
    }


    private void onFBLogIn()
    {
        StartCoroutine(delayFrame(() =>
            {
                closeStage(0);	
            }));
    }


    private void closeStage(long reward)
    {
        // The pending data is registered under the same bundle name before ReplaceStage, so the
        // next stage can pick it up; from the Later button the reward carried is 0.
        string nextStageBundle = GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS[m_AssetBundleIndex].name;
        FacebookStageData facebookStageData = new FacebookStageData(reward);
        
        AppEnvironment.instance.setPendingStageData(
            nextStageBundle, 
            facebookStageData
            );

        AppEnvironment.instance.ReplaceStage(nextStageBundle, StageOpenTriggerType.OnApplicationLaunch);
    }


    private void OnDestroy()
    {
        if (m_ConnectButton != null)
        {
            m_ConnectButton.OnClick -= ConnectButton_OnClick;
        }

        m_LaterButton.OnClick -= LaterButton_OnClick;

        FacebookManager.instance.onDidConnectFacebookRequestAnswer -= onFBUpdateDidConnectState;

        if (!wasListenerRemoved)
        {
            FacebookManager.instance.OnLogIn -= onFBLogIn;
        }
    }
}
}
