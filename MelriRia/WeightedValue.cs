/*
 * Serializable integer value paired with an integer weight, which Weight exposes read-only.
 */
using UnityEngine;

namespace MelriRia
{
    [System.Serializable]
    public class WeightedValue : IWeightedProperty
    {
        public int value;
        public int weight;

        #region IWeightedProperty implementation
		public int Weight { get { return weight; } }
		#endregion
	}
}
