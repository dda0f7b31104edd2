/*
 * Sends one form POST to the app's host, reports the outcome through callbacks, and then destroys
 * its own GameObject. createRequest makes a fresh object for each request. addField stores each
 * field both in a WWWForm, which sendSessionRequest uses, and in a list, which sendRequest uses.
 * The send methods start a coroutine that waits for the request and then calls onCompletion or
 * onFailure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using MelriRia;
using UnityEngine;

public class ServerRequest : MonoBehaviour
{
	public delegate void OnCompletion(ServerResponse completedRequest);

	public delegate void OnFailure(ServerResponse completedRequest);

	private OnCompletion	onCompletion;
	
	private OnFailure		onFailure;
	
	private WWWForm			form;
	private List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();


	private void Awake()
	{
		form = new WWWForm();
	}


	void OnDestroy()
	{
		onCompletion	= null;
		onFailure		= null;
	}


	public static ServerRequest createRequest()
	{
		GameObject go = new GameObject("ServerRequest");
		return go.AddComponent<ServerRequest>();
	}


	public void addField(string fieldName, int val)
	{
		form.AddField(fieldName, val);
		m_Fields.Add(new KeyValuePair<string, string>(fieldName, val.ToString()));
	}


	public void addField(string fieldName, string val)
	{
		// A null key or value is skipped with a warning and is added to neither store.
		if (fieldName == null || val == null)
		{
			LogManager.sharedManager.LogWarnning(string.Format("ServerRequest field key or value is null key:{0} value:{1}", fieldName, val));
			return;
		}
		m_Fields.Add(new KeyValuePair<string, string>(fieldName, val));
		form.AddField(fieldName, val);
	}


	public void addFields(Dictionary<string, string> parameters)
	{
		foreach (var parameter in parameters)
		{
			addField(parameter.Key, parameter.Value);
		}
	}


	public void sendRequest(string requestUrl)
	{
		sendRequest(requestUrl, null, null);
	}


	public void sendRequest(string requestUrl, OnCompletion onCompletion)
	{
	
		sendRequest(requestUrl, onCompletion, null);
	}
	
	public void sendRequest(string requestUrl, OnCompletion onCompletion, OnFailure onFailure)
	{
		// requestUrl is a path under the configured host, joined to it with a slash; the list
		// fields are added as UTF-8.
		string sendURL = string.Format("https://{0}/{1}", AppSettingsManager.Instance.HOST, requestUrl);
		HTTPRequest request = new HTTPRequest(new Uri(sendURL), HTTPMethods.Post);
		foreach (var pair in m_Fields)
		{
			request.AddField(pair.Key, pair.Value, System.Text.Encoding.UTF8);
		}
		
		request.Send();
		// The callbacks are stored before the coroutine starts, and that coroutine is the only
		// place they are read.
		this.onCompletion = onCompletion;
		this.onFailure = onFailure;
		StartCoroutine(getResult(request));
	}


	public void sendSessionRequest(string requestUrl, string sessionId, OnCompletion onCompletion)
	{
		// Passes the session id as a PHPSESSID query parameter and posts the WWWForm fields; only
		// onCompletion is set here.
		string sendURL = string.Format("https://{0}/{1}?PHPSESSID={2}", AppSettingsManager.Instance.HOST, requestUrl, sessionId);
		HTTPRequest request = new HTTPRequest(new Uri(sendURL), HTTPMethods.Post);
		request.SetFields(form);
		request.Send();
		
		this.onCompletion = onCompletion;
		StartCoroutine(getResult(request));
	}


	#region private methods

	private IEnumerator getResult(HTTPRequest www)
	{
		// HTTPRequest can be enumerated, so this waits until the request has ended.
		yield return StartCoroutine(www);
		// Finished covers any received response, including non-success status codes, which reach
		// onCompletion with ServerResponse.error set; aborts, timeouts and errors with no response
		// go to onFailure.
		if (www.State == HTTPRequestStates.Finished)
		{
			if (onCompletion != null)
			{
				onCompletion(new ServerResponse(www));
			}
		}
		else
		{
			// Something went wrong
			if (onFailure != null)
			{
				onFailure(new ServerResponse(www));
			}
			
			if (www.State == HTTPRequestStates.TimedOut)
			{
				Debug.LogError("error www: Processing the request Timed Out --- " + www.Uri);
			}
			else if (www.State == HTTPRequestStates.ConnectionTimedOut)
			{
				Debug.LogError("error www: Connection Timed Out --- " + www.Uri);
			}
			else
			{
				Debug.LogError("error www: " + www.Uri);
			}
		}
		
		// Waits one more frame after the callbacks have run before destroying the object.
		yield return null;
		Destroy(gameObject);
	}


	private IEnumerator getResult(WWW www)
	{
		yield return www;
		// An empty error string counts as success, just as null does.
		if (www.error == null || www.error == string.Empty)
		{
			if (onCompletion != null)
			{
				onCompletion(new ServerResponse(www));
			}
		}
		else
		{
			if (onFailure != null)
			{
				onFailure(new ServerResponse(www));
			}
			Debug.LogError("error www: " + www.error + " --- " + www.url);
		}

		yield return null;
		Destroy(gameObject);
	}

	#endregion

}
