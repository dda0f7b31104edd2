using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the dancing wild experience.
	/// </summary>
	[Serializable]
	public class DancingWildConfiguration
	{
	}
}
