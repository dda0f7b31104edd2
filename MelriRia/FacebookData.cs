using UnityEngine;

namespace MelriRia
{
	public class FacebookData
	{
		public static readonly string NOT_CONNECTED_STRING = "not_connected";
		public static readonly string FACEBOOK_DATA_PREFIX = "FB";

		public const string FACEBOOK_ID_ENTRY_TAG = "fbid";
		private string _fbid;

		public const string FACEBOOK_DID_CONNECT_ENTRY_TAG = "did_connect";
		private bool _didConnectToFB;
		public bool shouldShowDidConnect = false;

		public FacebookData ()
		{
			_fbid = NOT_CONNECTED_STRING;
			_didConnectToFB = false;
		}

		/// <summary>
		/// Facebook ID. Setting the ID will auto-save to the game data.
		/// </summary>
		public string fbid
		{
			get
			{
				return _fbid;
			}

			set
			{
				_fbid = value;
				// Store facebook id as we get it
				PlayerPreferencesWriter.SetString(getFieldKey(FACEBOOK_ID_ENTRY_TAG), _fbid);
				PlayerPreferencesWriter.Save();
			}
		}

		/// <summary>
		/// Whether or not we have connected to facebook at least once.
		/// </summary>
		public bool didConnectToFB
		{
			get
			{
				// While shouldShowDidConnect is set, this reports true whatever was stored, but
				// the stored value is left unchanged.
				if(shouldShowDidConnect)
				{
					return true;
				}
				return _didConnectToFB;
			}

			set
			{
				_didConnectToFB = value;
				// Store the bool as we go
				
				PlayerPreferencesWriter.SetInt(getFieldKey(FACEBOOK_DID_CONNECT_ENTRY_TAG), (_didConnectToFB) ? 1 : 0);
				PlayerPreferencesWriter.Save();
			}
		}

		/// <summary>
		/// Load our own data off disk. Facebook Manager owns the API.
		/// </summary>
		public void Load()
		{
			FacebookManager.instance.loadFacebookData( this );
		}

		private string getFieldKey( string fieldName )
		{
			// Keys take the form "FB_<field>", for example "FB_fbid", so they do not clash with
			// GameData keys.
			return string.Format( "{0}_{1}", FACEBOOK_DATA_PREFIX, fieldName );
		}
	}
}
