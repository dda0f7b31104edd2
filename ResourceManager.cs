/*
 * A MonoBehaviour singleton that keeps the localization language in step with the device language
 * and resolves prefabs, audio clips and text assets by name. Prefab and sound lookups search in a
 * fixed order: the loaded asset bundle for the request tag, then the Resources folder named after
 * that tag, then each bundle and Resources folder the stage lists as required, and finally
 * Resources by bare name, logging an error if nothing matched. It also unpacks video files from
 * downloaded bundles into a per-bundle folder under persistent data. Static callers reach it
 * through sharedManager, which is only set once Awake has run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MelriRia;

public class ResourceManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; if several instances wake, the last one to wake is what sharedManager
	/// returns.
	/// </summary>
	static ResourceManager instance;
	private const string VIDEO_FILE_EXTENSION = ".mp4"; 

	public string debugLocal;
	/// <summary>
	/// A language named here maps to "en" even when languageDictionary has an entry for it.
	/// </summary>
	public List<string> unsupportedLanguages = new List<string>();
	/// <summary>
	/// Keys are matched against GetSystemLanguageEnglishName, and the values are the codes handed
	/// to LocalizationManager.
	/// </summary>
	private Dictionary<string, string>  languageDictionary = new Dictionary<string, string>
	{
		{"English","en"},
		{"Spanish","es"},
		{"German","de"},
		{"French","fr"},
		{"Italian","it"},
		{"Russian","ru"},
		{"Turkish","tr"},
		{"Portuguese","pt-BR"},
		{"Chinese","zh-CHS"},
		{"Japanese","ja"},
        {"Arabic","ar"}
	};

	/// <summary>
	/// Raised only when setDeviceLanguage actually switches the loaded language, not on every poll.
	/// </summary>
	public EventHandler onLanguageChange;
	
	static public ResourceManager sharedManager
	{
		get
		{
			return instance;
		}
	}

	IEnumerator internetConnectionTestCoroutine;

	void Awake()
	{
		instance = this;
		instance.setDeviceLanguage();
	}

	void Update()
	{
		// Polling every frame picks up a device language change while the app runs; the
		// LoadedLanguage comparison keeps this from reloading or re-raising the event each frame.
		setDeviceLanguage();
	}

	void setDeviceLanguage()
	{	
		// For example, "German" becomes "de"; if LocalizationManager does not support the
		// resulting code, the current language is left as it is.
		var devicelanguage = getLanguageCode(LocalizationManager.sharedManager.GetSystemLanguageEnglishName());
		if (LocalizationManager.sharedManager.IsLanguageSupported(devicelanguage))
		{
			if (LocalizationManager.sharedManager.LoadedLanguage != devicelanguage)
			{
				LocalizationManager.sharedManager.ChangeLanguage(devicelanguage);
				Debug.Log("changed language to:" + devicelanguage);
				if (onLanguageChange != null)
				{
					onLanguageChange(this, EventArgs.Empty);
				}
			}
		}
	}
	
	string getLanguageCode(string languageName)
	{
		// Unknown or excluded names fall back to English, so "Korean" returns "en", and so does
		// "Spanish" if it is listed in unsupportedLanguages.
		string code = "en";
		if (languageDictionary.ContainsKey(languageName) && !unsupportedLanguages.Contains(languageName))
		{
			code = languageDictionary[languageName];
		}
		return code;
	}
	
	public string getDeviceLanguageCode()
	{
		return getLanguageCode(LocalizationManager.sharedManager.GetSystemLanguageEnglishName());
	}

    // returns the full filepath for the media directory
    public static string GetMediaDirectoryPath()
    {
        var basePath = Application.persistentDataPath;
        return basePath + "/media";
    }

    public static string GetMediaDirectoryPath(string stageName)
    {
        // A tag found in the conversion table is replaced by the Key of its pair, so tags that map
        // to the same prefix share one folder.
        if (ResourceConversionTable.machineTagToAssetPrefixTable.ContainsKey(stageName))
        {
            stageName = ResourceConversionTable.machineTagToAssetPrefixTable[stageName].Key;
        }

        return Path.Combine(GetMediaDirectoryPath(), stageName);
    }

    public static string GetVideoFilePath(string requestTag, string videoName)
    {
        // For example, tag "x" and name "intro" give persistentDataPath/media/x/intro.mp4, with
        // "x" first converted if the table lists it.
        return Path.Combine(GetMediaDirectoryPath(requestTag), videoName + VIDEO_FILE_EXTENSION);
    }

    public void ProcessDownloadedBundle(AssetBundle bundle, string bundleName, bool localDownload)
    {
        var allAssets = bundle.GetAllAssetNames();
        foreach (var assetName in allAssets)
        {
            // .mp4 files need to have an added .txt suffix
            if (assetName.EndsWith(".mp4.txt"))
            {
                // strip .txt then .mp4, save just file name without extension so we .mp4 as the extension when saving...
                var trimmedFileName = Path.GetFileNameWithoutExtension(assetName).Replace(VIDEO_FILE_EXTENSION, string.Empty);
                // save the file using bundle name as the directory
                var savePath = GetVideoFilePath(bundleName, trimmedFileName);
                var fileExists = File.Exists(savePath);

                // if it's a local download and the file exists don't re-write the file
                if (localDownload && fileExists != false)
                {
                    continue;
                }

                if (fileExists)
                {
                    File.Delete(savePath);
                }

                var videoAsset = bundle.LoadAsset<TextAsset>(assetName);
                // The folder may not exist yet on the first download for this bundle;
                // CreateDirectory leaves an existing folder untouched.
                Directory.CreateDirectory(GetMediaDirectoryPath(bundleName));
                File.WriteAllBytes(savePath, videoAsset.bytes);

                // Frees the loaded text asset once its bytes are on disk.
                Resources.UnloadAsset(videoAsset);
            }
        }
    }


    public GameObject LoadPrefab(string name)
    {
        // Passes an empty tag, so the tag-based lookups run with "" before falling back to the
        // bare name.
        return LoadPrefab(name, string.Empty);
    }
	
	public void LoadPrefabAsync(string name, string requestTag, Action<GameObject> onPrefabLoad)
	{
		// The callback is invoked exactly once, possibly with null. It is never invoked before
		// this method returns, because the routine always yields before its first call to it.
		StartCoroutine(AsyncPrefabLoadRoutine(requestTag, name, onPrefabLoad));
	}
	
	/// <summary>
	/// Unlike LoadPrefab, this applies no conversion table and does not guard against a null
	/// requestTag.
	/// </summary>
	IEnumerator AsyncPrefabLoadRoutine(string requestTag, string name, Action<GameObject> onPrefabLoad)
	{
		GameObject prefab;
		
		if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(requestTag))
		{
			var bundle = AssetBundleManager.instance.loadedAssetBundles[requestTag].bundle;
			var loadRequestFromBundle = bundle.LoadAssetAsync(name, typeof(GameObject));
			
			yield return loadRequestFromBundle;
			
			prefab = (GameObject)loadRequestFromBundle.asset;
			
			if (prefab != null)
			{
				onPrefabLoad(prefab);
				yield break;
			}
		}
		
		var prefabName = requestTag + "/" + name;
		var loadRequestFromRequestFolder = Resources.LoadAsync<GameObject>(prefabName);
		yield return loadRequestFromRequestFolder;
		
		prefab = (GameObject)loadRequestFromRequestFolder.asset;
		if (prefab != null)
		{
			onPrefabLoad(prefab);
			yield break;
		}
		
		var requirements = GameConfig.data.getStageRequirements(requestTag);
		if (requirements != null)
		{
			foreach(string req_bundle_str in requirements.getRequiredAssetBundles())
			{
				// The request tag's own bundle and folder were already tried above.
				if (req_bundle_str != requestTag)
				{
					if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(req_bundle_str))
					{
						var bundle = AssetBundleManager.instance.loadedAssetBundles[req_bundle_str].bundle;
						var loadRequestFromBundle = bundle.LoadAssetAsync(name, typeof(GameObject));
						
						yield return loadRequestFromBundle;
						
						prefab = (GameObject)loadRequestFromBundle.asset;
						
						if (prefab != null)
						{
							onPrefabLoad(prefab);
							yield break;
						}
					}	
					var loadRequestFromRequiredResources = Resources.LoadAsync<GameObject>(req_bundle_str + "/" + name);
					yield return loadRequestFromRequiredResources;
					
					prefab = (GameObject)loadRequestFromRequiredResources.asset;
					if (prefab != null)
					{
						onPrefabLoad(prefab);
						yield break;
					}
				}		
			}
		}
				
		var loadRequest = Resources.LoadAsync<GameObject>(name);
		yield return loadRequest;
		
		prefab = (GameObject)loadRequest.asset;
		
		if (prefab == null)
		{
			LogManager.sharedManager.LogError("could not find prefab: " + name + " using request Tag:" + requestTag);
		}
		
		// Runs even when every lookup failed, so callers receive null and must check for it.
		onPrefabLoad(prefab);
	}
	
	
    public GameObject LoadPrefab(string name, string requestTag)
    {
		
		// The pair's Value is appended to the name and its Key replaces the tag. For example, a
		// tag mapped to ("P", "_s") turns "door" into "door_s", which is then searched under "P".
		if (ResourceConversionTable.machineTagToAssetPrefixTable.ContainsKey(requestTag))
		{
			name += ResourceConversionTable.machineTagToAssetPrefixTable[requestTag].Value;
			requestTag = ResourceConversionTable.machineTagToAssetPrefixTable[requestTag].Key;
		}

		GameObject prefab;

		// A null tag skips the bundle lookup but still goes on to the Resources and requirement
		// lookups.
		if (requestTag != null && AssetBundleManager.instance.loadedAssetBundles.ContainsKey(requestTag))
		{
			var bundle = AssetBundleManager.instance.loadedAssetBundles[requestTag].bundle;
			prefab = (GameObject)bundle.LoadAsset(name, typeof(GameObject));

			if (prefab != null)
			{
				return prefab;
			}
		}
		
		var prefabName = requestTag + "/" + name;
		prefab = Resources.Load<GameObject>(prefabName);

		if (prefab != null)
		{
			return prefab;
		}
		
		var requirements = GameConfig.data.getStageRequirements(requestTag);
		if (requirements != null)
		{
			foreach(string req_bundle_str in requirements.getRequiredAssetBundles())
			{
				if (req_bundle_str != requestTag)
				{
					if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(req_bundle_str))
					{
						var bundle = AssetBundleManager.instance.loadedAssetBundles[req_bundle_str].bundle;
						prefab = (GameObject)bundle.LoadAsset(name, typeof(GameObject));
						
						if (prefab != null)
						{
							return prefab;
						}	
					}	
					prefab = Resources.Load<GameObject>(req_bundle_str + "/" + name);
					if (prefab != null)
					{

						return prefab;
					}
				}				
			}
		}

		prefab = Resources.Load<GameObject>(name);
		
		if (prefab == null)
		{
			LogManager.sharedManager.LogError("could not find prefab: " + name + " using request Tag:" + requestTag);
		}

        return prefab;
    }
	
	public AudioClip LoadSound(string name, string requestTag)
	{		
		// Sounds use their own table, which replaces only the tag and leaves the name unchanged.
		if (ResourceConversionTable.soundRequestTagConversionTable.ContainsKey(requestTag))
		{
			requestTag = ResourceConversionTable.soundRequestTagConversionTable[requestTag];
		}
		
		AudioClip sound;
		
		if (AssetBundleManager.instance.loadedAssetBundles.ContainsKey(requestTag))
		{
			var bundle = AssetBundleManager.instance.loadedAssetBundles[requestTag].bundle;
			sound = (AudioClip)bundle.LoadAsset(name, typeof(AudioClip));
			
			if (sound != null)
			{
				return sound;
			}
		}
				
		var soundName = requestTag + "/" + name; 
		sound = Resources.Load<AudioClip>(soundName);
		
		if (sound != null)
		{
			return sound;
		}
		
		var requirements = GameConfig.data.getStageRequirements(requestTag);
			
		if (requirements != null)
		{
			// Only the bundle lookup skips the request tag; the Resources lookup below runs for
			// every listed bundle, including the tag itself.
			foreach(string req_bundle_str in requirements.requiredAssetBundles)
			{
				if (req_bundle_str != requestTag && AssetBundleManager.instance.loadedAssetBundles.ContainsKey(req_bundle_str))
				{
					var bundle = AssetBundleManager.instance.loadedAssetBundles[req_bundle_str].bundle;
					sound = (AudioClip)bundle.LoadAsset(name, typeof(AudioClip));
					
					if (sound != null)
					{
						return sound;
					}	
				}	
				
				sound = Resources.Load<AudioClip>(req_bundle_str + "/" + name);
				
				if (sound != null)
				{
					return sound;
				}
			}
		}
		
		sound = Resources.Load<AudioClip>(name);
		
		if (sound == null)
		{
			LogManager.sharedManager.LogError("could not find audio clip: " + name);
		}
		
		return sound;
	}

    public TextAsset LoadTextAsset(string name, string requestTag)
    {
        TextAsset xml;
        // Text assets come only from the Resources folder under the tag, with no bundle or
        // bare-name fallback; a miss logs an error and returns null.
        var xmlName = requestTag + "/" + name;
        xml = Resources.Load<TextAsset>(xmlName);

        if (xml == null)
        {
            LogManager.sharedManager.LogError("could not find xml: " + xmlName);
        }

        return xml;
    }

}
