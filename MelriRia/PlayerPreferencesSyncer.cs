using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Keeps a copy of the player's preferences on the game's server, so that progress survives a
	/// new install. Saving sends every key PlayerPreferencesWriter has written, with its kind and
	/// value; loading writes back each key the server returns and keeps the extra data blocks
	/// (such as the trail progress) for their owners to pick up with tryToGetExtraDataForType.
	///
	/// Server answers are JSON: {"success": true, "prefs": {"key": {"kind": "int", "value": "5"}, ...},
	/// "extra_data": [{"data_type": "TRAIL_DATA", ...}, ...]}.
	/// </summary>
	public class PlayerPreferencesSyncer
	{
		public enum EXTRA_DATA_TYPE
		{
			TRAIL_DATA
		}

		private const string SAVE_URL = "saveplayerprefs.php";
		private const string LOAD_URL = "loadplayerprefs.php";
		private const string SAVE_EXTRA_URL = "saveextraplayerprefs.php";

		private static PlayerPreferencesSyncer s_Instance;

		public static PlayerPreferencesSyncer instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new PlayerPreferencesSyncer();
				}
				return s_Instance;
			}
		}

		private readonly Dictionary<string, JSONObject> m_ExtraData = new Dictionary<string, JSONObject>();

		/// <summary>Every written key, as the "prefs" object of a save.</summary>
		public static JSONObject makePrefsJson()
		{
			JSONObject prefs = new JSONObject("{}");
			foreach (KeyValuePair<string, string> entry in PlayerPreferencesWriter.GetKnownKeys())
			{
				if (!PlayerPreferencesWriter.HasKey(entry.Key))
				{
					continue;
				}
				JSONObject pref = new JSONObject();
				pref.AddField("kind", entry.Value);
				pref.AddField("value", PlayerPreferencesWriter.GetAsText(entry.Key, entry.Value));
				prefs.AddField(entry.Key, pref);
			}
			return prefs;
		}

		public static void savePlayerPrefsToDB(Player player)
		{
			PlayerPreferencesWriter.Save();
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.addField("prefs", makePrefsJson().ToString());
			request.sendRequest(SAVE_URL, (ServerResponse response) =>
			{
				LogManager.sharedManager.Log("saveplayerprefs:" + response.text);
			});
		}

		/// <summary>
		/// onSuccess runs after the returned preferences are written and saved; an error, a missing
		/// answer or a false "success" calls onFailure and changes nothing.
		/// </summary>
		public void loadPlayerPrefsFromDB(Player player, Action onSuccess, Action onFailure)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest(LOAD_URL, (ServerResponse response) =>
			{
				if (!string.IsNullOrEmpty(response.error) || !applyLoadedPrefs(response.text))
				{
					if (onFailure != null)
					{
						onFailure();
					}
					return;
				}
				if (onSuccess != null)
				{
					onSuccess();
				}
			}, (ServerResponse response) =>
			{
				if (onFailure != null)
				{
					onFailure();
				}
			});
		}

		/// <summary>
		/// Writes back the preferences of a load answer and keeps its extra data; false when the
		/// answer is not a successful one.
		/// </summary>
		public bool applyLoadedPrefs(string answer)
		{
			if (string.IsNullOrEmpty(answer))
			{
				return false;
			}
			JSONObject json = new JSONObject(answer);
			if (!json.hasFieldOfType("success", JSONObject.Type.BOOL) || !json.GetField("success").b)
			{
				return false;
			}

			if (json.hasFieldOfType("prefs", JSONObject.Type.OBJECT))
			{
				JSONObject prefs = json.GetField("prefs");
				for (int i = 0; i < prefs.keys.Count; i++)
				{
					JSONObject pref = prefs.list[i];
					string kind;
					string value;
					if (pref.GetStringSafe(out kind, "kind") && pref.GetStringSafe(out value, "value")
						&& !PlayerPreferencesWriter.SetFromText(prefs.keys[i], kind, value))
					{
						LogManager.sharedManager.LogWarnning("player prefs: unreadable value for " + prefs.keys[i]);
					}
				}
				PlayerPreferencesWriter.Save();
			}

			if (json.hasFieldOfType("extra_data", JSONObject.Type.ARRAY))
			{
				foreach (JSONObject extra in json.GetField("extra_data").list)
				{
					string dataType;
					if (extra.GetStringSafe(out dataType, "data_type"))
					{
						m_ExtraData[dataType] = extra;
					}
				}
			}
			return true;
		}

		/// <summary>The block of this type from the last load, or null.</summary>
		public JSONObject tryToGetExtraDataForType(EXTRA_DATA_TYPE dataType)
		{
			JSONObject extra;
			if (m_ExtraData.TryGetValue(dataType.ToString(), out extra))
			{
				return extra;
			}
			return null;
		}

		/// <summary>
		/// Sends one extra data block; the fields must hold its "data_type".
		/// </summary>
		public void saveExtraPlayerPrefsToDB(Player player, Dictionary<string, string> extraData)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.addFields(extraData);
			request.sendRequest(SAVE_EXTRA_URL, (ServerResponse response) =>
			{
				LogManager.sharedManager.Log("saveextraplayerprefs:" + response.text);
			});
		}
	}
}
