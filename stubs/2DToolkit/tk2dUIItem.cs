// Stand-in for 2D Toolkit's UI input tk2dUIItem, tk2dUITouch and tk2dUIManager (plug-in not shipped): no touch is read
// from the screen; a press goes through SimulateClick, which raises the item's events and messages in the toolkit's
// order (down, up, click, release).
using System;
using UnityEngine;

public struct tk2dUITouch
{
	public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnClickUIItem;

	// Receiver of the messages below (method names on its scripts; empty names send nothing).
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";

	bool isPressed;
	tk2dUITouch touch;

	public bool IsPressed { get { return isPressed; } }

	// Last touch on the item (screen position).
	public tk2dUITouch Touch { get { return touch; } }

	// A user's tap: press and release over the item. An inactive or disabled item takes no input.
	public void SimulateClick()
	{
		if (!isActiveAndEnabled) return;
		Press();
		if (!isPressed) return; // a handler cancelled the press
		isPressed = false;
		if (OnUp != null) OnUp();
		DoSendMessage(SendMessageOnUpMethodName);
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		DoSendMessage(SendMessageOnClickMethodName);
		if (OnRelease != null) OnRelease();
		DoSendMessage(SendMessageOnReleaseMethodName);
	}

	// The touch left the item while pressed: the press ends (up) without a click.
	public void Exit()
	{
		if (!isPressed) return;
		isPressed = false;
		if (OnUp != null) OnUp();
		DoSendMessage(SendMessageOnUpMethodName);
	}

	void Press()
	{
		isPressed = true;
		touch.position = Input.mousePosition;
		if (OnDown != null) OnDown();
		DoSendMessage(SendMessageOnDownMethodName);
	}

	// Drops the press without any event (the manager takes the touch away).
	internal void ClearPress()
	{
		isPressed = false;
	}

	void DoSendMessage(string methodName)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
		{
			sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
		}
	}
}

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;

	public static tk2dUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<tk2dUIManager>();
				if (instance == null) instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			}
			return instance;
		}
	}

	// The touch now belongs to item: presses on the items below it are dropped, so they will not click.
	public void OverrideClearAllChildrenPresses(tk2dUIItem item)
	{
		foreach (tk2dUIItem child in item.GetComponentsInChildren<tk2dUIItem>(true))
		{
			if (child != item) child.ClearPress();
		}
	}
}
