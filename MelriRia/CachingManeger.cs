using UnityEngine;
using System.Collections;
using BestHTTP;
using System;
using System.Collections.Generic;

using BestHTTP.Caching;
using System.IO;

namespace MelriRia
{
	/// <summary>
	/// Caching manager :
	/// This class is responsible fot the caching of remote resources.
	/// It holds a pool of all the active image requests so it wont have the same request for the same image 
	/// If an image had been request , another request for that image will be stored in
	/// a list of callbacks , when the url reques completes all of them will be called.
	/// Caching the downloaded images is handle by Best HTTP 
	/// </summary>
	public class CachingManager : MonoBehaviour 
    {

		public class TextureRequest
		{
			public string url {get;private set;}
			public Texture2D texture {get;private set;}

			public TextureRequest(string url){
				this.url = url;
				this.texture = null;
			}

			public void setTexture(Texture2D texture){
				this.texture = texture;
			}
		}

        private static CachingManager globalCachingManager;
        /// <summary>
        /// Creates a new GameObject with this component on first access if none has registered
        /// itself yet.
        /// </summary>
        public static CachingManager instance
        {
            get
            {
                if (globalCachingManager == null)
                {
                    globalCachingManager = Create();
                }
                return globalCachingManager;
            }
        }

        /// <summary>
        /// Unlike instance, this returns null when no manager exists and never creates one.
        /// </summary>
        public static CachingManager SharedCachingManager()
        {
            return globalCachingManager;
        }

        private int countForWebGL = 0;
        private Dictionary<string, CachingManagerDownloadRequests> currentlyLoading =
        new Dictionary<string, CachingManagerDownloadRequests>();

        void Start ()
        {
            // Awake and Start both register this component, so the most recently created manager
            // replaces any earlier one.
            globalCachingManager = this;
        }

        void Awake()
        {
            globalCachingManager = this;
        }

		void OnDestroy()
		{
			// Cache upkeep runs with a 14-day check interval and a size limit of 104857600 bytes
			// (100 * 1024 * 1024, that is 100 MB).
			TimeSpan maintananceCheckInterval = TimeSpan.FromDays(14);
			UInt64 maxCacheSize = 104857600;
			HTTPCacheService.BeginMaintainence(new HTTPCacheMaintananceParams(maintananceCheckInterval,maxCacheSize));
		}

		public void LoadImagesFromCacheOrWeb(string[] imagesUrl,
		                                         object sender,
		                                         System.Action<TextureRequest[], object> onComplete,
		                                         System.Action<object> onFaliure)
		{
			// With an empty url array no image is requested and neither callback is ever called.
			TextureRequest[] textureRequests = new TextureRequest[imagesUrl.Length];

			int i = 0;
			foreach (string imageUrl in imagesUrl)
			{
				textureRequests[i] = new TextureRequest(imageUrl);
				//copy for the closure 
				int index = i;
				//Create closures to be called when we get each image , since we have multiple images to get
				//We want to keep track of which images has faild(they will not be set ) and which has succeded
				System.Action<Texture2D, object> onCompleteInternal = delegate(UnityEngine.Texture2D texture, object internalSender)
				{
					// internalSender is the index passed as the sender to LoadImageFromCacheOrWeb,
					// so each result lands in its own slot of the batch.
					int senderIndex = (int)internalSender;
					textureRequests[senderIndex].setTexture(texture);
					// The batch is reported only once every slot holds a texture; a failed image
					// leaves its slot null, so onComplete is then never called for that batch.
					bool isResultValid = true;
					foreach (TextureRequest textureRequest in textureRequests)
					{
						if (textureRequest == null || textureRequest.texture == null)
						{
							isResultValid = false;
							break;
						}
					}	
					if (isResultValid)
					{
						onComplete.Invoke (textureRequests, sender);
					}
				};
				
				// Each image that fails reports the batch sender again, so a batch with two failed
				// images calls onFaliure twice.
				System.Action<object> onFaliureInternal = delegate(object internalSender)
				{
					onFaliure.Invoke(sender);
				};
				
				LoadImageFromCacheOrWeb (imageUrl, index, onCompleteInternal, onFaliureInternal);
				i ++;
			}
		}

