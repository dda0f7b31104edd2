/*
 * Switches a label's color to the disabled-bet look and reverts it to the enabled look.
 */
namespace MelriRia
{
	public interface ILabelFontChanger
	{
		void ChangeColorToDisabledBet();
		void RevertColorToEnabledBet();
	}
}
