/*
 * Pauses the game by setting Time.timeScale to 0 while at least one caller ID holds a pause, and
 * sets it back to 1 when the last one releases. Each ID counts once: repeated Pause calls with the
 * same ID are ignored, and UnPause with an unknown ID does nothing. OnPause and OnUnPause fire
 * only on those transitions. Both methods lock on the instance, so handlers run while the lock is
 * held.
 */
using UnityEngine;

using MelriRia;

using System;
using System.Collections.Generic;


//================================================================
//	
//	Class:	PauseManager
//	
//	Summary:	Handles any component can become paused.
//	
//================================================================


public class PauseManager
{
	//////////////////////////////////////////////////////////////////
	#region MEMBER_DATA
	//////////////////////////////////////////////////////////////////
	
	
	private static PauseManager instance = new PauseManager();
	/// <summary>
	/// Moves only together with adds to and removes from pausingObjects, so it matches their count.
	/// </summary>
	private int pauseCount = 0;
	
	public event Action OnPause;
	public event Action OnUnPause;

	//list of gameobjects currently pausing the game.
	private List<string> pausingObjects = new List<string>();

	public bool isPaused
	{get; private set;}

	public const string PAUSE_CALLER_UNIRATE = "unirate";
	public const string PAUSE_CALLER_ONEXIT = "exit";
	public const string PAUSE_CALLER_CB = "chartboost";
	public const string PAUSE_CALLER_FB = "FacebookManager";
	#endregion
	// ////////////////////////////////////////////////////////
	// 	STATIC SECTION
	//////////////////////////////////////////////////////////
	
	
	public static PauseManager sharedManager()
	{		
		return instance;
	}
	
	//////////////////////////////////////////////////////////////////
	#region PUBLIC_METHODS
	//////////////////////////////////////////////////////////////////
	

	public void Pause( string pauserID )
	{
		lock( this )
		{
			// Example: "exit" then "chartboost" pause, giving a count of 2; unpausing "exit"
			// leaves 1, and time stays stopped until "chartboost" unpauses.
			if(!pausingObjects.Contains(pauserID))
			{
				pausingObjects.Add(pauserID);
				pauseCount++;
				// After the increment the count is at least 1, so isPaused alone decides whether
				// this call starts the pause.
				if (0 < pauseCount && !isPaused)
				{
					MelriRia.LogManager.sharedManager.Log(pauserID + " has paused the game.");
					Time.timeScale = 0;
					if(OnPause != null)
					{
						// Handlers run before isPaused is set, so they still see it as false.
						OnPause();
					}
					isPaused = true;
				}
			}
		}
	}
	
	public void UnPause( string pauserID )
	{
		lock( this )
		{
			if(pausingObjects.Contains(pauserID))
			{
				pausingObjects.Remove(pauserID);
				pauseCount--;
				if(pauseCount <= 0 && isPaused)
				{
					pauseCount = 0;
					MelriRia.LogManager.sharedManager.Log(pauserID + " has unpaused the game.");
					Time.timeScale = 1;
					if(OnUnPause != null)
					{
						// Handlers run before isPaused is cleared, so they still see it as true.
						OnUnPause();
					}
					isPaused = false;
				}
			}
		}
	}
	#endregion
	
}
