using UnityEngine;

/// <summary>
/// A component that shows a text (a text mesh of any kind), found with GetComponent by the screens
/// that write to it.
/// </summary>
public interface ITextComponent
{
	string text { get; set; }
	GameObject gameObject { get; }
	Transform transform { get; }
}
