using System;

namespace MelriRia
{
	/// <summary>
	/// Serialized entry of a Bonanza trail chapter; the chapter reads its medal requirements from
	/// its own component and the state of its challenges from the challenge data.
	/// </summary>
	[Serializable]
	public class BonanzaChapterData
	{
	}
}
