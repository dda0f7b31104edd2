using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The assets a stage needs: names of the prefabs, sounds, text assets and scenes loaded with it,
	/// and the extra prefabs and sounds it may load later.
	/// </summary>
	public interface IStageSettings
	{
		List<string> requiredPrefabs { get; }

		List<string> requiredSounds { get; }

		List<string> requiredTextAssets { get; }

		List<string> extraPrefabs { get; }

		List<string> extraSounds { get; }

		List<string> requiredScenes { get; }
	}
}
