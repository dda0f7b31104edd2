/*
 * Lazily created shared record of unlocked stage names, looked up by name.
 */
using System.Collections;

public class LobbyPersistentData
{
	public ArrayList m_openedStages = null;
	
	private static LobbyPersistentData m_instance = null;

	public LobbyPersistentData()
	{
		m_openedStages = new ArrayList();
	}
	public static LobbyPersistentData instance
	{
		get
		{
			if( m_instance == null )
			{
				m_instance = new LobbyPersistentData();
			}
			
			return m_instance;
		}
	}
	
	public bool IsStageOpen( string stageName )
	{
		return m_openedStages.Contains( stageName );
	}
	
	public void SetStageUnlocked( string stageName )
	{
		// Adds without a check, so unlocking twice stores a duplicate; IsStageOpen still returns
		// true.
		m_openedStages.Add( stageName );
	}
}
