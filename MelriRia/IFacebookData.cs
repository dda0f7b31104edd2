/*
 * Stores a social account ID plus two separate flags, did-connect and is-connected, each with its
 * own getter and setter.
 */
namespace MelriRia
{
	public interface IFacebookData
	{
		void setFacebookID(string fbid);
		string getFacebookID();
		bool didConnectToFB();
		void setDidConnectToFB(bool didConnectToFB);
		bool isConnectedToFB();
		void setIsConnectedToFB(bool state);
	}
}
