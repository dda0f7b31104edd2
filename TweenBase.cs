using UnityEngine;
using FlowCanvas;
using ParadoxNotion.Design;

/// <summary>
/// Places the tween nodes (Tween, ValueTween, Get Tween Target, Get Tween Value, Position Config) in one
/// editor category.
/// </summary>
[Category("Tween")]
public abstract class TweenBase : FlowNode {
}
