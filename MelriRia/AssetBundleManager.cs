/*
 * Manages asset bundles as a lazily created singleton component. It decides from the configured
 * version, Unity's cache and a version stored in player preferences whether a bundle must be
 * fetched, asks the server for a download URL, loads the bundle through the WWW cache and keeps
 * each loaded bundle in memory while at least one holder key references it. A request for a bundle
 * that is already loading joins that bundle's AssetBundleDownloadProcess, whose events fan
 * progress and completion out to every subscriber. Stage downloads walk a stage's required bundles
 * one after another and turn per-bundle progress into overall stage progress. Bundles flagged for
 * preloading are fetched one at a time shortly after Start and then released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Collects everyone waiting on one in-flight bundle load: extra holder keys and progress and
	/// completion subscribers are added while the coroutine runs, and loadAssetBundle copies the
	/// keys into the AssetBundleHolder when the bundle finishes.
	/// </summary>
	public class AssetBundleDownloadProcess 
	{
		public string assetBundleName;
		public event System.Action<string, float> reportProgress = null;
		public event System.Action<string,  AssetBundleManager.DownloadCompletionInfo> OnDownloadComplete = null;
		List<string> HolderKeys = new List<string>();

		public AssetBundleDownloadProcess(string bundleName)
		{
			assetBundleName = bundleName;
		}

		/// <summary>
		/// Ignores duplicates, so each caller key is counted once when it is copied into the
		/// holder.
		/// </summary>
		public void AddHolderKey(string HolderKey)
		{
			if(! HolderKeys.Contains(HolderKey))
				HolderKeys.Add(HolderKey);
		}

		public List<string> getHolderKeys()
		{
			return HolderKeys;
		}

		public void setProgress(float progress)
		{
			if(reportProgress != null)
				reportProgress(assetBundleName, progress);
		}

		/// <summary>
		/// Builds a failure result and fires OnDownloadComplete; stageName stays null because a
		/// single bundle report carries no stage.
		/// </summary>
		public void reportFailure(bool isLocalDownload)
		{
			AssetBundleManager.DownloadCompletionInfo completionInfo = new AssetBundleManager.DownloadCompletionInfo();

			completionInfo.bundleName = assetBundleName;
			completionInfo.localDownload = isLocalDownload;
			completionInfo.result = AssetBundleManager.DownloadCompletionResult.DownloadFailed;

			setCompletionStatus(completionInfo);
		}

		public void reportSuccess(bool isLocalDownload)
		{
			AssetBundleManager.DownloadCompletionInfo completionInfo = new AssetBundleManager.DownloadCompletionInfo();
			
			completionInfo.bundleName = assetBundleName;
			completionInfo.localDownload = isLocalDownload;
			completionInfo.result = AssetBundleManager.DownloadCompletionResult.DownloadSucceeded;

			setCompletionStatus(completionInfo);
		}

		public void setCompletionStatus(AssetBundleManager.DownloadCompletionInfo info)
		{
			if(OnDownloadComplete != null)
				OnDownloadComplete(assetBundleName, info);
		}
	}

	public class AssetBundleManager : MonoBehaviour 
	{
		/// <summary>
		/// Tracks how far a stage's remote downloads have got: addBundle counts each distinct name
		/// once, removeBundle drops a finished one, and numberOfLoadedRemotes is the difference.
		/// For example, three bundles added and one removed gives numberOfRemoteDownloads 3 and
		/// numberOfLoadedRemotes 1.
		/// </summary>
		public class MultipleDownloadsData
		{
			public int numberOfRemoteDownloads { get; private set; }
			List<string> remoteBundles = new List<string>();	

			public void removeBundle(string name)
			{
				// Removing a name that was never added, such as a local bundle, leaves the counts
				// unchanged.
				remoteBundles.Remove(name);
			}

			public void addBundle(string name)
			{
				if(! remoteBundles.Contains(name))
				{
					remoteBundles.Add(name);
					numberOfRemoteDownloads ++;
				}
			}

			public int numberOfLoadedRemotes 
			{
				get{
					return numberOfRemoteDownloads - remoteBundles.Count;
				}
			}
		}

		/// <summary>
		/// Keeps a loaded bundle together with the set of keys holding it; UnloadAssetBundle
		/// unloads it only when the last key is removed. For example, with keys DEFAULT and
		/// PRELOAD, removing PRELOAD leaves the bundle loaded with HolderCount 1.
		/// </summary>
		public class AssetBundleHolder
		{
			public AssetBundle bundle { get; private set; }

			List<string> HolderKeys = new List<string>();

			public AssetBundleHolder(AssetBundle assetBundle, string holderKey)
			{
				AddHolderKey(holderKey);
				this.bundle = assetBundle;
			}

			public int HolderCount
			{
				get{
					return HolderKeys.Count;
				}
			}

			public void AddHolderKey(string holderKey)
			{
				if(! HolderKeys.Contains(holderKey))
					HolderKeys.Add(holderKey);
			}

			public void RemoveHolderKey(string holderKey)
			{
				HolderKeys.Remove(holderKey);
			}
		}

		public enum DownloadCompletionResult
		{
			DownloadSucceeded = 0,
			DownloadFailed = 1
		}

		/// <summary>
		/// stageName is set only for completions reported by the stage download chain;
		/// single-bundle reports leave it null.
		/// </summary>
		public struct DownloadCompletionInfo
		{
			public string bundleName;
			public string stageName;
			public bool localDownload;
			public DownloadCompletionResult result;
		}


		/// <summary>
		/// Must match the "DEFAULT" default parameter values of UnloadAssetBundle and
		/// UnloadAssetBundleDelay, so callers that omit the key release the same hold.
		/// </summary>
		readonly string DEFAULT_HOLDER_KEY = "DEFAULT";

		/// <summary>
		/// One entry per bundle whose load is in flight; its presence is what makes a second
		/// request join the existing process instead of starting another load. Entries are removed
		/// when a load fails or finishes.
		/// </summary>
		private Dictionary<string, AssetBundleDownloadProcess > currentlyLoadingProcess = new Dictionary<string,  AssetBundleDownloadProcess>();

		/// <summary>
		/// Bundles in memory keyed by name, each with the holder keys that keep it loaded.
		/// </summary>
		public Dictionary<string, AssetBundleHolder> loadedAssetBundles = new Dictionary<string, AssetBundleHolder>();

		public event System.Action<string, float> onDownloadProgressChange = null;
		public event System.Action<string,DownloadCompletionInfo> onDownloadCompleted = null;


		private static AssetBundleManager _instance;
		/// <summary>
		/// Passed to Reporter to build the server request for a download URL, so SetPlayer should
		/// be called before any remote download.
		/// </summary>
		[System.NonSerialized]
		private IPlayer player;
		
		/// <summary>
		/// Set once this component is destroyed; from then on the instance getter no longer creates
		/// a replacement.
		/// </summary>
		public static bool wasDestroyed;
		
		
		public static AssetBundleManager instance
		{
			get
			{
				// After destruction the getter returns the stored reference as it is, which Unity
				// treats as null, instead of creating a new manager.
				if(_instance == null && ! wasDestroyed)
				{
					_instance = Create();
				}
				
				return _instance;
			}
		}
		
		
		static AssetBundleManager Create()
		{
			GameObject go = new GameObject("AssetBundleManager");
			AssetBundleManager assetBundleManager = go.AddComponent<AssetBundleManager>();
			return assetBundleManager;
		}
		
		
		void OnDestroy()
		{
			wasDestroyed = true;
		}
		

		public void SetPlayer(IPlayer player)
		{
			this.player = player;
		}

		#region stage bundle download

		/// <summary>
		/// True when every bundle the stage requires is in memory or has version 0.
		/// </summary>
		public bool isStagesAssetBundleLoaded(StageRequirements requirements)
		{
			return isAssetBundlesLoaded(requirements.getRequiredAssetBundles());
		}

		bool isAssetBundlesLoaded(List<string> assetBundles)
		{
			foreach(string bundle in assetBundles)
			{
				if(! isAssetBundleLoaded(bundle))
					return false;
			}

			return true;
		}


		/// <summary>
		/// Loads each required streaming bundle and releases the DEFAULT hold as soon as it
		/// succeeds, so the bundle stays in memory only if another holder key still references it;
		/// progress and failure are ignored.
		/// </summary>
		public void DownloadRequiredStreamingBundles(StageRequirements requirements)
		{
			string[] requiredStreaming =  requirements.requiredStreamingAssetBundles;
			
			foreach(string reqBundle in requiredStreaming) 
			{
				// Copies the loop variable so each completion lambda captures its own bundle name;
				// older C# compilers share one foreach variable across iterations.
				string _reqBundle = reqBundle;
				
				DownloadAssetBundle(reqBundle, 
				                    (_prog)=>{},
				                    ()=>
				                    {
					                    UnloadAssetBundle(_reqBundle, DEFAULT_HOLDER_KEY);
				                    }, 
				                    ()=>{}
				                    );
			}
		}
		#endregion


		#region preload
		/// <summary>
		/// Preload queue: the head is the bundle being preloaded, and OnComplete drops it before
		/// starting the next one.
		/// </summary>
		List<AssetBundleConfiguration> bundlesToPreload;
		void Start()
		{
			StartCoroutine(StartPreload());
		}
		
		/// <summary>
		/// Waits one second, collects the configurations with preload set and starts only the
		/// first; the rest follow one at a time through OnComplete.
		/// </summary>
		IEnumerator StartPreload()
		{
			yield return new WaitForSeconds(1f);
			
			bundlesToPreload = GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS.FindAll((match)=>match.preload);
			
			if(0 < bundlesToPreload.Count)
			{
				AssetBundleConfiguration config = bundlesToPreload[0];
				PreloadBundle(config.name);
			}
		}

		/// <summary>
		/// Loads the bundle under the PRELOAD key and releases that key when the load ends, on
		/// success or failure, then moves on; if needToDownloadAssetBundle says no download is
		/// needed, it skips straight to the next bundle.
		/// </summary>
		private void PreloadBundle(string perloadBundleName)
		{
			string PRELOAD_KEY = "PRELOAD";
			
			if(needToDownloadAssetBundle(perloadBundleName))
			{
				DownloadAssetBundle(perloadBundleName, PRELOAD_KEY, 
				                    (bunldeName, progress) => {},
				                    (bundleName, info)=>
				                    {
					                    UnloadAssetBundle(bundleName, PRELOAD_KEY);

										OnComplete();
				                    }
				                    );	
			}
			else
			{
				OnComplete();
			}
		}
		
		/// <summary>
		/// Called by loadAssetBundle on success, before subscribers are notified.
		/// </summary>
		void ProcessBundle(AssetBundle bundle, string bundleName, bool localDownload)
		{
			ResourceManager.sharedManager.ProcessDownloadedBundle(bundle, bundleName, localDownload);
		}
		
		void OnComplete()
		{
			// Removes the finished head; the guard keeps an empty queue from throwing.
			if(0 < bundlesToPreload.Count)
				bundlesToPreload.RemoveAt(0);

			if(0 < bundlesToPreload.Count)
			{
				AssetBundleConfiguration config = bundlesToPreload[0];
				PreloadBundle(config.name);
			}
		}

		#endregion

		/// <summary>
		/// Version 0 marks a bundle that needs no download, so it counts as loaded even when it is
		/// absent from loadedAssetBundles.
		/// </summary>
		public bool isAssetBundleLoaded(string bundleName)
		{
			AssetBundleConfiguration abConfig = getAssetBundleConfigurations(bundleName);
			
			if(0 < abConfig.getVersion() && ! loadedAssetBundles.ContainsKey(bundleName))
				return false;
			
			return true;
		}
		
		/// <summary>
		/// Linear search of GameConfig by name; logs an error and returns null when no
		/// configuration matches.
		/// </summary>
		public AssetBundleConfiguration getAssetBundleConfigurations(string bundleName)
		{
			foreach(AssetBundleConfiguration config in GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS)
			{
				if(config.name == bundleName)
				{
					return config;
				}
			}
			
			LogManager.sharedManager.LogError("could not find asset bundle configuration for requestd bundle:" + bundleName);
			return null;
		}

		public bool needToDownloadStage(StageRequirements requirement)
		{
			foreach(string bundleName in requirement.getRequiredAssetBundles())
			{
				if(needToDownloadAssetBundle(bundleName))
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// A download is needed when the configured version is nonzero and either Unity's cache
		/// lacks that version of name.unity3d or the stored version differs. For example,
		/// configured version 3 with stored version 2 needs a download even if version 3 is cached;
		/// with no stored key the stored version counts as 0.
		/// </summary>
		public bool needToDownloadAssetBundle(string assetBundleName)
		{
			AssetBundleConfiguration bundle = getAssetBundleConfigurations(assetBundleName);
			
			if(bundle.getVersion() == 0) //no version, no need to download. this is a local assest bundle 
				return false;

			int currentlyCachedVersion = 0;

			
			// This is the same key that loadAssetBundle writes after a successful load.
			if(PlayerPreferencesWriter.HasKey(assetBundleName + "Version"))
			{
				currentlyCachedVersion = PlayerPreferencesWriter.GetInt(assetBundleName + "Version");
			}

			bool needToDownload = (!(Caching.IsVersionCached(assetBundleName + ".unity3d", bundle.getVersion())) || currentlyCachedVersion != bundle.getVersion());

			return needToDownload;
		}


		#region Download a stage Requirements
		/// <summary>
		/// Downloads the asset bundles for stage.
		/// </summary>
		/// <param name="requirements">Requirements.</param>
		public void DownloadAssetBundlesForStage(StageRequirements requirements)
		{
			// The stage starts as local only when none of its bundles needs a download; each
			// loaded bundle's localDownload flag is then ANDed in along the chain.
			startDownloadForBundleInStage(requirements, 0, !needToDownloadStage(requirements), null);
		}

		public void DownloadAssetBundlesForStage(StageRequirements requirements, System.Action<string, DownloadCompletionInfo> OnComplete)
		{
			startDownloadForBundleInStage(requirements, 0, !needToDownloadStage(requirements), OnComplete);
		}
		
		/// <summary>
		/// Counts the stage's bundles that need a remote download before the chain starts, so
		/// progress can be scaled across them.
		/// </summary>
		void startDownloadForBundleInStage(StageRequirements requirements, int bundleIndex, bool isLocalDownload, System.Action<string, DownloadCompletionInfo> OnComplete)
		{
			MultipleDownloadsData downloadData = new MultipleDownloadsData();

			foreach(string bundleName in requirements.getRequiredAssetBundles())
			{
				if(needToDownloadAssetBundle(bundleName))
				{
					downloadData.addBundle(bundleName);
				}
			}
			
			startDownloadForBundleInStage(requirements, downloadData, bundleIndex, isLocalDownload, OnComplete);
		}

		/// <summary>
		/// Loads the required bundle at bundleIndex and, on success, recurses with the next index;
		/// past the end it reports stage success. A failed bundle ends the chain and reports the
		/// failure with the stage name. Bundles already in memory complete synchronously, so the
		/// recursion can pass through several bundles within one call.
		/// </summary>
		void startDownloadForBundleInStage(StageRequirements requirements, MultipleDownloadsData downloadData, int bundleIndex, bool isLocalDownload, System.Action<string, DownloadCompletionInfo> OnComplete)
		{
			if(bundleIndex < requirements.getRequiredAssetBundles().Count)
			{
				string requiredBundleName = requirements.getRequiredAssetBundles()[bundleIndex];
				
				DownloadAssetBundle(requiredBundleName, DEFAULT_HOLDER_KEY, 
				                    (bundleName, progress) => 
				                    {
											// Spreads one bundle's progress over the remote count,
											// which is at least 1. For example, with 3 remote
											// bundles, 1 already done and this one at 0.5, stage
											// progress is 1/3 + 0.5/3 = 0.5.
											int totalDownloads = 1;

											if(1 < downloadData.numberOfRemoteDownloads)
												totalDownloads = downloadData.numberOfRemoteDownloads;

											float curprogress = (float)downloadData.numberOfLoadedRemotes/(float)totalDownloads  + progress/totalDownloads;

											if(onDownloadProgressChange != null)
											{
												onDownloadProgressChange(requirements.stageName, curprogress);
											}
									},
				                    (bundleName, info)=>
				                    {
											if(info.result == DownloadCompletionResult.DownloadFailed)
											{
												info.stageName = requirements.stageName;
												if(onDownloadCompleted != null)
												{
													onDownloadCompleted(requirements.stageName, info);
												}
												
												if(OnComplete != null)
													OnComplete(requirements.stageName, info);
											}
											else
											{
												int nextBundelIndex = requirements.getRequiredAssetBundles().IndexOf(bundleName) + 1;
												// Removing the finished name advances
												// numberOfLoadedRemotes for the progress formula;
												// local bundles are not in the list and change
												// nothing.
												downloadData.removeBundle(bundleName);
												startDownloadForBundleInStage(requirements, downloadData, nextBundelIndex, isLocalDownload && info.localDownload, OnComplete);
											}
				                    } 
				                   );
			}
			else
			{
				// Reached once all bundles are done; the combined flag is true only when no bundle
				// in the chain was downloaded remotely.
				DownloadCompletionInfo info = new DownloadCompletionInfo();
				info.stageName = requirements.stageName;
				info.result = DownloadCompletionResult.DownloadSucceeded;
				info.localDownload = isLocalDownload;

				if(onDownloadCompleted != null)
				{
					onDownloadCompleted(requirements.stageName, info);
				}

				if(OnComplete != null)
					OnComplete(requirements.stageName, info);
			}
		}
		#endregion


		/// <summary>
		/// Adds a hold only to a bundle already in memory; for a bundle that is not loaded it does
		/// nothing.
		/// </summary>
		public void HoldLoadedBundle(string bundle_name, string holder_key)
		{
			if(loadedAssetBundles.ContainsKey(bundle_name))
			{
				loadedAssetBundles[bundle_name].AddHolderKey(holder_key);
			}
		}


		/// <summary>
		/// Unlike UnloadAssetBundle, this removes the key without unloading the bundle, even when
		/// no key remains.
		/// </summary>
		public void ReleaseLoadedBundle(string bundle_name, string holder_key)
		{
			if(loadedAssetBundles.ContainsKey(bundle_name))
			{
				loadedAssetBundles[bundle_name].RemoveHolderKey(holder_key);
			}
		}
		
		
		#region simple download and unload bundle
		
		public void DownloadAssetBundle(string bundleName, System.Action<float> onProgress, System.Action onDownloadComplete, System.Action onDownloadFailed)
		{
			DownloadAssetBundle(bundleName, DEFAULT_HOLDER_KEY, onProgress, onDownloadComplete, onDownloadFailed);
		}
		
		/// <summary>
		/// Adapts simple callbacks to the per-process events and fires them only for the named
		/// bundle; the completion callbacks are invoked without a null check, so both must be
		/// non-null.
		/// </summary>
		public void DownloadAssetBundle(string bundleName, string HolderKey, System.Action<float> onProgress, System.Action onDownloadComplete, System.Action onDownloadFailed)
		{
			DownloadAssetBundle(bundleName, HolderKey, ((downloadedBundleName, progress)=>  
			                {
				if(onProgress != null)
					onProgress(progress);
			}), (downloadedBundleName, completionInfo)=>
			                {
				if(downloadedBundleName == bundleName)
				{
					if(completionInfo.result == DownloadCompletionResult.DownloadSucceeded)
					{
						onDownloadComplete();
					}
					else
					{
						onDownloadFailed();
					}
				}
			});
		}
		
		/// <summary>
		/// Three cases: a load already in flight is joined by adding the key and subscribing; a
		/// loaded bundle gains the key and at once, inside this call, gets progress 1 and a local
		/// success; otherwise a new process is registered and the bundle is either fetched through
		/// a URL from the server or loaded from the cache under its configured version.
		/// </summary>
		void DownloadAssetBundle(string bundleName, string HolderKey,  System.Action<string, float> reportProgress, System.Action<string, DownloadCompletionInfo> OnComplete)
		{
			if(isAssetBundleCurrentlyLoading(bundleName))
			{
				LogManager.sharedManager.Log("Bundle  Already downloading");
				AssetBundleDownloadProcess process = currentlyLoadingProcess[bundleName];
				process.AddHolderKey(HolderKey);
				// Callbacks added here receive progress from the running coroutine only from now
				// on; earlier progress is not replayed.
				process.reportProgress += reportProgress;
				process.OnDownloadComplete += OnComplete;
			}
			else if(isAssetBundleLoaded(bundleName))
			{
				LogManager.sharedManager.Log("Bundle  Already Available");
				HoldLoadedBundle(bundleName, HolderKey);
				reportProgress(bundleName, 1);

				DownloadCompletionInfo info = new DownloadCompletionInfo();
				info.result = DownloadCompletionResult.DownloadSucceeded;
				info.bundleName = bundleName;
				info.localDownload = true;

				OnComplete(bundleName, info);
			}
			else 
			{
				AssetBundleConfiguration assetBundleConfiguration = getAssetBundleConfigurations(bundleName);
				bool isLocal = ! needToDownloadAssetBundle(bundleName);
				AssetBundleDownloadProcess process = new AssetBundleDownloadProcess(bundleName);
				process.reportProgress += reportProgress;
				process.OnDownloadComplete += OnComplete;
				// Registered before any asynchronous work, so requests that arrive meanwhile join
				// this process.
				currentlyLoadingProcess.Add(bundleName, process);

				if(!isLocal)
				{
					if(assetBundleConfiguration.name == bundleName && assetBundleConfiguration.getVersion() != 0)
					{
						// The server receives the bundle name as stage and the configured version
						// as stage_version, and its JSON reply carries the download url.
						Dictionary<string, string> parameters = new Dictionary<string, string>{{"stage", bundleName}};
						
						ServerRequest serverRequest = Reporter.getStandardServerRequestWithParameters(player, parameters);
						
						serverRequest.addField("stage_version", assetBundleConfiguration.getVersion());
						
						serverRequest.sendRequest("getupdates.php", (www)=>
						                     { 
							
												JSONObject jsonData = new JSONObject(www.text);
												
												if(jsonData && jsonData.GetField("url") != null)
												{ 
													string url = jsonData.GetField("url").str;
													LogManager.sharedManager.Log("downloadURL=" + url);
													// Runs RemoveAssetBundleFromCache for each lower
													// version number before loading the current version.
													RemovePreviousAsstBundleVersions(bundleName + ".unity3d", assetBundleConfiguration.getVersion());

													IEnumerator e = loadAssetBundle(url, bundleName, HolderKey, assetBundleConfiguration.getVersion(), false);
													StartCoroutine(e);
												}
												else
												{
													// A reply that does not parse as JSON or has no url
													// fails the process, and the entry is removed so the bundle
													// can be requested again.
													currentlyLoadingProcess[bundleName].reportFailure(false);
													currentlyLoadingProcess.Remove(bundleName);
												}
						                     }, (www)=>
						                     {
													currentlyLoadingProcess[bundleName].reportFailure(false);
													currentlyLoadingProcess.Remove(bundleName);
						                     });
					}
				}
				else
				{
					// Local bundles load from name.unity3d through the WWW cache with
					// localDownload set to true.
					IEnumerator e = loadAssetBundle(bundleName + ".unity3d", bundleName, HolderKey, assetBundleConfiguration.getVersion(), true);
					StartCoroutine(e);
				}
			}
		}
		
		/// <summary>
		/// Releases the DEFAULT hold on each of the old stage's bundles that the new stage does not
		/// also require, so shared bundles keep their hold; if either argument is null it only logs
		/// a warning.
		/// </summary>
		public void unloadOldStageAndKeepNewStage(StageRequirements oldStageRequirements, StageRequirements newStageRequirement)
		{
			if(oldStageRequirements != null && newStageRequirement != null)
			{
				foreach(string bundle in oldStageRequirements.getRequiredAssetBundles())
				{
					bool isBundleAlsoRequiredForNewStage = newStageRequirement.getRequiredAssetBundles().Contains(bundle);
					
					if(! isBundleAlsoRequiredForNewStage)
					{
						UnloadAssetBundle(bundle, DEFAULT_HOLDER_KEY);
					}
				}
			}
			else
			{
				LogManager.sharedManager.LogWarnning((object)"stage requirements were not found for unloading");
			}
		}
		
		public void UnloadAssetBundleDelay(float delay, string bundleName, string HolderKey = "DEFAULT" )
		{
			StartCoroutine(Tools.waitRoutine(delay, ()=>
			                                 {
				UnloadAssetBundle(bundleName, HolderKey);
			}));
		}
		
		/// <summary>
		/// Drops one holder key and unloads the bundle when none remain; Unload(true) also destroys
		/// objects already loaded from the bundle, so nothing from it may still be in use. An
		/// unknown bundle name is ignored.
		/// </summary>
		public void UnloadAssetBundle(string bundleName, string HolderKey = "DEFAULT" )
		{
			LogManager.sharedManager.Log("Unload Bundle:" + bundleName);
			
			if(loadedAssetBundles.ContainsKey(bundleName))
			{
				AssetBundleHolder holder = loadedAssetBundles[bundleName];
				
				holder.RemoveHolderKey(HolderKey);
				
				if(holder.HolderCount == 0)
				{
					holder.bundle.Unload(true);
					loadedAssetBundles.Remove(bundleName);
				}
			}
		}
		
		#endregion
		
		/// <summary>
		/// Loads one bundle through the WWW cache for the registered process, reports progress each
		/// frame and fails a download whose progress has not moved for 30 seconds; on success it
		/// registers the bundle with all collected holder keys and stores its version.
		/// </summary>
		IEnumerator loadAssetBundle(string url,string bundleName, string holderKey, int version, bool localDownload) 
		{		
			
			
			while (!Caching.ready)
				yield return null;

			DownloadCompletionInfo loadedInfo = new DownloadCompletionInfo();
			loadedInfo.bundleName = bundleName;
			loadedInfo.localDownload = localDownload;


			// The caller must register the process under bundleName before starting this
			// coroutine.
			AssetBundleDownloadProcess downloadingProcess = currentlyLoadingProcess[bundleName];

			float currProgress = 0;
			float referenceDownloadProgress = 0;
			float referenceTestPointTime = Time.time;
			float lastProgressLogTime = Time.time;
			bool reportDownloadFailure = false;

			using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
			{
				while(!www.isDone)
				{
					if(!reportDownloadFailure)
					{
						currProgress = www.progress;
						downloadingProcess.setProgress(currProgress);


						// Logs progress at most about once per second.
						if(Time.time - lastProgressLogTime > 1)
						{
							lastProgressLogTime = Time.time;
							LogManager.sharedManager.Log(string.Format("Download progress for Asset Bundle {0}: {1} ", bundleName, currProgress));
						}
						


						// Stall check: every 30 seconds the progress is compared with the value at
						// the last checkpoint. For example, 0.42 at the checkpoint and still 0.42
						// after 30 seconds fails the download, while 0.50 moves the checkpoint to
						// now and to 0.50.
						float elapsed = (Time.time - referenceTestPointTime);
						
						if(30.0f <= elapsed)
						{
							float delta = (currProgress - referenceDownloadProgress);
							
							if(Mathf.Approximately(Mathf.Abs(delta), 0))
							{
								//stuck on same download progress for 30 seconds terminate download. 
								reportDownloadFailure = true;
								LogManager.sharedManager.LogError("WWW download stuck will terminate");
							}
							else
							{
								referenceTestPointTime = Time.time;
								referenceDownloadProgress = currProgress;
							}
						}
							
						// The entry is removed before subscribers hear of the failure, so a
						// request made from a failure callback starts a new load instead of
						// joining this one. The loop keeps yielding until the WWW finishes but
						// stops reporting progress.
						if(reportDownloadFailure)
						{
							//dowloadFailed, report to loading process and terminate;
							currentlyLoadingProcess.Remove(bundleName);
							downloadingProcess.reportFailure(localDownload);
							
							RemoveAssetBundleFromCache(url, version);
						}

					}
					
					yield return null;					
				}
				
				// Skipped when the stall check has already failed the process.
				if(!reportDownloadFailure)
				{
					if(www.error != null)
					{
						Debug.LogError("WWW download had an error:" + www.error + " at url:" + www.url);
						//dowloadFailed, report to loading process and terminate;
						currentlyLoadingProcess.Remove(bundleName);
						downloadingProcess.reportFailure(localDownload);
						
						RemoveAssetBundleFromCache(url, version);
					}
					else
					{
						AssetBundle assetBundle = www.assetBundle;

						AssetBundleDownloadProcess process = currentlyLoadingProcess[bundleName];

						// Holds the first requester's key plus every key that joined while the
						// bundle was loading; duplicates collapse.
						AssetBundleHolder bundleHolder = new AssetBundleHolder(assetBundle, holderKey);

						foreach(string key in downloadingProcess.getHolderKeys())
						{
							bundleHolder.AddHolderKey(key);
						}

						loadedAssetBundles.Add(bundleName, bundleHolder);
						
						
						// needToDownloadAssetBundle compares against this stored version, so later
						// checks treat this version as current.
						PlayerPreferencesWriter.SetInt(bundleName + "Version", version);
						PlayerPreferencesWriter.Save();
						
						ProcessBundle(assetBundle, bundleName, localDownload);
						LogManager.instance.Log(string.Format("bundle {0} download completed", bundleName));
						// Subscribers are told only after the bundle is registered and processed,
						// so they can use it immediately.
						downloadingProcess.reportSuccess(localDownload);
					}
					
					// Also runs after the error branch, where the entry is already gone; removing
					// a missing key does nothing.
					currentlyLoadingProcess.Remove(bundleName);
				}
			}
		}
		
		
		/// <summary>
		/// Calls RemoveAssetBundleFromCache for each version number from 0 up to version - 1; for
		/// example, version 3 covers 0, 1 and 2.
		/// </summary>
		void RemovePreviousAsstBundleVersions(string url, int version)
		{
			//https://forum.unity3d.com/threads/how-to-clear-the-cache-for-unity-web-player.32090/
			for(int i =0; i< version;i++)
				RemoveAssetBundleFromCache(url, i);
		}
		
		
		/// <summary>
		/// If that version of the url is cached, it starts a cached load of it with a fixed CRC
		/// value; the returned WWW is not kept or waited on.
		/// </summary>
		void RemoveAssetBundleFromCache(string url, int version)
		{
			uint crc = 305402420;
			
			if(Caching.IsVersionCached(url, version))
			{
				WWW download = WWW.LoadFromCacheOrDownload(url, version, crc);
			}
		}

		/// <summary>
		/// True if any bundle the stage requires has a load in flight.
		/// </summary>
		public  bool isStageCurrentlyLoading(StageRequirements requirements)
		{
			List<string> assetBundles  =requirements.getRequiredAssetBundles();

			foreach(string bundle in assetBundles)
			{
				if(isAssetBundleCurrentlyLoading(bundle))
				{
					return true;
				}
			}

			return false;
		}

		bool isAssetBundleCurrentlyLoading(string bundleName)
		{
			return currentlyLoadingProcess.ContainsKey(bundleName);
		}
	}
}
