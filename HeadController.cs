/*
 * Opens a mouth piece by tweening it down by mouthOpenOffset in local space over
 * mouthOpenMoveTime. When the tween completes, it calls finishedPreperations if that is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeadController : MonoBehaviour {

	public GameObject mouthPeice;

	public float mouthOpenOffset;
	public float mouthOpenMoveTime;

	public Action finishedPreperations;

	public void OpenMouth(){

		StartCoroutine(openMouth());
	}

	IEnumerator openMouth(){

		// The target keeps the current x and z and lowers only y from the current local position.
		GoTween moveMouth = mouthPeice.transform.localPositionTo(mouthOpenMoveTime, new Vector3(mouthPeice.transform.localPosition.x, 
			(mouthPeice.transform.localPosition.y - mouthOpenOffset), mouthPeice.transform.localPosition.z) );

		moveMouth.setOnCompleteHandler( (tween) => {

			if (finishedPreperations != null){
				finishedPreperations();
			}

		});

		Go.addTween(moveMouth);
	
		yield return null;
	}
}
