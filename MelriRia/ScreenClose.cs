/*
 * When In fires, a handler is added to the Screen input's onClose event and the flow continues
 * through Out at once. Closing the screen later fires On Close with the same flow. Each pass
 * through In adds another handler.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Name("Set Screen On Close")]
    [Category("MelriRia")]
    public sealed class ScreenClose : FlowControlNode
    {
        object m_Data;
        
        public ScreenClose() { }
 
        protected override void RegisterPorts()
        {
            var screen	= AddValueInput<Screen>("Screen");
			var next    = AddFlowOutput("Out");
            var close	= AddFlowOutput("On Close");
			
			AddFlowInput("In", (f) => {
                ( screen.value ).onClose += delegate(Screen s)
				{
					close.Call ( f );
				};
                next.Call ( f );
            });
        }
    }
}
