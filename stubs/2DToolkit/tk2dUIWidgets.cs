// Stand-in for 2D Toolkit's UI widgets tk2dUIToggleButton, tk2dUIProgressBar, tk2dUIScrollbar, tk2dUIScrollableArea,
// tk2dUITextInput, tk2dUITweenItem and tk2dUIMask (plug-in not shipped): each keeps its state (toggle state, value,
// content length and scroll value, text, focus, mask size) and raises its event when that state changes; nothing is
// drawn.
using System;
using UnityEngine;

public class tk2dUIToggleButton : MonoBehaviour
{
	// Item whose clicks flip the toggle (the toggle's own item when not set).
	public tk2dUIItem uiItem;
	[SerializeField] bool isOn = true;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn == value) return;
			isOn = value;
			if (OnToggle != null) OnToggle(this);
		}
	}

	void OnEnable()
	{
		if (uiItem == null) uiItem = GetComponent<tk2dUIItem>();
		if (uiItem != null) uiItem.OnClick += ButtonClick;
	}

	void OnDisable()
	{
		if (uiItem != null) uiItem.OnClick -= ButtonClick;
	}

	void ButtonClick()
	{
		IsOn = !IsOn;
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent;

	// Fill fraction, 0 to 1.
	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp01(value); }
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	[SerializeField] float percent;

	// Thumb position, 0 to 1.
	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp01(value); }
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }

	public GameObject contentContainer;
	public Axes scrollAxes = Axes.YAxis;
	[SerializeField] float contentLength = 1;
	[SerializeField] float visibleAreaLength = 1;
	[SerializeField] float percent;

	public event Action<tk2dUIScrollableArea> OnScroll;
	public event Action<tk2dUIScrollableArea> OnSwipeScrollStart;
	public event Action<tk2dUIScrollableArea> OnSwipeScrollEnd;

	public float ContentLength
	{
		get { return contentLength; }
		set { contentLength = value; MoveContent(); }
	}

	public float VisibleAreaLength
	{
		get { return visibleAreaLength; }
		set { visibleAreaLength = value; MoveContent(); }
	}

	// Scroll position, 0 (start) to 1 (end of the content).
	public float Value
	{
		get { return percent; }
		set
		{
			float clamped = Mathf.Clamp01(value);
			if (clamped == percent) return;
			percent = clamped;
			MoveContent();
			if (OnScroll != null) OnScroll(this);
		}
	}

	public void SetScrollPercentWithoutEvent(float newScrollPercent)
	{
		percent = Mathf.Clamp01(newScrollPercent);
		MoveContent();
	}

	// The content slides left (x axis) or up (y axis) by the scrolled part of its overflow.
	void MoveContent()
	{
		if (contentContainer == null) return;
		float offset = percent * Mathf.Max(0, contentLength - visibleAreaLength);
		Vector3 position = contentContainer.transform.localPosition;
		if (scrollAxes == Axes.XAxis) position.x = -offset;
		else position.y = offset;
		contentContainer.transform.localPosition = position;
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	// Item whose click gives the field the focus (the field's own item when not set).
	public tk2dUIItem selectionBtn;
	// Shown while the field has no focus.
	public GameObject unSelectedStateGO;
	public int maxCharacterLength = 30;
	[SerializeField] string text = "";
	bool isSelected;

	public bool IsFocus { get { return isSelected; } }

	public string Text
	{
		get { return text; }
		set
		{
			string newText = value ?? "";
			if (newText.Length > maxCharacterLength) newText = newText.Substring(0, maxCharacterLength);
			text = newText;
		}
	}

	void OnEnable()
	{
		if (selectionBtn == null) selectionBtn = GetComponent<tk2dUIItem>();
		if (selectionBtn != null) selectionBtn.OnClick += InputSelected;
	}

	void OnDisable()
	{
		if (selectionBtn != null) selectionBtn.OnClick -= InputSelected;
		isSelected = false;
	}

	void InputSelected()
	{
		isSelected = true;
	}
}

// Press/release scaling of a button; without rendering it has no state beyond being enabled.
public class tk2dUITweenItem : MonoBehaviour
{
}

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1, 1);
}
