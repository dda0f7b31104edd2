/*
 * Keeps the loaded default odds by skipping the server odds request.
 */
namespace MelriRia
{
	public class OddServiceTest : OddService
	{
		public OddServiceTest(MachineSettings settings) : base(settings) {}

		public override void pollOdds(IPlayer player, int lines)
		{

		}
	}
}
