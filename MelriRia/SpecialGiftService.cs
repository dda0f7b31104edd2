/*
 * Fetches and holds a special gift granted by the server. SpecialGiftService.checkForSpecialGift
 * asks "specialgift.php" for the current gift, builds a SpecialGift from the reply and records
 * whether one exists. Callers then read HasSpecialGift and GetSpecialGift. SpecialGift carries the
 * coin, premium-coin and level amounts, the message and two image URLs, and its
 * loadPromotionTexture fetches both images so a screen can draw them.
 */
using UnityEngine;
using SimpleJSON;
using System;

namespace MelriRia {
    public class SpecialGift {
        private long m_Coins;
        private long m_premiumCoins;
        private int m_Levels;
        private string m_Message;
        private string graphics_url;
        private string coingraphics_url;
        public Texture2D singlePackTexture;
        public Texture2D coinGraphicsTexture;

        public SpecialGift(long coins, long premiumCoins, int levels, string message, string graphics_url, string coingraphics_url) {
            this.coingraphics_url = coingraphics_url;
            this.graphics_url = graphics_url;
            m_Coins = coins;
            m_Levels = levels;
            m_Message = message;
            m_premiumCoins = premiumCoins;
        }

        /// <summary>
        /// Only the background image counts here, so the coin graphic may still be unloaded when
        /// this is true.
        /// </summary>
        public bool isReadyToDisplay { get { return graphics_url != null && (CachingManager.instance.hasImageInCache(graphics_url) || singlePackTexture != null); } }

        public long Coins {
            get {
                return m_Coins;
            }
        }

        public int Levels {
            get {
                return m_Levels;
            }
        }

        public long PremiumCoins
        {
            get
            {
                return m_premiumCoins;
            }
        }

        public string Message {
            get {
                return m_Message;
            }

            set {
                m_Message = value;
            }
        }

        /// <summary>
        /// Skips the download when both textures already exist. An empty background URL fails at
        /// once; otherwise both URLs are requested together.
        /// </summary>
        public void loadPromotionTexture(Action onLoad, Action onLoadFailed) {
            if(singlePackTexture != null && coinGraphicsTexture != null) {
                onLoad();
            } else {
                if(string.IsNullOrEmpty(graphics_url)) {
                    onLoadFailed();
                    return;
                }

                CachingManager.instance.LoadImagesFromCacheOrWeb(new[]{graphics_url, coingraphics_url},
                this,
                delegate(CachingManager.TextureRequest[] textureRequests, System.Object sender)
                {
                    // Each returned texture is matched back to its field by URL; if both URLs are
                    // equal, one request fills both textures. onLoad runs even when a URL matched
                    // nothing, leaving that texture as it was.
                    foreach(var textureRequest in textureRequests) {
                        if(textureRequest.url == graphics_url)
                            singlePackTexture = textureRequest.texture;
                        if(textureRequest.url == coingraphics_url)
                            coinGraphicsTexture = textureRequest.texture;
                    }
                    onLoad();
                },
                 delegate (System.Object sender)
                 {
                     onLoadFailed();
                 });
            }
        }
    }


    public class SpecialGiftService {
        private bool m_HasSpecialGift;
        private SpecialGift m_Gift;

        /// <summary>
        /// Starts with an all-zero placeholder gift, so GetSpecialGift does not return null before
        /// any server reply.
        /// </summary>
        public SpecialGiftService() {
            m_HasSpecialGift = false;
            m_Gift = new SpecialGift(0, 0, 0, string.Empty, String.Empty, String.Empty);
        }

        public void checkForSpecialGift(Player player, Action onResponseFromServer) {
            // Reporter builds the request from the player, and the reply arrives later in the
            // delegate.
            var request = Reporter.getStandardServerRequest(player);

            request.sendRequest("specialgift.php",
                delegate (ServerResponse www) {
                    LogManager.sharedManager.Log("specialgift:" + www.text);
                    var specialGiftJson = new JSONObject(www.text);
                    // When the reply text does not form a truthy JSON object, neither the flag nor
                    // the gift changes and onResponseFromServer is not called.
                    if (specialGiftJson) {
                        var coinsJSON = specialGiftJson.GetField("coinsgift");
                        var premiumCoinsJSON = specialGiftJson.GetField("premiumCoins");
                        var levelsJSON = specialGiftJson.GetField("levelsgift");
                        var textJSON = specialGiftJson.GetField("gifttext");
                        var isGift = specialGiftJson.GetField("isgift");
                        var graphicsUrlJson = specialGiftJson.GetField("graphicURL");
                        var coinGraphicsUrlJson = specialGiftJson.GetField("coinGraphicsURL");

                        // Amounts arrive as strings and are parsed, so "1500" becomes 1500, while
                        // non-numeric text makes Int64.Parse or int.Parse throw a FormatException.
                        // Missing fields leave 0 or an empty URL.
                        if (isGift.b) {
                            long coins = 0;
                            int levels = 0;
                            long premiumCoins = 0;
                            string graphicsUrl = string.Empty;
                            string coinGraphicsUrl = String.Empty;

                            if (coinsJSON) {
                                coins = Int64.Parse(coinsJSON.str);
                                Debug.Log(string.Format("coins : {0}", coins));
                            }

                            if (levelsJSON) {
                                levels = (int)Mathf.Round(int.Parse(levelsJSON.str));
                                Debug.Log(string.Format("levels : {0}", levels));
                            }

                            if (premiumCoinsJSON)
							{
                                premiumCoins = Int64.Parse(premiumCoinsJSON.str);
                                Debug.Log(string.Format("premium coins : {0}", premiumCoins));
                            }

                            if (graphicsUrlJson) {
                                graphicsUrl = graphicsUrlJson.str;
                            }

                            if(coinGraphicsUrlJson) {
                                coinGraphicsUrl = coinGraphicsUrlJson.str;
                            }

                            var message = textJSON.str;

                            // A new gift replaces the old one, so textures loaded for an earlier
                            // gift are dropped and must be loaded again.
                            m_Gift = new SpecialGift(coins, premiumCoins, levels, message, graphicsUrl, coinGraphicsUrl);
                            m_HasSpecialGift = true;
                        }
                        else
                        {
                            // Only the flag is cleared; the earlier gift object stays available
                            // from GetSpecialGift.
                            m_HasSpecialGift = false;
                        }

                        // Called in both cases, after the flag and the gift are updated.
                        if (onResponseFromServer != null) {
                            onResponseFromServer();
                        }
                    }
            });
        }

        public bool HasSpecialGift() {
            return m_HasSpecialGift;
        }

        public SpecialGift GetSpecialGift() {
            return m_Gift;
        }
    }
}
