/*
 * Fetches the banner base address from the server and builds per-machine banner image paths from
 * it. getBannersPath sends the request, and the response handler, created once and reused on later
 * calls, stores the address, sets canBannersBePlaced and calls onComplete.
 */
using System;
using UnityEngine;
using MelriRia;


public class LobbyBannersHandler
{
    static string bannersPath;

    public static Action onComplete;
	public static bool canBannersBePlaced;

	static ServerRequest.OnCompletion onBannersResponse;

    public static void getBannersPath(IPlayer player)
    {
        ServerRequest serverRequest = Reporter.getStandardServerRequest(player);
        string scriptName = "getlobbybanners.php";
        if (onBannersResponse == null)
        {
            onBannersResponse = (ServerResponse response) =>
			{
				MelriRia.LogManager.sharedManager.Log("getlobbybanners:" + response.text);
				JSONObject json = new JSONObject(response.text, false);
				// Nothing is stored or called when the text fails to parse or has no bannerAddress
				// field.
				if (json)
				{
					JSONObject bannerAddress = json.GetField("bannerAddress");
					if (bannerAddress)
					{
						bannersPath = bannerAddress.str;
						canBannersBePlaced = true;
						if (onComplete != null)
						{
							onComplete();
						}
					}
				}
			};
        }
        serverRequest.sendRequest(scriptName, onBannersResponse);
    }

    /// <summary>
    /// Before a response arrives bannersPath is null, which Concat treats as empty, so "slots"
    /// gives "/slots.png".
    /// </summary>
    public static string getBannerPathForMachine(string machineName)
    {
        return string.Concat(bannersPath, "/", machineName, ".png");
    }
}
