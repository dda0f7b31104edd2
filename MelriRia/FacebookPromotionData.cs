/*
 * Describes the promotion that rewards connecting to Facebook. loadData parses a server reply for
 * the coin and premium-coin reward, the close-button flag and an image URL. It then starts loading
 * that image through CachingManager and reports back through onSuccess or onFailure.
 * loadPromotionTexture later serves the image, from the stored texture when there is one or else
 * from the cache or web. isReadyToDisplay needs a URL plus either a cached image or a loaded
 * texture, so loadData must run first.
 */
using UnityEngine;
using System;
using SimpleJSON;

namespace MelriRia
{
    public class FacebookPromotionData : IPromotionData
    {
        /// <summary>
        /// Fixed identifiers exposed through the IPromotionData properties below; the prefab and
        /// display names are public fields.
        /// </summary>
        private string m_promotionType = "fb_connection_promotion";
        public string m_prefabName = "FBConnectionPromotionScreen";
        public string m_promotionName = "Facebook connect promotion";
        public long coins = 0;
        public long Premiumcoins { get; set; } //<--- Premium
    
        public Texture2D faebookConnectionTexture;
    
    
        private string imageURL;

        public FacebookPromotionData()
        {
            // Defaults to true; a boolean "showCloseButton" in the reply to loadData overrides it.
            showCloseButton = true;
        }


        /// <summary>
        /// Example: a URL whose image is neither cached nor loaded as a texture yet reads false.
        /// </summary>
        public bool isReadyToDisplay { get { return imageURL != null && (CachingManager.instance.hasImageInCache(imageURL) || faebookConnectionTexture != null); } }

        public string[] visualIndicationTags { get { return null; } }
        public string promotionType { get { return m_promotionType; } }
        public string prefabName { get { return m_prefabName; } }
        public string promotionName { get { return m_promotionName; } }
        public bool showCloseButton { get; private set; }

        /// <summary>
        /// Needs isReadyToDisplay; when it is false, only an error is logged and neither callback
        /// runs. When only the cache holds the image, the callbacks fire from CachingManager's
        /// delegates.
        /// </summary>
        public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
        {
            if (isReadyToDisplay)
            {
                if (faebookConnectionTexture != null)
                    onLoad(faebookConnectionTexture);
                else
                    CachingManager.instance.LoadImageFromCacheOrWeb(imageURL,
                        this,
                        delegate(Texture2D texture, System.Object sender)
                        {
                            onLoad(texture);
                        },
                        delegate(System.Object sender)
                        {
                            onLoadFailed();
                        });
            }
            else
            {
                LogManager.sharedManager.LogError("Facebook promotion is not ready to display!!");
            }
        }
    
        public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
        {
            // Set once the image load starts; otherwise onFailure is called at the end.
            bool success = false;
            // A null data object or a missing or false "success" field ends the load with
            // onFailure.
            if(data){
                var isSuccess = false;
                if (data.hasFieldOfType("success", JSONObject.Type.BOOL))
                {
                    var successField = data.GetField("success");
                    isSuccess = successField.b;
                }
                if(isSuccess)
                {
                    if (data.hasFieldOfType("pack", JSONObject.Type.OBJECT) &&
                        data.hasFieldOfType("image", JSONObject.Type.STRING))
                    {
                        var pack = data.GetField("pack");
                        // When a field is missing, its amount keeps its earlier value and the miss
                        // is logged.
                        if (pack.hasFieldOfType("coins", JSONObject.Type.NUMBER))
                        {
                            coins = (int)pack.GetField("coins").n;
                        }
                        else
                        {
                            LogManager.instance.LogError("Facebook connection promotion: coins does not exist");
                            success = false;
                        }

                        if (pack.hasFieldOfType("premiumCoins", JSONObject.Type.NUMBER))
                        {
                            Premiumcoins = (int)pack.GetField("premiumCoins").n;
                        }
                        else
                        {
                            LogManager.instance.LogError("Facebook connection promotion: Premium coins does not exist");
                            success = false;
                        }
                    }

                    // If the field is absent or not boolean, showCloseButton stays unchanged.
                    if (data.hasFieldOfType("showCloseButton", JSONObject.Type.BOOL))
                        showCloseButton = data.GetField("showCloseButton").b;

                    // The image URL is read even when "pack" failed the type check above; a
                    // missing image string ends the load here.
                    if (!data.hasFieldOfType("image", JSONObject.Type.STRING))
                    {
                        LogManager.instance.LogError("Facebook connection promotion: image does not exist");
                        if (onFailure != null)
                        {
                            onFailure();
                        }
                        return;
                    }
                    var valJOImage = data.GetField("image");
                    imageURL = valJOImage.str;
                    // This is set before the image arrives, so the final block logs success and
                    // does not call onFailure. The delegates below decide the outcome.
                    success = true;
                    CachingManager.instance.LoadImageFromCacheOrWeb(imageURL,
                        this,
                        delegate(Texture2D texture, System.Object sender)
                        {
                            // The sender check lets only a reply for this object's own request
                            // store the texture and signal success; onSuccess receives this
                            // instance and the original placement.
                            if (sender == this)
                            {
                                faebookConnectionTexture = texture;

                                if (onSuccess != null)
                                {
                                    onSuccess(sender as FacebookPromotionData, placement);
                                }
                            }
                        },
                        delegate(System.Object sender)
                        {
                            // A failed load calls onFailure only when the failure belongs to this
                            // object.
                            if(sender == this)
                            {
                                LogManager.sharedManager.LogError("Could not load facebook connection promotion image");
                                if (onFailure != null)
                                {
                                    onFailure();
                                }
                            }
                        });
                }
            }
            // Every path reaches this block except the early return for a missing image, so a null
            // data object or a false success flag ends in onFailure here.
            if(success)
            {
                LogManager.instance.Log("Succesfully got facebook connection promotion");
            }
            else if (onFailure != null)
            {
                onFailure();
            }
        }
    }
}
