/*
 * A value-only node. Each time the Symbol output is read, it returns the symbol at Row and Col
 * from the reel system of the owning graph. The graph must be a SideExperienceDisplayGraph,
 * because the as-cast result is used directly.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("SideExperience Display")]
    public sealed class GetReelSymbol : FlowControlNode
    {
        public GetReelSymbol() { }
        protected override void RegisterPorts()
        {
            var row = this.AddValueInput<int>("Row");
            var col = this.AddValueInput<int>("Col");
            
            this.AddValueOutput<Symbol>("Symbol", () =>
            {
                return ( graph as SideExperienceDisplayGraph ).reelSystem.getSymbol ( row.value, col.value );
            });
        }
    }
}
