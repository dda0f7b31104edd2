namespace MelriRia
{
	/// <summary>
	/// A screen that handles the device's back button while it is on top.
	/// </summary>
	public interface IBackButtonListener
	{
		void onBackButtonPress();
	}
}
