/*
 * Collects game analytics and error reports and sends each event to the server script
 * reportevent.php; a few tags are also forwarded to AppsFlyer, and event names go to the Google
 * analytics bridge. The constructor hooks unhandled .NET exceptions and Error/Exception log
 * messages, and turns both into ERROR_EVENT reports that travel the same path as ordinary events.
 * Each event's own parameters are merged with two shared sets: one is dropped as a whole, and the
 * other is kept until its keys are removed one at a time. sharedManager creates one instance
 * lazily, and setPlayer supplies the player from which the standard parameters are built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
public class AnalyticsManager
{
    //Events
    private readonly string ERROR_EVENT = "ERROR_EVENT";

    GoogleAnalyticBridge googleAnalytics = new GoogleAnalyticBridge();

    static AnalyticsManager instance = null;

    private bool isEditor = false;
    private bool isReportingFailure = false;
    private IPlayer player = null;

    /// <summary>
    /// Per-session extras added to every database report unless the event has the same key;
    /// ClearSharedParameters drops them all at once.
    /// </summary>
    private Dictionary<string, string> sharedParameters = new Dictionary<string, string>();
    /// <summary>
    /// Merged like sharedParameters but with no size limit, and left untouched by
    /// ClearSharedParameters.
    /// </summary>
    private Dictionary<string, string> persistentSharedParmeters = new Dictionary<string, string>();

    const int maxSharedParamets = 5;

    public AnalyticsManager()
    {
        LogManager.sharedManager.Log("AnalyticsManager Register to System logs");
        AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;
        LogManager.sharedManager.RegisterForLogs(LogCallbackHandler);

    }

    public void setSharedParameter(string key, string value)
    {
        // Replacing the value of a key that is already present is always allowed, even when the
        // dictionary is at its limit.
        if(!sharedParameters.ContainsKey(key))
        {
            // The check runs before the add and uses a strict comparison. With 5 keys, 5 < 5 is
            // false, so a sixth key is added. With 6 keys, 5 < 6 is true and the new key is
            // refused, so at most 6 keys are held.
            if(maxSharedParamets < sharedParameters.Count)
            {
                LogManager.sharedManager.LogWarnning("AnalyticsManager::Tried to insert a Shared Parameter passed max shared parameters using key:" + key);
                return;
            }
            sharedParameters.Add(key, value);
        }
        else
        {
            sharedParameters[key] = value;
        }
    }

    public void removeSharedParameter(string key, string value)
    {
        if(sharedParameters.ContainsKey(key))
        {
            sharedParameters.Remove(key);
        }
    }

    public void setPersistentSharedParameter(string key, string value)
    {
        if(!persistentSharedParmeters.ContainsKey(key))
        {
            persistentSharedParmeters.Add(key, value);
        }
        else
        {
            persistentSharedParmeters[key] = value;
        }
    }

    public void removePersistentSharedParameter(string key)
    {
        if(persistentSharedParmeters.ContainsKey(key))
        {
            persistentSharedParmeters.Remove(key);
        }
    }

    public void ClearSharedParameters()
    {
        sharedParameters.Clear();
    }

    /// <summary>
    /// The first call builds the instance, and with it registers the error hooks; later calls
    /// return that same object.
    /// </summary>
    public static AnalyticsManager sharedManager()
    {
        if(instance == null)
        {
            instance = new AnalyticsManager();
        }
        return instance;
    }
    
    public void setPlayer(IPlayer player)
    {
        this.player = player;
    }

#region Error Reporting
     /// <summary>
     /// Objects that aren't Exception are dropped. The catch keeps a failure during reporting from
     /// escaping this handler and writes only its message to the Unity log.
     /// </summary>
     void HandleUnhandledException (object sender, UnhandledExceptionEventArgs args)
    {
        if(args == null || args.ExceptionObject == null)
        {
            return;
        }
        if(!(args.ExceptionObject is Exception))
        {
            return;
        }
        try
        {
            Exception e = (Exception)args.ExceptionObject;
            OnError(e, args.IsTerminating);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private void LogCallbackHandler (string name, string stack, LogType type)
    {
        // Only Error and Exception messages are reported; warnings and plain logs fall through the
        // switch.
        switch(type)
        {
        case LogType.Error:
        case LogType.Exception:
            try
            {
                OnError(name, stack);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            break;
        }
    }
    
    private void OnError(string name, string stack)
    {
        if(!isEditor)
        {
            // Sends the log text as Message and its stack as StackTrace;
            // reportEventWithStandardParameters adds the player's standard fields.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("StackTrace", stack);
            parameters.Add("Message", name);
            reportEventWithStandardParameters(ERROR_EVENT, parameters);
        }
    }


    private void OnError(Exception e, bool isTerminating)
    {
        if(!isEditor)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("StackTrace", e.StackTrace);
            parameters.Add("isTerminating", isTerminating.ToString());
            parameters.Add("Message", e.Message);
            parameters.Add("Source", e.Source);
            reportEventWithStandardParameters(ERROR_EVENT, parameters);
        }
    }

#endregion

    public void ReportSpin(
		long winAmount, 
		int lines, 
		long total_bet, 
		string odds_id, 
		string spin_tag, 
		int tier, 
		float addedTierPremiumBalance, 
		string race_id = "N/A", 
		long original_bet = 0)
    {
		Dictionary<string, string> paramters = Reporter.makeSpinReport (
			player, 
			winAmount, 
			lines, 
			total_bet, 
			odds_id, 
			spin_tag, 
			original_bet, 
			tier, 
			addedTierPremiumBalance);
				
        // "N/A" is the default meaning no race, so race_id is added only when a caller passes some
        // other value.
        if(race_id != "N/A")
        {		
          paramters.Add("race_id", race_id);
        }
		
        // Goes through reportEvent rather than the standard-parameter path, so the server gets the
        // fields from Reporter.makeSpinReport plus the shared sets.
        reportEvent("SPIN", paramters);
    }
		
    [Obsolete]
    public void reportEvent(string event_tag, Dictionary<string, string> parameters = null)
    {
        // With no parameters, the event is logged by name and an empty dictionary is made so
        // reportEventToDataBase has something to iterate.
        if (parameters == null) {
				logEvent (event_tag);
				parameters = new Dictionary<string, string> ();
		} else {
				logEvent (event_tag, parameters);
		}
		
        reportEventToDataBase(event_tag, parameters);
    }

    public void reportEventWithStandardParameters(string event_tag)
    {
        Dictionary<string, string> parameters = Reporter.makeStandardReport(player);
        reportEventToDataBase(event_tag, parameters);
        logEvent(event_tag);
    }

    public void reportEventWithStandardParameters(string event_tag, Dictionary<string, string> parameters)
    {		
        // The database gets the merged standard set, while logEvent gets only the caller's
        // dictionary.
        Dictionary<string, string> standardParameters = Reporter.makeStandardReportWithParameters(player, parameters);
        reportEventToDataBase(event_tag, standardParameters);
        logEvent(event_tag, parameters);
    }

    private void reportEventToDataBase(string event_tag, Dictionary<string, string> parameters)
    {
        try
        {
            ServerRequest requestToServer = ServerRequest.createRequest();

			requestToServer.addField("event_tag", event_tag);
            
            // The event's own keys are added first, which gives them precedence: a shared or
            // persistent key is skipped when the event already has it. A key found in both shared
            // sets but not in the event is added twice, once from each.
            foreach(string key in parameters.Keys)
            {
                requestToServer.addField(key, parameters[key]);
            }
            
            foreach(string key in sharedParameters.Keys)
            {
                if(!parameters.ContainsKey(key))
                {
                    requestToServer.addField(key, sharedParameters[key]);
                }
            }
            
            foreach(string key in persistentSharedParmeters.Keys)
            {
                if(!parameters.ContainsKey(key))
                {
                    requestToServer.addField(key, persistentSharedParmeters[key]);
                }
            }
			// The response callback is empty, so the send is fire-and-forget and the server's
			// reply is not checked here.
			requestToServer.sendRequest("reportevent.php", 
	                                    (ServerResponse www) => {});

            // Runs only if building and sending the request did not throw; otherwise control lands
            // in the catch and AppsFlyer is skipped.
            ReportToAppsflyer(event_tag, parameters);

        }
        catch(Exception e)
        {
            Dictionary<string, string> crashParameters = new Dictionary<string, string>();
            crashParameters.Add("message", e.Message);
            googleAnalytics.logEvent("reportEvent crash AnalyticsManager");
            // A report that fails is sent again as ERROR_EVENT through the same path; a failure
            // while doing so is not reported again.
            if (!isReportingFailure)
            {
                isReportingFailure = true;
                try
                {
                    Debug.LogError(e.Message);
                    OnError(e, false);
                }
                finally
                {
                    // Reset in finally so the guard clears even if OnError throws, which lets a
                    // later, separate failure be reported.
                    isReportingFailure = false;
                }
            }
        }
    }

    private void ReportToAppsflyer(string event_tag, Dictionary<string, string> parameters)
    {
        // Only four event tags reach AppsFlyer, each with an empty payload; the two ad-related
        // tags also send a generic ad_action event.
        if (event_tag == "INTERSTITIAL_CLICKED")
        {
            AppsFlyer.trackRichEvent(event_tag, new Dictionary<string, string>());
            AppsFlyer.trackRichEvent("ad_action", new Dictionary<string, string>());
        }
        
        if(event_tag == Reporter.REPORT_FREE_COINS_VIDEO_SEEN)
        {
            AppsFlyer.trackRichEvent(event_tag, new Dictionary<string, string>());
            AppsFlyer.trackRichEvent("ad_action", new Dictionary<string, string>());
        }
        
        if (event_tag == "COIN_STORE_OPEN")
        {
            AppsFlyer.trackRichEvent(event_tag, new Dictionary<string, string>());
        }

        if (event_tag == "COIN_STORE_BUY_PRESS")
        {
            AppsFlyer.trackRichEvent(event_tag, new Dictionary<string, string>());
        }
    }

    private void logEvent(string log)
    {
        // The name always goes to the local log; the analytics call is skipped in the editor.
        LogManager.sharedManager.Log(log);
        if (!isEditor)
        {
            googleAnalytics.logEvent(log);            
        }
    }

    private void logEvent(string log, Dictionary<string, string> parameters)
    {
        if (!isEditor)
        {
            googleAnalytics.logEvent(log); 
        }
    }

    public void LogTimingEvent(string action)
    {
        // Unlike the other bridge calls, this one is not gated by isEditor.
        googleAnalytics.logTimingEvent(action);
    }

}
}
