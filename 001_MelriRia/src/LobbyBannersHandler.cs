using System;
using UnityEngine;
using MelriRia;


public class LobbyBannersHandler
{
    static string bannersPath;

    public static Action onComplete;
	public static bool canBannersBePlaced;

	static ServerRequest.OnCompletion efp;

    /// <summary>
    /// The completion handler is built once and reused for every request; onComplete runs only when
    /// the response has a bannerAddress field.
    /// </summary>
    public static void getBannersPath(IPlayer player)
    {
        ServerRequest serverRequest = Reporter.getStandardServerRequest(player);
        ServerRequest serverRequest1 = serverRequest;
        string str = "getlobbybanners.php";
        if (efp == null)
        {
            efp = (ServerResponse www) =>
			{
				MelriRia.LogManager.sharedManager.Log("getlobbybanners:" + www.text);
				JSONObject jSONObject = new JSONObject(www.text, false);
				if (jSONObject)
				{
					JSONObject fields = jSONObject.GetField("bannerAddress");
					if (fields)
					{
						bannersPath = fields.str;
						canBannersBePlaced = true;
						if (onComplete != null)
						{
							onComplete();
						}
					}
				}
			};
        }
        serverRequest1.sendRequest(str, efp);
    }

    /// <summary>
    /// The result begins with just "/" when no path has been fetched yet.
    /// </summary>
    public static string getBannerPathForMachine(string machineName)
    {
        return string.Concat(bannersPath, "/", machineName, ".png");
    }
}
