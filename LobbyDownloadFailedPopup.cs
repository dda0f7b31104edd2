/*
 * Animator-driven popup that shows a download-failure title and description, then removes itself.
 * Show starts a coroutine that fires the PopOutTrigger, waits three seconds and fires the
 * PopInTrigger. It then waits until the animation event calls PopInAnimationCompletedEvent before
 * destroying the popup and calling the close callback.
 */
using System;
using UnityEngine;
using System.Collections;
using MelriRia;

public class LobbyDownloadFailedPopup : MonoBehaviour, IDownloadFailedPopup
{
	public GameObject titleTextObject;
	private ITextComponent _titleTextMesh;

	public GameObject descriptionTexObject;
	private ITextComponent _descriptionTextMesh;

	private Animator _animator;

	private bool _popInAnimationCompleted = false;
	private bool _popOutAnimationCompleted = false;

	/// <summary>
	/// Caches the text components and animator; SetText and the triggers use them, so they need
	/// Awake to have run.
	/// </summary>
	void Awake()
	{
		_descriptionTextMesh = (ITextComponent)descriptionTexObject.GetComponent(typeof(ITextComponent));
		_titleTextMesh = (ITextComponent)titleTextObject.GetComponent(typeof(ITextComponent));

		_animator = GetComponent<Animator>();
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void Show(Action onPopupClose)
	{
		StartCoroutine(ShowPopupCoroutine(onPopupClose));
	}

	IEnumerator ShowPopupCoroutine(Action onPopupClose)
	{
		PopOut();

		yield return new WaitForSeconds(3f);

		PopIn();
		
		// Checked once per frame; only PopInAnimationCompletedEvent sets this flag.
		while (!_popInAnimationCompleted)
		{
			yield return null;
		}
		
		// With a null callback the popup is not destroyed here and stays in the scene.
		if (onPopupClose != null)
		{
			GameObject.Destroy(gameObject);
			onPopupClose();
		}
	}

	void PopIn()
	{
		_animator.SetTrigger("PopInTrigger");
	}

	void PopOut()
	{
		_animator.SetTrigger("PopOutTrigger");
	}

	public void SetText(string titleText, string descriptionText)
	{
		_titleTextMesh.text = titleText;
		_descriptionTextMesh.text = descriptionText;
	}

	public void PopInAnimationCompletedEvent()
	{
		_popInAnimationCompleted = true;
	}
	
	public void PopOutAnimationCompletedEvent()
	{
		_popOutAnimationCompleted = true;
	}
}
