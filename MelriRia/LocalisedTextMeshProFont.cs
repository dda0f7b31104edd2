using UnityEngine;
using TMPro;

namespace MelriRia
{
	/// <summary>
	/// Put beside a TextMeshPro label whose text is set from code: after each change the owner calls
	/// handleTextChange, which replaces the English text with its value in the loaded language.
	/// </summary>
	public class LocalisedTextMeshProFont : MonoBehaviour
	{
		public void handleTextChange()
		{
			TextMeshPro label = GetComponent<TextMeshPro>();
			if (label == null || string.IsNullOrEmpty(label.text))
			{
				return;
			}

			label.text = LocalizationManager.sharedManager.GetTextValue(label.text);
		}
	}
}
