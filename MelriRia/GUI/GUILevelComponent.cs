/*
 * Shows the player's level number and the progress toward the next level, as a progress bar value
 * and a percentage label. The needed score comes from LevelComponent.getLevelUpNeededScore for the
 * given level.
 */
using UnityEngine;

namespace MelriRia.GUI
{
	public class GUILevelComponent
	{
		public GUILevelComponent(tk2dUIProgressBar scoreProgressBar, ITextComponent levelLabel, ITextComponent scoreLabel)
		{
			this.scoreProgressBar = scoreProgressBar;
			this.levelLabel = levelLabel;
			this.scoreLabel = scoreLabel;	
		}
		
		/// <summary>
		/// The progress bar and the level label are dereferenced without checks and must be set;
		/// only the score label may be null.
		/// </summary>
		public tk2dUIProgressBar scoreProgressBar;
		public ITextComponent levelLabel;
		public ITextComponent scoreLabel;
		
		/// <summary>
		/// Sets the score.
		/// </summary>
		/// <param name="score">Score.</param>
		public void setScore(long score, int currentLevel)
		{
			scoreProgressBar.Value = (float)(score / LevelComponent.getLevelUpNeededScore(currentLevel));
			scoreProgressBar.useGUILayout = true;

			// The ratio is multiplied by 100, capped at 100 and truncated by the int cast, so a
			// ratio of 0.427 shows "42%".
			int progress = (int)Mathf.Min(100, (float)(score / LevelComponent.getLevelUpNeededScore(currentLevel) * 100));
			if (scoreLabel != null)
			{
				scoreLabel.text = progress.ToString()+"%";
			}
		}
		
		/// <summary>
		/// Sets the level.
		/// </summary>
		/// <param name="level">Level.</param>
		public void setLevel(int level)
		{
			levelLabel.text = level.ToString();
		}
		
		
	}
}
