using System;
using System.Xml.Serialization;

namespace MelriRia
{
	/// <summary>
	/// The stage data the machine was opened with (a race, a challenge, a gift), kept with its
	/// settings for the spin services and reels; it is set at run time, never read from XML.
	/// </summary>
	[Serializable]
	public class InstanceStageData
	{
		[XmlIgnore]
		[NonSerialized]
		public IStageData stageData;
	}
}
