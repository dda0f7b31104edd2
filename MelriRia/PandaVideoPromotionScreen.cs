/*
 * Shows a screen that offers a video ad in exchange for a reward. Create loads the prefab by name,
 * instantiates it and hands it the pending ad request. Start then shows the coin reward and
 * reports an open event with both the coin and gem rewards. A click on the play button passes the
 * same request to AdManager and closes the screen.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia{
		[RequireComponent(typeof(MelriRia.Screen))]

	public class PandaVideoPromotionScreen : MonoBehaviour{

		public static PandaVideoPromotionScreen Create(AdManager.VideoAdRequest pendingVideoAdRequest, string requestTag){
			GameObject prefab=ResourceManager.sharedManager.LoadPrefab(PandaVideoPromotionScreen.PREFAB_NAME,requestTag);
			GameObject screenObject=GameObject.Instantiate(prefab) as GameObject;
			PandaVideoPromotionScreen screen=screenObject.GetComponent<PandaVideoPromotionScreen>();
			// The request is set right after instantiation, and Start runs on a later frame, so
			// the rewards are in place before Start reads them.
			screen.m_PendingVideoAdRequest=pendingVideoAdRequest;
			return screen;
		}

		public const string PREFAB_NAME="PandaVideoScreen";

		private const string REPROT_SCREEN_OPEN="VIDEO_SCREEN_OPEN";

		private AdManager.VideoAdRequest m_PendingVideoAdRequest;

		private Screen m_Screen;

		[SerializeField]
		private GameObject m_CoinRewardTextObject;
		private ITextComponent m_CoinRewardText;

		[SerializeField]
		private tk2dUIItem m_VideoPlayBtn;

		void Awake () { 
			m_Screen=this.GetComponent<Screen>();
			// Awake resolves the text component from the serialized object, and Awake always runs
			// before Start, which writes to that component.
			m_CoinRewardText=this.m_CoinRewardTextObject.GetComponent<ITextComponent>();
		}

		void Start () { 
			m_CoinRewardText.text=Tools.getNumericFormatString(m_PendingVideoAdRequest.coinReward);
			this.m_VideoPlayBtn.OnClick+=this.onVideoBtnClick;
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(PandaVideoPromotionScreen.REPROT_SCREEN_OPEN,new Dictionary<string, string>(){
				{"coin_reward",this.m_PendingVideoAdRequest.coinReward.ToString()}
				,{"gem_reward",this.m_PendingVideoAdRequest.gemReward.ToString()}
			});
		}

		void onVideoBtnClick(){
			AdManager.instance.showVideoAd(m_PendingVideoAdRequest);
			m_Screen.Close();
		}

		void Destroy(){
			this.m_VideoPlayBtn.OnClick-=this.onVideoBtnClick;
		}
		
	}

}
