namespace MelriRia
{
	/// <summary>
	/// A spin service whose results the debug menu can force (scatter, bonus, wilds, jackpot, sacks,
	/// side experiences, or a grid set by hand).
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
}
