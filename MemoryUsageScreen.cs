/*
 * A debug screen component on a MelriRia.Screen object. Awake wires the exit button to close that
 * screen and the second button to run sample again, which also runs once at Start, and resolves an
 * ITextComponent from each listed object. instantiateMemoryUsageScreen spawns the screen's prefab
 * through ResourceManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

[RequireComponent(typeof(MelriRia.Screen))]

public class MemoryUsageScreen : MonoBehaviour
{
	public tk2dUIItem exitButton;
	public tk2dUIItem sampleAgainButton;

	private MelriRia.Screen screen;
	public List<GameObject> statsTextsObj;
	private List<ITextComponent> statsTexts = new List<ITextComponent>();
	
	private List<Type> statsTypes = new List<Type> {typeof(UnityEngine.Object),
													typeof(Texture),
													typeof(AudioClip),
													typeof(Mesh),
													typeof(Material),
													typeof(GameObject),
													typeof(Component)
													};
	private void Awake()
	{
		screen = GetComponent<MelriRia.Screen>();

		exitButton.OnClick += delegate
		{
			screen.Close();
		};

		sampleAgainButton.OnClick += delegate
		{
			sample();
		};

		foreach (GameObject go in statsTextsObj)
		{
			// An object without an ITextComponent yields null, which is still added, keeping
			// statsTexts index-aligned with statsTextsObj.
			statsTexts.Add((ITextComponent)go.GetComponent(typeof(ITextComponent)));
		}

	}

	private void Start()
	{
		sample();
	}

	private void sample()
	{
	}

	public static void instantiateMemoryUsageScreen()
	{
		GameObject go = ResourceManager.sharedManager.LoadPrefab("MemoryUsageLayer");
		Instantiate(go);
	}
}
