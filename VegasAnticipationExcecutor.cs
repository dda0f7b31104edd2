/*
 * Shows an anticipation frame over a reel during a scatter buildup, sized from the reel's viewport
 * and placed using the machine settings given to Init. Stopping fades the frame out and destroys
 * it. Init must run before StartScatterBuildup, which reads m_Settings.
 */
using UnityEngine;
using MelriRia;

public class VegasAnticipationExcecutor : MonoBehaviour, IScatterBuildupExecutor {

	MachineSettings m_Settings;

	[SerializeField]
	private VegasAnticipationFrame m_VegasAnticipationFramePrefab;

	private VegasAnticipationFrame m_ActiveAnticipation;

	// Use this for initialization
	void Start () {
	    
	}

	public void StopPreviousBuildups() {
		if(m_ActiveAnticipation) {
			m_ActiveAnticipation.Hide();
			// The quarter-second delay lets the frame's 0.25-second Hide tweens finish before the
			// object is removed.
			Destroy(m_ActiveAnticipation.gameObject, 0.25f);
		}
	}

	/// <summary>
	/// Executes the scatter buildup.
	/// </summary>
	/// <param name="reel">Reel.</param>
	/// <param name="scatterStage">Scatter stage.</param>
	/// <param name="duration">Duration.</param>
	public void StartScatterBuildup(Reel reel, int scatterStage, float duration) {

		Bounds viewportBounds = reel.getViewportBounds();

		// if we drawing in absoulte size
		if(m_Settings.SpecialEffects.winningSquaresDrawSettings.drawWinningSquaresByAbsuloteSize) {
			// Only the width is replaced; the height and center come from the viewport.
			viewportBounds = new Bounds(viewportBounds.center, new Vector2(m_Settings.SpecialEffects.winningSquaresDrawSettings.width, viewportBounds.size.y));
		}

		m_ActiveAnticipation = Instantiate(m_VegasAnticipationFramePrefab);
		m_ActiveAnticipation.transform.parent = transform;
		m_ActiveAnticipation.transform.position = viewportBounds.center + Vector3.forward * m_Settings.data.scatterBuildupConfiguration.offsetFromReel;

		// change the buildup config
		m_ActiveAnticipation.Init(viewportBounds.size.y, viewportBounds.size.x, -m_Settings.data.scatterBuildupConfiguration.offsetFromReel);

		m_ActiveAnticipation.Show();

		// load and play the anticipation sound when needed.
		if(scatterStage == 1 && m_Settings.data.scatterBuildupConfiguration.hasAnticipationStartSound) {

			// Only the first scatter stage plays the start sound, and only when the clip loads.
			AudioClip clip = ResourceManager.sharedManager.LoadSound(ScatterBuildupConfiguration.AnticipationStartSoundName, m_Settings.MACHINE_TAG);

			if(clip != null) {
				SoundManager.sharedManager().playEffectFromClip(clip);
			}
		}
	}

	public void Init(MachineSettings settings, LineDrawer m_LineDrawer) {
		m_Settings = settings;
	}

	private void OnDestroy() {
		if(m_ActiveAnticipation) {
			Destroy(m_ActiveAnticipation.gameObject);
		}
	}
}
