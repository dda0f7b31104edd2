using MelriRia;
using UnityEngine;

/// <summary>
/// One bucket of a pick screen: every item shot into it adds to its count, and the count shown on
/// its label (when it has one).
/// </summary>
public class ItemSelectionBucket : MonoBehaviour
{
	public GameObject countTextObject;

	public int itemsInBucket { get; private set; }

	public void addItemToBucket()
	{
		itemsInBucket++;
		if (countTextObject != null)
		{
			ITextComponent text = countTextObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
			if (text != null)
			{
				text.text = itemsInBucket.ToString();
			}
		}
	}
}
