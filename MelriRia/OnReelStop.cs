/*
 * An entry node fired from code rather than from a flow input. Downstream nodes read Index and
 * Reel, which hold the values from the most recent run call.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("SideExperience Display")]
    public sealed class OnReelStop : FlowControlNode
    {
        private int m_Index;
        private Reel m_Reel;
        private FlowOutput m_Out;

        public OnReelStop() { }
        protected override void RegisterPorts()
        {
            this.AddValueOutput<int>("Index", () =>
            {
                return m_Index;
            });
            
            this.AddValueOutput<Reel>("Reel", () =>
            {
                return m_Reel;
            });
            m_Out = AddFlowOutput("Out");
        }
        
        /// <summary>
        /// Stores the reel and its index before firing, so nodes pulled during the flow see this
        /// call's values. m_Out exists only after RegisterPorts has run.
        /// </summary>
        public void run(int index, Reel reel)
        {
            m_Reel = reel;
            m_Index = index;
            m_Out.Call ( new Flow ( 1 ) );
        }
    }
}
