using UnityEngine;
using MelriRia;

/// <summary>
/// Label on a text mesh of the same object that shows English text in the loaded language
/// (through LocalizationManager).
/// </summary>
public class LocalisedText : MonoBehaviour, ILocalisedText
{
	public void SetText(string englishText)
	{
		string shown = englishText;
		if (!string.IsNullOrEmpty(englishText))
		{
			shown = LocalizationManager.sharedManager.GetTextValue(englishText);
		}
		ITextComponent textComponent = GetComponent<ITextComponent>();
		if (textComponent != null)
		{
			textComponent.text = shown;
			return;
		}
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		if (textMesh != null)
		{
			textMesh.text = shown;
		}
	}
}
