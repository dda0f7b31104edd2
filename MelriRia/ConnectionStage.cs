/*
 * Checks the player's login with the server and then either moves on to the next stage or stops
 * the app. setPlayer is the entry point: it stores the player and calls connect, which posts the
 * standard request to the login endpoint and passes the reply to onResponse or onErrorResponse. A
 * valid reply replaces this stage with the asset bundle picked by m_AssetBundleIndex. An invalid
 * reply shows an alert worded by the server, whose button quits. A network failure, or a reply
 * without isvalid, offers a retry that calls connect again.
 */
using MelriRia;
using UnityEngine;

namespace MelriRia
{
public class ConnectionStage : AbstractStage
{
	private static readonly string URL = "login.php";

	public string STAGE_NAME = "connectionstage";
	
	/// <summary>
	/// When isvalid is true this is used as an index into ASSET_BUNDLE_CONFIGURATIONS, so it must
	/// lie inside that list.
	/// </summary>
	[Header("Index in GameConfig.AssetBundles of the Stage to open on valid connection:")]
	public int m_AssetBundleIndex = 1;

	[Space(height: 10f)]
	public GameObject m_TextObject;
	
	public GameObject m_BufferObject;
	
	private ITextComponent m_Text;
	
	private Player m_Player;

	private int m_ConnectionTries;

	/// <summary>
	/// Accepts isvalid as a JSON bool or as a string. bool.TryParse ignores case, so "True" gives
	/// true, while "yes" fails to parse and leaves isvalid false, which counts as an invalid login
	/// rather than an error.
	/// </summary>
	void onResponse(JSONObject response)
	{
		bool isvalid = false;
		
		if (response.hasFieldOfType("isvalid", JSONObject.Type.BOOL))
		{
			isvalid = response.GetField("isvalid").b;
		}
		else if (response.hasFieldOfType("isvalid", JSONObject.Type.STRING))
		{
			bool.TryParse(response.GetField("isvalid").str, out isvalid);
		}
		else
		{
			// An isvalid that is missing or of another type is handled like a network failure and
			// offers the retry dialog.
			onErrorResponse(string.Empty);
			return;
		}

		if (isvalid)
		{
			AppEnvironment.instance.ReplaceStage(GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS[m_AssetBundleIndex].name, StageOpenTriggerType.OnApplicationLaunch);
			return;
		}

		showScreenText(false);
		showBufferIndication(false);

		string buttonText = string.Empty;
		string text = string.Empty;

		if (response.hasFieldOfType("buttontext", JSONObject.Type.STRING))
		{
			buttonText = response.GetField("buttontext").str;
		}

		if (response.hasFieldOfType("text", JSONObject.Type.STRING))
		{
			text = response.GetField("text").str;
		}

        Dialog alert = DialogManager.sharedManager().displayAlert(DialogManager.EXIT_DIALOG_NAME, text, buttonText, GameConfig.data.FIRST_STAGE);
        if (alert != null)
        {
            alert.onButton1Press = delegate()
            {
                LogManager.sharedManager.Log("Exit");
                AnalyticsManager.sharedManager().reportEvent("Application Quit", null);
                Application.Quit();
            };
        }
	}


	private void onErrorResponse(string error_response)
	{
		// The dialog text is fixed, and the error string passed in is not shown; each Yes starts a
		// fresh request through connect.
		Dialog dialog = DialogManager.sharedManager().displayDialog(DialogManager.EXIT_DIALOG_NAME, "An error with the network\nhas occured, try again?", "No", "Yes", GameConfig.data.FIRST_STAGE, false);
		if (dialog != null)
		{
			dialog.onButton1Press = delegate()
			{
				LogManager.sharedManager.Log("Exit");
				AnalyticsManager.sharedManager().reportEvent("Application Quit", null);
				Application.Quit();
			};
	
			dialog.onButton2Press = delegate()
			{
				connect();
			};
		}
	}


	private void connect()
	{
		updateScreenText("Connecting...");
		showBufferIndication(true);
		
		ServerRequest request = Reporter.getStandardServerRequest(m_Player);
		request.sendRequest(URL,
			delegate(ServerResponse raw_response)
			{
				JSONObject response = new JSONObject(raw_response.text);
				onResponse(response);
			}, 
			delegate(ServerResponse raw_error_response)
			{
				onErrorResponse(raw_error_response.error);
			});
	}
	#region implemented abstract members of AbstractStage

	public override void open (System.Action onCompletion)
	{
	}

	public override void close (System.Action onCompletion)
	{
	}

	#endregion
	
	void Awake ()
	{
		// m_TextObject is used here without a null check, so it must be assigned before the object
		// wakes; the show and update helpers below accept null.
		m_Text = m_TextObject.GetComponent<ITextComponent>();
	}
	
	void Start()
	{
	}

	#region private	

	private void showBufferIndication(bool show)
	{
		if (m_BufferObject != null)
		{
			m_BufferObject.SetActive(show);
		}
	}
	
	private void showScreenText(bool show)
	{
		if (m_TextObject != null)
		{
			m_TextObject.SetActive(show);
		}
	}
	
	private void updateScreenText(string text)
	{
		if (m_Text != null)
		{
			m_Text.text = text;
		}
	}
	#endregion
	#region implemented abstract members of AbstractStage

	public override void setPlayer (Player player)
	{
		m_Player = player;
		connect();
	}

	#endregion

	#region implemented abstract members of AbstractStage


	public override string getStageName()
	{
		return STAGE_NAME;
	}
	

	#endregion
}
}
