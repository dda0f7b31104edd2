using System;
using UnityEngine;
using MelriRia;

/// <summary>
/// Inspector slot for a text component (any ITextComponent on the given object) that shows English
/// text in the loaded language; used where the label is not a LocalisedText.
/// </summary>
[Serializable]
public class LocalisedITextComponent : ILocalisedText
{
	public GameObject textObject;

	public GameObject gameObject
	{
		get { return textObject; }
	}

	public Transform transform
	{
		get { return textObject.transform; }
	}

	public void SetText(string englishText)
	{
		ITextComponent textComponent = textObject.GetComponent<ITextComponent>();
		if (textComponent == null)
		{
			return;
		}
		textComponent.text = string.IsNullOrEmpty(englishText) ? englishText : LocalizationManager.sharedManager.GetTextValue(englishText);
	}
}
