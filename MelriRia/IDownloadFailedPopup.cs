/*
 * Popup for failed downloads, with settable title and description texts and a callback for when it
 * closes.
 */
namespace MelriRia
{
	public interface IDownloadFailedPopup
	{
		void Show(System.Action onPopupClose);
		void SetText(string titleText, string descriptionText);
	}
}
