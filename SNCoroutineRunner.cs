/*
 * Lets code that is not a MonoBehaviour run an action after a delay. A temporary GameObject hosts
 * this component, starts the wait coroutine and destroys itself after the action runs.
 */
using UnityEngine;

public class SNCoroutineRunner : MonoBehaviour 
{		

	public static void runActionAfterWait(float duration, System.Action actionToRun){

		GameObject go=new GameObject("CoroutineRunnerFromNonMono");	
		go.AddComponent<SNCoroutineRunner>();
		go.GetComponent<SNCoroutineRunner>().runActionAfterWaitInstanced(duration, actionToRun);	
	}
	
	private void runActionAfterWaitInstanced(float duration, System.Action actionToRun){

		System.Action runThenDestroy=()=>{
			actionToRun();
			Destroy(this.gameObject);
		};
			
		this.StartCoroutine(MelriRia.Tools.waitRoutine(duration,runThenDestroy));
	}
	
}
