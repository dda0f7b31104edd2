/*
 * Lowers or raises the fill by shrinking or growing its clip rectangle's height, keeping the
 * origin at zero and the width full.
 */
using UnityEngine;

public class PowerBarController : MonoBehaviour, IPowerBar {
	public tk2dClippedSprite powerBarFill;

	public void LowerBar(float amount){

		powerBarFill.ClipRect = new Rect (0, 0, 1, powerBarFill.ClipRect.height -amount);
		
	}

	public void RaiseBar(float amount){

		powerBarFill.ClipRect = new Rect (0, 0, 1, powerBarFill.ClipRect.height + amount);

	}



}
