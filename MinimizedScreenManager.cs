using System.Collections.Generic;

/// <summary>
/// Shows the small pop-ups that sit over a machine (AbstractMinimizedScreen) one at a time: a
/// pushed screen waits until the one on display closes. The machine disables their buttons while
/// a spin runs and enables them when it ends; leaving the machine drops the queue, since the
/// screens are children of the machine and go with it.
/// </summary>
public class MinimizedScreenManager
{
	private static MinimizedScreenManager s_SharedManager;

	private readonly Queue<AbstractMinimizedScreen> m_WaitingScreens = new Queue<AbstractMinimizedScreen>();
	private AbstractMinimizedScreen m_DisplayedScreen;
	private bool m_ButtonsEnabled = true;

	public static MinimizedScreenManager SharedManager
	{
		get
		{
			if (s_SharedManager == null)
			{
				s_SharedManager = new MinimizedScreenManager();
			}
			return s_SharedManager;
		}
	}

	public void PushScreen(AbstractMinimizedScreen screen)
	{
		m_WaitingScreens.Enqueue(screen);
		if (m_DisplayedScreen == null)
		{
			displayNextScreen();
		}
	}

	public void enableButtons()
	{
		m_ButtonsEnabled = true;
		if (m_DisplayedScreen != null)
		{
			m_DisplayedScreen.enableButtons();
		}
	}

	public void disableButtons()
	{
		m_ButtonsEnabled = false;
		if (m_DisplayedScreen != null)
		{
			m_DisplayedScreen.disableButtons();
		}
	}

	public void OnMachineDisable()
	{
		m_WaitingScreens.Clear();
		if (m_DisplayedScreen != null)
		{
			m_DisplayedScreen.onCloseEvent = null;
			m_DisplayedScreen = null;
		}
		m_ButtonsEnabled = true;
	}

	private void displayNextScreen()
	{
		m_DisplayedScreen = null;
		while (m_WaitingScreens.Count > 0)
		{
			AbstractMinimizedScreen screen = m_WaitingScreens.Dequeue();
			// A screen destroyed while it waited (Unity's == null) is skipped.
			if (screen == null)
			{
				continue;
			}
			m_DisplayedScreen = screen;
			screen.onCloseEvent = onDisplayedScreenClosed;
			screen.displayScreen();
			if (m_ButtonsEnabled)
			{
				screen.enableButtons();
			}
			else
			{
				screen.disableButtons();
			}
			return;
		}
	}

	private void onDisplayedScreenClosed()
	{
		displayNextScreen();
	}
}
