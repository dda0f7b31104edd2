/*
 * Adjusts variable reel weights; because it returns nothing, any change is made to the passed
 * array itself.
 */
namespace MelriRia
{
	public interface IConstantReelWeightsModifier
	{
		void modifyVariableReelWeights(int[] variableReelWeights);
	}
}
