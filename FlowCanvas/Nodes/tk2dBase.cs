/*
 * Empty base that only groups tk2d nodes under one editor category and color.
 */
using UnityEngine;
using ParadoxNotion.Design;
using FlowCanvas.Nodes;

namespace FlowCanvas.Nodes{
	[Category("tk2d"), Color("ed53aa")]
	abstract public class tk2dBase : FlowNode {
	}
}
