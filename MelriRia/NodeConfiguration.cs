using System;

namespace MelriRia
{
	/// <summary>
	/// Settings of the node side experience: the graph asset that each NodeSideExperience clones and runs.
	/// </summary>
	[Serializable]
	public class NodeConfiguration
	{
		public SideExperienceGraph graph;
	}
}
