namespace MelriRia
{
	/// <summary>
	/// The lobby skin's big win screen: the same as WinBigScreen, ended by its collect button.
	/// </summary>
	public class PandaBigWinScreen : WinBigScreen
	{
		public tk2dUIItem _collectButton;

		protected override tk2dUIItem closeItem
		{
			get { return _collectButton; }
		}
	}
}
