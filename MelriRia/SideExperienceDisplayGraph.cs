/*
 * FlowCanvas graph that serves as a side-experience displayer by forwarding displayer calls to
 * event nodes inside it. OnGraphStarted caches one node of each Display type. Spin-start and
 * follow-up calls refresh the key/value result data that GetResultData and HasResultData nodes
 * read. DisplaySideExperience routes a NodeSideExperienceWin to the before-line or after-line node
 * by its position. A display ends when a ReturnDisplay node calls ReturnCurrentDisplay, which
 * fires the stored onWinEnd once.
 */
using System;
using System.Collections.Generic;
using FlowCanvas;
using FlowCanvas.Nodes;
using UnityEngine;

namespace MelriRia
{
	[Serializable]
	public class SideExperienceDisplayGraph : FlowCanvas.FlowScript, ISideExperienceDisplayer
	{
		private DisplayBeforeLine m_DisplayBeforeLine;

		private DisplayAfterLine m_DisplayAfterLine;

		private DisplaySpinStart m_DisplaySpinStart;

		private DisplayFollowSpin m_DisplayFollowSpin;

		/// <summary>
		/// Data of the latest spin. It becomes null after a spin with no result set, and stays
		/// unchanged when a result set lacks NodeSideExperienceResultData.
		/// </summary>
		private Dictionary<string, object> currentData;

		public ReelSystem reelSystem;

		public List<NodeSideExperienceSymbolData> currentSymbolsData;

		/// <summary>
		/// Makes only the first ReturnCurrentDisplay of a display reach the callback;
		/// DisplaySideExperience clears it.
		/// </summary>
		private bool m_WasReturned;

		private Action<long> m_CurrentReturnCallback;

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		public void ReturnCurrentDisplay(long win)
		{
			if (!m_WasReturned)
			{
				m_WasReturned = true;
				// Example: two ReturnDisplay nodes reached with 50 and then 80 report only 50.
				m_CurrentReturnCallback(win);
			}
		}

		public object GetResultData(string key)
		{
			if (currentData != null && currentData.ContainsKey(key))
			{
				return currentData[key];
			}
			return null;
		}

		public bool HasResultData(string key)
		{
			return currentData != null && currentData.ContainsKey(key);
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			// Reset before routing, because the event node may reach a ReturnDisplay synchronously
			// inside Display.
			m_WasReturned = false;
			m_CurrentReturnCallback = onWinEnd;
			NodeSideExperienceWin nodeWin = win as NodeSideExperienceWin;
			currentSymbolsData = nodeWin.symbolData;
			// Other positions start no node, and onWinEnd is not called here.
			switch (nodeWin.position)
			{
			case SideExperienceWinPosition.BEFORE_LINE_DISPLAY:
				m_DisplayBeforeLine.Display(nodeWin, isStopSpinPressed, onWinEnd);
				break;
			case SideExperienceWinPosition.AFTER_LINE_DISPLAY:
				m_DisplayAfterLine.Display(nodeWin, isStopSpinPressed, onWinEnd);
				break;
			}
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			if (spinResult.resultSet == null)
			{
				currentData = null;
			}
			else
			{
				// A result set without this data keeps the previous spin's data.
				NodeSideExperienceResultData sideExperienceData = spinResult.resultSet.getData<NodeSideExperienceResultData>();
				if (sideExperienceData != null)
				{
					currentData = sideExperienceData.data;
				}
			}
			if (m_DisplaySpinStart != null)
			{
				m_DisplaySpinStart.Display(spinResult);
			}
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
			if (spinResult.resultSet == null)
			{
				currentData = null;
			}
			else
			{
				NodeSideExperienceResultData sideExperienceData = spinResult.resultSet.getData<NodeSideExperienceResultData>();
				if (sideExperienceData != null)
				{
					currentData = sideExperienceData.data;
				}
			}
			if (m_DisplayFollowSpin != null)
			{
				m_DisplayFollowSpin.Display(spinResult);
			}
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// Mirrors the routing in DisplaySideExperience, so the graph claims a win only when it
			// has a node to show it.
			if (win is NodeSideExperienceWin nodeWin)
			{
				switch (nodeWin.position)
				{
				case SideExperienceWinPosition.BEFORE_LINE_DISPLAY:
					return m_DisplayBeforeLine != null;
				case SideExperienceWinPosition.AFTER_LINE_DISPLAY:
					return m_DisplayAfterLine != null;
				}
			}
			return false;
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}

		public IStageData getStageDataByContext(MachineStageDataContext context)
		{
			return null;
		}

		public void OnMachineExit()
		{
		}

		public void onBetUpPressed()
		{
		}

		public void onBetDownPressed()
		{
		}

		public void onMaxBetPressed()
		{
		}

		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{
		}

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool shouldDisableQuickSpin => false;

		public bool shouldDisableStopSpin => false;

		public void OnReelMovementStop(int reelIndex)
		{
		}

		/// <summary>
		/// Until this runs, the node fields are null, hasSideExperienceToDisplay returns false, and
		/// the spin-start and follow-up calls skip their nodes.
		/// </summary>
		protected override void OnGraphStarted()
		{
			base.OnGraphStarted();
			// If the graph holds several nodes of one type, the last one in allNodes is the one
			// kept.
			for (int i = 0; i < allNodes.Count; i++)
			{
				if (allNodes[i] is DisplayBeforeLine)
				{
					m_DisplayBeforeLine = (DisplayBeforeLine)allNodes[i];
				}
				if (allNodes[i] is DisplayAfterLine)
				{
					m_DisplayAfterLine = (DisplayAfterLine)allNodes[i];
				}
				if (allNodes[i] is DisplaySpinStart)
				{
					m_DisplaySpinStart = (DisplaySpinStart)allNodes[i];
				}
				if (allNodes[i] is DisplayFollowSpin)
				{
					m_DisplayFollowSpin = (DisplayFollowSpin)allNodes[i];
				}
			}
		}
	}
}
