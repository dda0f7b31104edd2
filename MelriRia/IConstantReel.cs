/*
 * Supplies constant reel definitions as jagged string arrays, either for scatter or looked up by
 * name.
 */
namespace MelriRia
{
	public interface IConstantReel
	{
		string[][] getScatterConstantReelsDefinitions();
		string[][] getConstantReelsDefinitions(string name);
	}
}
