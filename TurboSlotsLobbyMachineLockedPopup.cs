/*
 * Shows a timed popup through an Animator: Show fires the pop-out trigger, waits 1.5 seconds,
 * fires the pop-in trigger, then waits until an animation event calls PopInAnimationCompletedEvent
 * before notifying OnPopupClosed.
 */
using UnityEngine;
using System.Collections;

public class TurboSlotsLobbyMachineLockedPopup : MonoBehaviour
{
	public tk2dTextMesh _textMesh;
	
	public System.Action OnPopupClosed;

	private Animator _animator;

	private bool _popInAnimationCompleted;
	private bool _popOutAnimationCompleted;
	
	void Awake (){
		_animator = GetComponent<Animator>();
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public void Show()
	{
		StartCoroutine(ShowPopupCoroutine());
	}
	
	private IEnumerator ShowPopupCoroutine()
	{
		_popInAnimationCompleted = false;
		_popOutAnimationCompleted = false;
		
		PopOut();
		
		yield return new WaitForSeconds(1.5f);

		PopIn();

		// Polls once per frame; if the pop-in animation never raises its event, this coroutine
		// never finishes.
		while(!_popInAnimationCompleted)
			yield return null;

		if(OnPopupClosed != null)
		{
			OnPopupClosed();
			Destroy(gameObject);
		}
	}

	private void PopIn()
	{
		_animator.SetTrigger("PopInTrigger");
	}
	
	private void PopOut()
	{
		_animator.SetTrigger("PopOutTrigger");
	}

	public void SetText(string text)
	{
		_textMesh.text = text;
	}

	public void PopInAnimationCompletedEvent ()
	{
		_popInAnimationCompleted = true;
	}
	
	public void PopOutAnimationCompletedEvent ()
	{
		_popOutAnimationCompleted = true;
	}
}
