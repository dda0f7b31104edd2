/*
 * Keeps one shared stack of open Screens, newest first. Each newly pushed screen gets a z depth in
 * front of every open non-top screen. A screen's onClose removes it and makes the next newest
 * screen the top. Back-button presses go to the top screen's IBackButtonListener, or, when no
 * screen is open, to the most recently registered listener. The Chartboost pause event puts up and
 * removes a blank blocking screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;

namespace MelriRia
{
	public class ScreenManager
	{
		private static ScreenManager instance;
		
		private Screen blockingScreen; 

		// default to super high, higher than victory screen, higher than huge win screen, higher than popups
		private readonly float SCREEN_Z_START = -10f;
		
		private readonly float SCREEN_Z_STEP = -10f;
		
		/// <summary>
		/// This is the lowest z a screen can get, and also the fixed depth for screens marked
		/// isTopScreen.
		/// </summary>
		public readonly float MAX_Z_ORDER = -190f;

		List<Screen> screens = new List<Screen>();
		
		List<IBackButtonListener> backButtonListenersList = new List<IBackButtonListener>(); 
		
		IBackButtonListener m_TopBackButtonListener 	= null;

		Screen 				m_TopCurrentScreen 	= null;
		
		private ScreenManager()
		{
			Chartboost.onPause += onChartboostPause;
		}

		~ScreenManager()
		{
			Chartboost.onPause -= onChartboostPause;
		}
		
		/// <summary>
		/// The constructor is private, so this lazily created instance is the only one.
		/// </summary>
		public static ScreenManager sharedManager()
		{
			if(instance == null)
			{
				instance = new ScreenManager();
			}
			return instance;
		}

		public bool HasOpenScreens()
		{
			return screens.Count > 0;
		}

		public bool CloseTopScreenByBackButton()
		{
			// While any screen is open only it is asked; if it has no listener the press goes
			// unhandled, even when other listeners are registered.
			if(m_TopCurrentScreen)
			{
				IBackButtonListener currentBackButtonListener = (IBackButtonListener)m_TopCurrentScreen.GetComponent<IBackButtonListener>();
				if(currentBackButtonListener != null)
				{	
					currentBackButtonListener.onBackButtonPress();
					return true;
				}
			}
			else if(m_TopBackButtonListener != null)
			{
				m_TopBackButtonListener.onBackButtonPress();
				return true;
			}
			
			return false;
		}

		public void pushScreen(Screen screen)
		{
			// With open non-top screens at -10 and -20 the new screen goes to -30; with none it
			// goes to -20. Screens flagged isTopScreen are skipped here.
			float lastScreenZOrder = SCREEN_Z_START;
			
			foreach(Screen scr in screens)
			{
				if(scr.isTopScreen == false)
				{
					lastScreenZOrder = Mathf.Min(lastScreenZOrder, scr.gameObject.transform.position.z);
				}
			}
			
			float newScreenZOrder = lastScreenZOrder + SCREEN_Z_STEP;
			
			if(screen.isTopScreen == true)
			{
				newScreenZOrder = MAX_Z_ORDER;
			}
			
			LogManager.sharedManager.Log(string.Format("ScreenManager opnened screen{0} at z:{1}", screen.name, newScreenZOrder));
			
			// In a contiguous stack the 19th non-top screen would land at -200, so it is clamped
			// to -190.
			if(newScreenZOrder < MAX_Z_ORDER)
			{
				LogManager.sharedManager.LogError("ScreenManager tried to push screen off bounds, there are open screens in scene please close them");
				
				newScreenZOrder = MAX_Z_ORDER;
			}

			m_TopCurrentScreen = screen;
			screen.transform.localPosition = new Vector3(screen.transform.position.x, screen.transform.position.y, newScreenZOrder);
			screens.Insert(0, screen);
			
			screen.onClose += onScreenClose;
		}
		
		public void blockInput()
		{
			// Only one blocking screen exists at a time; repeated calls do nothing while it is up.
			if(blockingScreen == null)
			{
				GameObject blankScreen = (GameObject)UnityEngine.Resources.Load("Prefabs/BlankScreen");
				GameObject blankScreenInstance = (GameObject)GameObject.Instantiate(blankScreen);

				blockingScreen = blankScreenInstance.GetComponent<Screen>();
			}
		}
		
		public void enableInput()
		{
			if(blockingScreen != null)
			{
				blockingScreen.Close();
				blockingScreen = null;
			}
		}
		
		void onScreenClose(Screen screen)
		{
			screens.Remove(screen);

			if(screens.Count > 0)
			{
				m_TopCurrentScreen = screens[0];
			}
			else
			{
				m_TopCurrentScreen = null;
			}
		}
		
		private void onChartboostPause(bool paused)
		{
			LogManager.sharedManager.Log ("got chartboost pause:" + paused);
			if(paused == true)
			{
				blockInput();
			}
			else
			{
				enableInput();
			}
		}
		
		public void addBackButtonListener(IBackButtonListener listener)
		{
			backButtonListenersList.Add(listener);

			m_TopBackButtonListener = listener;
		}

		public void removeBackButtonListener(IBackButtonListener listener)
		{
			// Checked before removal: if the top listener goes, the last one still registered
			// becomes the top.
			bool clearTopListener = m_TopBackButtonListener == listener;

			backButtonListenersList.Remove(listener);

			if(backButtonListenersList.Count == 0)
			{
				m_TopBackButtonListener = null;
			}
			else if(clearTopListener == true)
			{
				m_TopBackButtonListener = backButtonListenersList[backButtonListenersList.Count - 1];
			}
		}
		
		public bool checkIfListening(IBackButtonListener listener)
		{
			if(backButtonListenersList.Contains(listener))
			{
				return true;
			}
			
			return false;
		}
	}
}
