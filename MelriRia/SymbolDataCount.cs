/*
 * A value node reporting how many current symbol entries the owning graph holds, and whether there
 * are any. Both outputs read the list again each time they are pulled, and the owning graph must
 * be a SideExperienceDisplayGraph.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("SideExperience Display")]
    public sealed class SymbolDataCount : FlowControlNode
    {
        public SymbolDataCount() { }
        protected override void RegisterPorts()
        {
            this.AddValueOutput<int>("Count", () =>
            {
                return ( graph as SideExperienceDisplayGraph ).currentSymbolsData.Count;
            });
            
            this.AddValueOutput<bool>("Exists", () =>
            {
                return ( graph as SideExperienceDisplayGraph ).currentSymbolsData.Count > 0;
            });
        }
    }
}
