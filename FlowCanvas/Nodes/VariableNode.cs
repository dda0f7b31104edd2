/*
 * Base for variable nodes; SetVariable lets callers push a value, which subclasses may ignore.
 */
using UnityEngine;
using FlowCanvas;
using ParadoxNotion.Design;

namespace FlowCanvas.Nodes{
	[Category("Variables")]
	abstract public class VariableNode : FlowNode{
		abstract public void SetVariable(object o);
	}
}
