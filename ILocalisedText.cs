using UnityEngine;

/// <summary>
/// A label that takes English text and shows it in the player's language.
/// </summary>
public interface ILocalisedText
{
	void SetText(string englishText);
	GameObject gameObject { get; }
	Transform transform { get; }
}
