using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The small (minimized) stage unlock pop-up of a machine. Machines unlocked at a level up are
	/// queued and shown one at a time: Play downloads and opens the shown machine, Close moves on to
	/// the next queued machine, and the pop-up closes after the last one.
	/// </summary>
	public class QueuedSmallStageUnlock : SmallStageUnlock
	{
		public TextMeshPro machineNameLabel;
		public TextMeshPro progressLabel;
		public tk2dUIItem playButton;
		public tk2dUIItem closeButton;

		private Queue<string> m_QueuedMachines = new Queue<string>();
		private string m_ShownMachine;
		private string m_RequestedMachine;

		void Awake()
		{
			if (playButton != null)
			{
				playButton.OnClick += onPlayPressed;
			}
			if (closeButton != null)
			{
				closeButton.OnClick += onClosePressed;
			}
		}

		public override void addMachineUnlock(string[] machines)
		{
			foreach (string machine in machines)
			{
				m_QueuedMachines.Enqueue(machine);
			}
			if (m_ShownMachine == null)
			{
				showNext();
			}
		}

		public string shownMachine
		{
			get { return m_ShownMachine; }
		}

		public override void displayScreen()
		{
			gameObject.SetActive(true);
			if (m_ShownMachine == null)
			{
				showNext();
			}
		}

		public override void disableButtons()
		{
			setButtonsEnabled(false);
		}

		public override void enableButtons()
		{
			setButtonsEnabled(true);
		}

		private void setButtonsEnabled(bool isEnabled)
		{
			if (playButton != null)
			{
				playButton.enabled = isEnabled;
			}
			if (closeButton != null)
			{
				closeButton.enabled = isEnabled;
			}
		}

		private void showNext()
		{
			m_ShownMachine = m_QueuedMachines.Count > 0 ? m_QueuedMachines.Dequeue() : null;
			if (m_ShownMachine == null)
			{
				return;
			}
			if (machineNameLabel != null)
			{
				machineNameLabel.text = m_ShownMachine;
			}
			if (progressLabel != null)
			{
				progressLabel.text = string.Empty;
			}
		}

		private void onPlayPressed()
		{
			if (m_ShownMachine == null)
			{
				return;
			}
			m_RequestedMachine = m_ShownMachine;
			disableButtons();
			startOpenStageRequest(m_RequestedMachine);
		}

		private void onClosePressed()
		{
			showNext();
			if (m_ShownMachine == null)
			{
				close();
			}
		}

		private void close()
		{
			gameObject.SetActive(false);
			if (onCloseEvent != null)
			{
				onCloseEvent();
			}
		}

		/// <summary>Only the machine the player asked to play is opened once downloaded.</summary>
		protected override bool shouldOpenStageAfterDownload(AssetBundleManager.DownloadCompletionInfo downloadInfo)
		{
			return m_RequestedMachine != null;
		}

		protected override void onStageDownloadStarted(string stageName)
		{
			if (progressLabel != null && stageName == m_ShownMachine)
			{
				progressLabel.text = "0%";
			}
		}

		protected override void onDownloadProgressChange(string stageName, float progress)
		{
			if (progressLabel != null && stageName == m_ShownMachine)
			{
				progressLabel.text = Mathf.RoundToInt(progress * 100f) + "%";
			}
		}

		protected override void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo)
		{
			if (!downloadSucceeded && stageName == m_RequestedMachine)
			{
				// A failed download lets the player try again or move on.
				m_RequestedMachine = null;
				if (progressLabel != null)
				{
					progressLabel.text = string.Empty;
				}
				enableButtons();
			}
		}

		public override void Reset()
		{
			base.Reset();
			m_RequestedMachine = null;
			enableButtons();
		}
	}
}
