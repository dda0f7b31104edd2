/*
 * Represents a news stand promotion that opens a slot machine when clicked. The constructor wires
 * onClick and subscribes to the lobby GUI's download progress and completion events. loadData
 * fills the image URL, promo id and target machine from JSON. SetItem supplies the news stand item
 * the promotion is shown on. Progress events for that machine create a download layer under the
 * item, lock swiping and update the layer; completion finishes the layer and unlocks swiping.
 * OnDestroy removes the event subscriptions.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class PNSOpenMachinePromotion : IPNSPromotionData
	{
		#region Public Properties
		private PandaSlotsLobbyGUI gui;
		private SwipeAnimationComponent animationComponent;
		private PandaNewsStandItem myItem;
		private GameObject downloadLayerPrefab;

		private PandaSlotsLobbyStageDownloadLayer stageDownloadLayer;

		/// <summary>
		/// The GUI events hold references to this object until OnDestroy unsubscribes, so OnDestroy
		/// must be called when the promotion is discarded.
		/// </summary>
		public PNSOpenMachinePromotion (PandaSlotsLobbyGUI gui, SwipeAnimationComponent animationComponent, GameObject downloadLayerPrefab)
		{
			this.gui = gui;
			this.animationComponent = animationComponent;
			onClick = OnPromotionItemClick;
			gui.OnDownloadProgressChange += Gui_OnProgressChange;
			gui.OnDownloadComplete += Gui_OnDownloadComplete;
			this.downloadLayerPrefab = downloadLayerPrefab;
		}

		public Texture2D texture
		{
			get;
			set;
		}
		
		public string imgurl
		{
			get;
			set;
		}

		public Action onClick
		{
			get;
			set;
		}

		/// <summary>
		/// Returns "N/A" until loadData reads a promoid.
		/// </summary>
		public string promoID {
			get {
				return m_PromoId;
			}
		}

		/// <summary>
		/// Null until loadData reads "machine". Both download handlers compare incoming machine
		/// names against it.
		/// </summary>
		public string machineToLoad
		{
			get;
			private set;
		}

		/// <summary>
		/// Must be called before downloading starts for a layer to appear. Until then myItem is
		/// null and progress events create nothing.
		/// </summary>
		public void SetItem (GameObject item)
		{
			myItem = item.GetComponent<PandaNewsStandItem>();
		}

		/// <summary>
		/// Acts only if a progress event already created the layer. A completion that arrives with
		/// no prior progress changes nothing.
		/// </summary>
		void Gui_OnDownloadComplete (string machineName, bool isDownloadComplete)
		{
			if(machineName == machineToLoad && stageDownloadLayer != null)
			{
				stageDownloadLayer.FinishDownloadSequence ();
				myItem.lockOnSwipe = false;
			}
		}

		void Gui_OnProgressChange (string machineName, float progress)
		{
			if(machineName == machineToLoad)
			{
				// The layer is created at most once: only while none exists, the item is set, and
				// progress is above 0. A first event at progress 0 is skipped.
				if(stageDownloadLayer == null && myItem != null && 0 < progress)
				{
					GameObject loader = MonoBehaviour.Instantiate(downloadLayerPrefab) as GameObject;
					loader.transform.parent = myItem.transform;
					// Parents the loader to the item and offsets it -1.01 on z from the item's
					// origin.
					loader.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1.01f);
					stageDownloadLayer = loader.GetComponent<PandaSlotsLobbyStageDownloadLayer>();
				}

				if(stageDownloadLayer != null)
				{
					// Swiping stays locked while the download runs and is released in
					// Gui_OnDownloadComplete.
					myItem.lockOnSwipe = true;
					stageDownloadLayer.SetProgress (progress);
				}
			}
		}

		/// <summary>
		/// Asks the GUI to open machineToLoad, then reports the promo id, type and machine name.
		/// The promo id is "N/A" if loadData never set it.
		/// </summary>
		void OnPromotionItemClick() 
		{
			gui.OnMachinePress(machineToLoad);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("PNS_ACTION", new System.Collections.Generic.Dictionary<string, string>()
			{ 
				{ "saleid", m_PromoId },
				{ "type", promotionType },
				{ "stage_entered", machineToLoad }
			});
		}

		/// <summary>
		/// With no imgurl it only logs, so no callback fires. A loaded texture is kept for later
		/// calls.
		/// </summary>
		public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
		{
			if(imgurl != null)
			{
				if(texture != null)
				{
					onLoad(texture);
				}
				else
				{
					CachingManager.instance.LoadImageFromCacheOrWeb(imgurl, this, 
					(Texture2D _texture, object sender)=>
					{
						texture = _texture;
						onLoad(_texture);
					},(object sender)=>
					{
						onLoadFailed();
					});
				}
			}
			else
			{
				LogManager.sharedManager.LogError(promotionName + " is not ready to display!!");
			}
		}
		
		/// <summary>
		/// All three string fields, imgurl, promoid and machine, are required. Fields found before
		/// a missing one keep their new values, and the result is only logged.
		/// </summary>
		public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
		{
			bool success = true;
			
			if (data)
			{
				if (data.hasFieldOfType("imgurl", JSONObject.Type.STRING) == true)
					imgurl = data.GetField("imgurl").str;
				else
					success = false;

				if (data.hasFieldOfType("promoid", JSONObject.Type.STRING) == true)
					m_PromoId = data.GetField("promoid").str;
				else
					success = false;

				if (data.hasFieldOfType("machine", JSONObject.Type.STRING) == true)
					machineToLoad = data.GetField("machine").str;
				else
					success = false;
			}
			else
			{
				success = false;
			}
			
			if (success == false)
			{
				LogManager.instance.LogError(promotionType + ": failed to pass validation");
				return;
			}
			
			LogManager.instance.Log("Succesfully got " + promotionType);
		}
		
		public bool isReadyToDisplay
		{
			get
			{
				bool isReady = (imgurl != null) && (CachingManager.instance.hasImageInCache(imgurl) || texture != null);
				return isReady;
			}
		}
		
		public string promotionType
		{
			get
			{
				return "pns_open_machine";
			}
		}
		
		public string prefabName
		{
			get
			{
				return null;
			}
		}
		
		public string promotionName 
		{
			get 
			{
				return "Panda News Stand Open Machine Promotion";
			}
		}
		
		public string[] visualIndicationTags
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The default value is also what analytics receives when no promoid was loaded.
		/// </summary>
		private string m_PromoId = "N/A";

		#endregion

		#region IDisposable implementation

		/// <summary>
		/// Must be paired with the constructor's subscriptions. Otherwise the GUI keeps calling
		/// these handlers on a discarded promotion.
		/// </summary>
		public void OnDestroy ()
		{
			gui.OnDownloadProgressChange -= Gui_OnProgressChange;
			gui.OnDownloadComplete -= Gui_OnDownloadComplete;
		}

		#endregion
	}
}
