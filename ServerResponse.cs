/*
 * Reduces a finished request to an error string and a body text for the ServerRequest callbacks.
 */
using System;
using BestHTTP;
using UnityEngine;

public class ServerResponse
{
	public ServerResponse(HTTPRequest request)
	{
		HTTPResponse response = request.Response;
		// With a response, error holds its message only when it did not succeed. With no response
		// but an exception, error is the exception message and text stays null. With neither, both
		// are null.
		if (response != null)
		{
			error = !response.IsSuccess ? response.Message : null;
			text = response.DataAsText;
		}
		else if (request.Exception != null)
		{
			error = request.Exception.Message;
		}
	}


	public ServerResponse(WWW response)
	{
		error = response.error;
		text = response.text;
	}

	#region properties

	public string text
	{
		get { return m_text; }
		set { m_text = value; }
	}


	public string error
	{
		get { return m_error; }
		set { m_error = value; }
	}

	#endregion

	#region private

	private string m_error;
	private string m_text;

	#endregion
}