        // Loads the image into a texture, either from the cache OR if its not there it will start a download
        // imagetToBeReplaced :variable which will hold the image
        // sender: the sender of the request (this will be pass as the caller to the callbacks)
        // onComplete: the static function that will be called when we get the image
        public void LoadImageFromCacheOrWeb(string imageURL,
                                            object sender,
                                            System.Action<Texture2D,object> onComplete,
                                            System.Action<object> onFaliure)
        {
			this.StartCoroutine(LoadImageFromCacheOrWebRoutine (imageURL, sender, onComplete, onFaliure));
        }

        private IEnumerator LoadImageFromCacheOrWebRoutine(string imageURL, object sender,
                                            System.Action<Texture2D,object> onComplete,
                                            System.Action<object> onFaliure)
        {
            // True when this call joined a download already in progress; the coroutine that
            // started that download will call our callbacks.
            bool AddedSuccessfuly = false;
            // The pending list and the dictionary are read and changed together, so a second
            // request for the same url cannot start its own download.
            lock (this)
            {
                //if we got a null urk , stop
                if (string.IsNullOrEmpty(imageURL))
                {
                    LogManager.sharedManager.LogError("CachingManger:Got request to load a null image url");
                    // The failure callback runs before any entry exists for the url, so nothing is
                    // left in currentlyLoading.
                    onFaliure(sender); 
                    yield break;
                }
                CachingManagerDownloadRequests requests = null;
                //if we are wating on another request for that url, add our request to the request list
                if (currentlyLoading.ContainsKey(imageURL))
                {
                    currentlyLoading.TryGetValue(imageURL, out requests);
                    // The three lists stay parallel: entry i of sender, onCompletes and onFailures
                    // belong to the same caller.
                    requests.onCompletes.Add(onComplete);
                    requests.sender.Add(sender);
                    requests.onFailures.Add(onFaliure);
                    AddedSuccessfuly = true;
                }
                else //else start a new request for that url
                {
                    requests = new CachingManagerDownloadRequests();
                    requests.onCompletes.Add(onComplete);
                    requests.sender.Add(sender);
                    requests.onFailures.Add(onFaliure);
                    currentlyLoading.Add(imageURL,requests);
                }
            }

            if (AddedSuccessfuly)
            {
                yield break;
            }

            // The 8x8 size marks "nothing loaded"; LoadImage resizes the texture on success, and
            // isValidTexture treats an unchanged 8x8 as a failure.
            Texture2D texture = new Texture2D(8,8,TextureFormat.ARGB32,false);
            if (string.IsNullOrEmpty(imageURL))
            {
                yield break;
            }

			if (HTTPCacheService.HasEntity(new Uri(imageURL)))
			{
				HTTPCacheFileInfo fileInfo = HTTPCacheService.GetEntity(new Uri(imageURL));
				int entityLenght = 0;
				using (System.IO.Stream cacheBody = fileInfo.GetBodyStream(out entityLenght))
				{
					byte[] imageData = new byte[entityLenght];
					// A single Read call is used for the whole body; if it returns fewer bytes the
					// rest of the array stays zero.
					cacheBody.Read(imageData,0,entityLenght);
					texture.LoadImage(imageData);
				}
			}
			else
			{
				HTTPManager.UseAlternateSSLDefaultValue = false;
                var request = new HTTPRequest(new Uri(imageURL));
				request.Send();
				// Waits until the request has ended in any state before the response is read.
				yield return StartCoroutine(request);
				// A finished request with a non-success status leaves the texture at 8x8, which is
				// handled as a failure below.
				if (request.State == HTTPRequestStates.Finished)
				{
					if (request.Response.IsSuccess)
					{
						texture.LoadImage(request.Response.Data);
					}
				}
				else
				{
					LogManager.instance.LogError("could not get image:" + imageURL +", message:" + (request.Exception != null ? request.Exception.Message : request.State.ToString()));
				}
			}

			//if the texture is still the default(8x8) the download likely failed
			if (!isValidTexture(texture))
			{
				// Every caller waiting on this url is told, and the entry is removed so a later
				// request starts a new download.
				failAllPendingRequestsForURL(imageURL);
				yield break;
			}

            // All waiting callers receive the same Texture2D object.
            completeAllPendingRequestsForURL( texture, imageURL);
            texture = null;
            yield break;
        }


