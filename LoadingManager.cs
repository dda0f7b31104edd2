/*
 * Shows and removes a single loading-screen prefab and spawns stage loaders, all through one
 * lazily created shared instance. startLoading or startCoinStoreLoading instantiates a screen,
 * hooks its onTimeout event and sets isLoading. While isLoading is set, further start calls do
 * nothing, so stopLoading must run before a new screen can appear. A timeout runs the stored
 * response once and then calls stopLoading. LoadStage instantiates a stage loader prefab and
 * forwards its animation-complete event to onLoadingAnimationComplete.
 */
using System;
using UnityEngine;

public class LoadingManager
{
    /// <summary>
    /// Created on the first sharedManager call; being public, it can also be replaced or set to
    /// null from outside.
    /// </summary>
    public static LoadingManager instance = null;
    
    /// <summary>
    /// True from a successful start until stopLoading; while it is true, any second start call is
    /// ignored.
    /// </summary>
    bool isLoading = false;
    MelriRia.LoadingScreen loadingScreen;
    GameObject loadingScreenObject;
    /// <summary>
    /// Used when loading the two screen prefabs; LoadStage takes its own tag instead. It stays
    /// empty until setResourceRequestTag is called.
    /// </summary>
    string resourceRequestTag = string.Empty;

    public Action onLoadingAnimationComplete;

    MelriRia.IStageLoader currentStageLoader = null;

    /// <summary>
    /// Response for the current screen's timeout; cleared after it runs, so it fires at most once
    /// per start.
    /// </summary>
    Action onTimeOutResponse;

    #region Singleton Creation
    public static LoadingManager sharedManager()
    {
        if (LoadingManager.instance == null)
        {
            LoadingManager.instance = new LoadingManager();
        }

        return LoadingManager.instance;
    }
    #endregion

    #region Reource Tag
    public void setResourceRequestTag(string resourceRequestTag)
    {
        this.resourceRequestTag = resourceRequestTag;
    }
    #endregion

    #region Loading Control
    public void startLoading(float timeout, string loadingText, Action onTimeOutResponse = null)
    {
        if (!this.isLoading)
        {
            // The generic screen prefab is loaded under the tag stored by setResourceRequestTag.
            GameObject prefab = ResourceManager.sharedManager.LoadPrefab("LoadingScreen", this.resourceRequestTag);
            loadingScreenObject = UnityEngine.Object.Instantiate(prefab);
            loadingScreen = loadingScreenObject.GetComponent<MelriRia.LoadingScreen>();
            loadingScreen.timeout = timeout;
            loadingScreen.LoadingText = loadingText;
            // stopLoading removes this handler again before it destroys the screen object.
            loadingScreen.onTimeout += onTimeoutReached;

            // Replaces any earlier response, with null when the caller passes none.
            this.onTimeOutResponse = onTimeOutResponse;
            this.isLoading = true;
        }
    }

    public void startCoinStoreLoading(float timeout, string loadingText, Action onTimeOutResponse = null)
    {
        if (!this.isLoading)
        {
            GameObject prefab = ResourceManager.sharedManager.LoadPrefab("CoinStoreLoadingScreen", resourceRequestTag);
            // A missing coin store prefab falls back to the generic screen, so a loading indicator
            // still appears.
            if (prefab != null)
            {
                loadingScreenObject = UnityEngine.Object.Instantiate(prefab);
                loadingScreen = loadingScreenObject.GetComponent<MelriRia.LoadingScreen>();

                loadingScreen.timeout = timeout;
                loadingScreen.LoadingText = loadingText;
                loadingScreen.onTimeout += onTimeoutReached;

                this.onTimeOutResponse = onTimeOutResponse;
                this.isLoading = true;
            }
            else
            {
                startLoading(timeout, loadingText, onTimeOutResponse);
            }
        }
    }

    public void SetLoadingScreneText(string newString)
    {
        // Ignored unless a screen is showing, because loadingScreen keeps pointing at the last
        // screen after stopLoading.
        if (this.isLoading)
        {
            loadingScreen.LoadingText = newString;
        }
    }

    /// <summary>
    /// Instantiates the StageLoader prefab under the given tag and looks its component up by the
    /// IStageLoader interface type; the result is null if the object has no such component.
    /// </summary>
    MelriRia.IStageLoader CreateStageLoader(string ResourceRequestTag)
    {
        GameObject prefab = ResourceManager.sharedManager.LoadPrefab("StageLoader", ResourceRequestTag);
        GameObject gameObject = UnityEngine.Object.Instantiate(prefab);
		
        MelriRia.IStageLoader stageLoader = (MelriRia.IStageLoader)gameObject.GetComponent(typeof(MelriRia.IStageLoader));
        return stageLoader;
    }
    #endregion

    #region external API
    public void LoadStage(string requestTag, string stageName, MelriRia.StageOpenTriggerType triggerType)
    {
        MelriRia.IStageLoader stageLoader = this.CreateStageLoader(requestTag);

        // Hooked before LoadStage runs, so a completion raised during that call is still
        // forwarded.
        stageLoader.onLoadingAnimationComplete += this.runOnLoadingAnimationComplete;
        stageLoader.LoadStage(stageName, triggerType);

        this.currentStageLoader = stageLoader;
    }
    #endregion

    /// <summary>
    /// Relays to the public onLoadingAnimationComplete and does nothing when it is unassigned.
    /// </summary>
    void runOnLoadingAnimationComplete()
    {
        if (onLoadingAnimationComplete != null)
        {
            onLoadingAnimationComplete();
        }
    }

    public void stopLoading()
    {
        if (this.isLoading)
        {
            // Unhooked first, so a timeout reported later by this screen no longer reaches the
            // manager.
            loadingScreen.onTimeout -= onTimeoutReached;

            // Unity applies Destroy at the end of the frame, but isLoading clears at once, so a
            // start call in the same frame can create a new screen.
            UnityEngine.Object.Destroy(loadingScreenObject);

            this.isLoading = false;
        }
    }

    void onTimeoutReached()
    {
        if (this.onTimeOutResponse != null)
        {
            this.onTimeOutResponse();
            this.onTimeOutResponse = null;
        }

        // Runs whether or not a response was set, so a timeout always removes the screen.
        this.stopLoading();
    }
}
