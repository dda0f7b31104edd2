/*
 * Drop-down menu exposing settable callbacks for settings, contact, fan page, social connect and
 * inbox items. It also has an inbox-count setter and a flag for an override settings button.
 */
namespace MelriRia
{
	public interface IDropDownMenuGUI
	{
		System.Action onSettingsScreenOpen { get; set; }
		System.Action onContactScreenOpen { get; set; }
		System.Action onFanPageClick { get; set; }
		System.Action onFacebookConnectClick { get; set; }
		System.Action onInboxClick { get; set; }
		void setInboxCount(int inboxCount);
		bool hasOverrideSettingsButton { get; }
	}
}
