/*
 * Win box of a machine GUI, initialised from settings and given a text component. It sets its
 * initial label, shows a win against the total bet, reacts to spin start and resets to a given
 * amount.
 */
namespace MelriRia
{
	public interface IMachineGUIWinBoxComponent
	{
		void initializeWinBoxComponent(MachineSettings machineSettings);
		void setWinTextComponent(ITextComponent winText);
		void setInitialWinLabelText();
		void setWinAmount(long winAmount, long totalBet);
		void onSpinStart();
		void resetWinAmount(long currentWinAmount);
	}
}
