/*
 * Hands the variable reel weight array to an optional callback, which receives the same array and
 * can change it in place; with no callback set, the weights are left as given.
 */
using System;

namespace MelriRia {
	public class DebugReelWeightsModifier : IConstantReelWeightsModifier {

		public Action<int[]> onModifiyReelWeights;

		public DebugReelWeightsModifier()
		{
		}
		
		#region IConstantReelWeightsModifier implementation

		public void modifyVariableReelWeights( int[] variableReelWeights )
		{
            if (onModifiyReelWeights != null)
            {
                onModifiyReelWeights(variableReelWeights);
            }
		}
		
		#endregion
	}

}