		public bool hasImageInCache(string imageURL)
        {
            // Builds the path from string.GetHashCode, whose value is not guaranteed to stay the
            // same across runtimes.
            string imagePath = Application.persistentDataPath + "/asset" + imageURL.GetHashCode();
            // Does file exist?
            if (File.Exists(imagePath))
            {
                return true;
            }
            return false;
        }

        private Texture2D LoadImageFromCache(string path)
        {
            // Load the image
            using (FileStream fs = new System.IO.FileStream(path, FileMode.Open))
            {
                using (BinaryReader bin = new System.IO.BinaryReader(fs))
                {
                    // Get total length in bytes
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                    byte[] bytes = bin.ReadBytes((int)fileInfo.Length);
                    Texture2D texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
                    texture.LoadImage(bytes);
                    return texture;
                }
            }
        }

        private void failAllPendingRequestsForURL(string imageURL)
        {
			lock(this)
			{
	            CachingManagerDownloadRequests downloadRequests = null;
	
	            currentlyLoading.TryGetValue(imageURL, out downloadRequests);
	
	            // The entry is removed before the callbacks run, so a callback that asks for the
	            // same url again starts a new load instead of joining this finished one.
	            currentlyLoading.Remove(imageURL);
	
	            for (int i = 0; i < downloadRequests.onFailures.Count; i++)
	            {
	                if (downloadRequests.onFailures[i] != null)
	                {
	                    downloadRequests.onFailures[i](downloadRequests.sender[i]);
						// Clearing the slots drops references to callers and delegates once they
						// have been called.
						downloadRequests.sender[i] = null;
						downloadRequests.onCompletes[i] = null ;
						downloadRequests.onFailures[i] = null;
	                }
	            }
			}
        }

        private void completeAllPendingRequestsForURL(Texture2D texture, string imageURL)
        {
			lock(this)
			{
	            CachingManagerDownloadRequests downloadRequests = null;
	
	            currentlyLoading.TryGetValue(imageURL, out downloadRequests);
	
	            currentlyLoading.Remove(imageURL);
	
	            for (int i = 0; i < downloadRequests.onCompletes.Count; i++)
	            {
	                if (downloadRequests.onCompletes[i] != null)
	                {
	                    downloadRequests.onCompletes[i](texture, downloadRequests.sender[i]);
						downloadRequests.sender[i] = null;
						downloadRequests.onCompletes[i] = null ;
						downloadRequests.onFailures[i] = null;
	                }
	            }
			}
        }

		private bool isValidTexture (Texture2D texture)
		{
			if (texture.width == 8 && texture.height == 8)
			{
				return false;
			}
			return true;
		}
		
        private static CachingManager Create()
        {
            GameObject go = new GameObject("Caching Manager");
            return go.AddComponent<CachingManager>();
        }
    }

    /// <summary>
    /// Callers waiting on one url, held in three lists indexed together.
    /// </summary>
    public class CachingManagerDownloadRequests
    {
        public List<object> sender = new List<object>();
		public List<System.Action<Texture2D, object>> onCompletes = new List<System.Action<Texture2D, object>>();
		public List<System.Action<object>> onFailures = new List<System.Action<object>>();
    }
}
