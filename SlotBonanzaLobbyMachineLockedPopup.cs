/*
 * Shows a timed popup. Show fires the PopOut trigger, waits 1.5 seconds, fires PopIn, then waits
 * until PopInAnimationCompletedEvent is called; if OnPopupClosed is set, it runs and the popup
 * object is destroyed.
 */
using UnityEngine;
using System;
using System.Collections;

public class SlotBonanzaLobbyMachineLockedPopup : MonoBehaviour 
{
	public tk2dTextMesh _textMesh;
	public Action OnPopupClosed;

	private Animator _animator;
	private bool _popInAnimationCompleted;
	private bool _popOutAnimationCompleted;

	void Awake()
	{
		// Needs an Animator on the same object, since PopIn and PopOut use it.
		_animator = GetComponent<Animator>();
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	
	}

	public void Show ()
	{
		StartCoroutine(ShowPopupCoroutine());
	}

	IEnumerator ShowPopupCoroutine()
	{
		// Resetting the flags makes a repeated Show wait for a fresh completion callback.
		_popInAnimationCompleted = false;
		_popOutAnimationCompleted = false;

		PopOut ();
		yield return new WaitForSeconds (1.5f);
		PopIn ();
		// Checked once per frame.
		while (_popInAnimationCompleted == false) {
			yield return null;
		}

		if (OnPopupClosed != null) 
		{
			OnPopupClosed ();
			Destroy (gameObject);
		}
	}

	void PopIn ()
	{
		_animator.SetTrigger ("PopInTrigger");
	}

	void PopOut ()
	{
		_animator.SetTrigger ("PopOutTrigger");
	}

	public void SetText(string text)
	{
		_textMesh.text = text;
	}

	//-------------------------------------------------------
	// callbacks
	//-------------------------------------------------------
	public void PopInAnimationCompletedEvent()
	{
		// Ends the wait loop in ShowPopupCoroutine.
		_popInAnimationCompleted = true;
	}

	public void PopOutAnimationCompletedEvent()
	{
		_popOutAnimationCompleted = true;
	}
}
