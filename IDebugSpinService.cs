/// <summary>
/// The debug spin service the debug menu drives: each switch forces a kind of result (a scatter, a
/// bonus, a jackpot, a side experience...) on the next spins, and the manual result set replaces the
/// drawn grid with the symbols picked on the menu's buttons.
/// </summary>
public interface IDebugSpinService
{
	void setScatterDebug(bool isEnabled);
	void setChallengeDebug(bool isEnabled);
	void setBonusDebug(bool isEnabled);
	void setWildDebug(bool isEnabled);
	void setJackpotDebug(bool isEnabled);
	void setSackDebug(bool isEnabled);
	void setDragonDebug(bool isEnabled);
	void setSideBarDebug(bool isEnabled);
	void setPuzzleDebug(bool isEnabled);
	void setCoinRainDebug(bool isEnabled);
	void setGenieDebug(bool isEnabled);
	void setMatchAnyGenieDebug(bool isEnabled);
	void setMysteryBoxDebug(bool isEnabled);
	void setMatchAnyWildDebug(bool isEnabled);
	void setRespinDebug(bool isEnabled);
	void setLuckyCallDebug(bool isEnabled);
	void setResultSet(bool isEnabled);
	void updateResultSet(DebugMenu.ResultSetButton[][] resultSetButtons);
}
