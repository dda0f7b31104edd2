/*
 * Picks a display handler by machine type in initialize and forwards each machine event to it;
 * every instance method after initialize uses that handler, so initialize must run first. The
 * static setSideExperiences builds the displayer list for one machine's settings: displayers
 * created from configuration flags under the machine's object, added only when the data pack has a
 * machine, then each ISideExperienceDisplayer found under the background, with hot road and
 * wonderland displayers set up on the way. At the end every listed displayer receives the pack's
 * screen-launcher callback. Several additions go through addOnce, which drops null results and
 * instances already listed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Builds the side experience displayers a machine's settings turn on and passes the machine's
	/// events to them, through one display handler for a plain machine or a composite handler (one
	/// list per reel view) for a composite machine.
	/// </summary>
	public class SideExperienceDisplayersManager
	{
		/// <summary>
		/// What the machine hands to its displayers when they are built.
		/// </summary>
		public class sideExperienceDisplayersDataPack
		{
			public Machine machine;
			public GameObject background;
			public long bet;
			public int currentBetIndex;
			public bool isPlayerPerformAnySpin;
			public bool isStopSpinEnabled;
			public MachineGUI machineGUI;
			/// <summary>
			/// Given to every built displayer as its addScreenToScreenLaunchingQueue.
			/// </summary>
			public Action<GameObject, Action<Screen>> onDisplayerAddScreenToLauncher;
			public Player player;
			public IStageData stageData;
		}

		/// <summary>
		/// Null until initialize; after it, always a CompositeSideExperienceDisplayHandler or a
		/// SideExperienceDisplayHandler.
		/// </summary>
		private ISideExperienceDisplayHandler m_Handler;

		public void initialize(IMachineView view, MachineSettings settings, sideExperienceDisplayersDataPack dataPack)
		{
			if (settings.MACHINE_TYPE == MachineType.COMPOSITE)
			{
				m_Handler = new CompositeSideExperienceDisplayHandler(view, settings, dataPack);
			}
			else
			{
				m_Handler = new SideExperienceDisplayHandler(view, settings, dataPack);
			}
		}

		/// <summary>
		/// The displayers of one machine's settings: those its flags create, then those that live in
		/// the machine's background (placed there by the machine's own prefab). Each gets the
		/// machine's screen launcher.
		/// </summary>
		public static List<ISideExperienceDisplayer> setSideExperiences(MachineSettings settings, sideExperienceDisplayersDataPack dataPack)
		{
			List<ISideExperienceDisplayer> displayers = new List<ISideExperienceDisplayer>();
			SideExperiencesConfiguration config = settings.data.sideExperiencesConfiguration;
			// With no machine in the pack, no flag-driven displayer is created and the list holds
			// only background displayers.
			GameObject parent = dataPack.machine != null ? dataPack.machine.gameObject : null;
			string machineTag = settings.MACHINE_TAG;

			if (parent != null)
			{
				if (config.hasGenieSideExperience)
				{
					displayers.Add(GenieSideExperienceDisplayer.Create(parent, settings));
				}
				if (config.hasWildPathSideExperience)
				{
					displayers.Add(WildPathSideExperienceDisplayer.Create(parent, settings));
				}
				if (config.hasStickySymbolsSideExperience)
				{
					displayers.Add(StickySymbolsSideExperienceDisplayer.Create(parent, settings));
				}
				if (config.hasWildMultiplierSideExperience)
				{
					displayers.Add(WildMultiplierSideExperienceDisplayer.Create(parent, settings));
				}
				if (config.hasSelectConstReelSideExprerience)
				{
					displayers.Add(SelectConstReelByItemSideExperienceDisplayer.Create(parent, settings));
				}
				if (config.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol)
				{
					displayers.Add(new AdditionalFreeSpinsFromSymbolDisplayer(machineTag, parent, settings.MACHINE_TYPE));
				}
				// Displayers that need the GUI's win text position or spin button are skipped when
				// the pack has no machineGUI.
				if (config.hasSymbolSideBarSideExperience && dataPack.machineGUI != null)
				{
					displayers.Add(SymbolSideBarSideExperienceDisplayer.Create(parent, machineTag, dataPack.machineGUI.getWinTextPosition()));
				}
				if (config.CluedoSideExperienceConfiguration.hasCluedoSideExperience && dataPack.machineGUI != null)
				{
					displayers.Add(new CluedoSideExperienceDisplayer(config.CluedoSideExperienceConfiguration, machineTag, parent, dataPack.machineGUI.spinButton));
				}
				if (config.bunnyHopSideExperienceConfiguration.hasBunnyHopSideExperience && dataPack.machineGUI != null)
				{
					// The bunny hop displayer is placed under the background, yet it is still
					// created only when a machine is present.
					displayers.Add(new BunnyHopSideExperienceDisplayer(dataPack.background, machineTag, dataPack.machineGUI.spinButton.gameObject));
				}
				if (config.hasScatterToStickyWildSideExperience)
				{
					ISideExperienceDisplayer displayer = ScatterToStickyWildSideExperienceDisplayer.Create(settings, parent);
					// addOnce drops a null Create result and an instance already in the list.
					addOnce(displayers, displayer);
				}
				if (config.hasSecondStrikeSideExperience && dataPack.machine != null)
				{
					addOnce(displayers, SecondStrikeDisplayer.Create(dataPack.machine, settings));
				}
				if (config.hasJumpingWildsExperience)
				{
					displayers.Add(JumpingWildsSideExperienceDisplayer.Create(parent, settings));
				}
				if (config.useNodeSideExperience)
				{
					// The machine's prefab carries the player of its display graph; the graph shows the node wins.
					SideExperienceGraphPlayer graphPlayer = parent.GetComponentInChildren<SideExperienceGraphPlayer>(true);
					// With no graph player under the machine, null is passed and addOnce drops it.
					addOnce(displayers, graphPlayer != null ? graphPlayer.graph : null);
				}
			}

			// The search includes inactive children, so disabled displayers in the background
			// prefab are listed too.
			if (dataPack.background != null)
			{
				// Displayers the background prefab carries (side bars, hot road, wonderland...).
				foreach (Component component in dataPack.background.GetComponentsInChildren(typeof(ISideExperienceDisplayer), true))
				{
					// Hot road and wonderland displayers receive their setup before they are
					// added, whether or not they were already listed.
					HotRoadExperienceDisplayer hotRoad = component as HotRoadExperienceDisplayer;
					if (hotRoad != null)
					{
						hotRoad.Setup(config.HotRoadExperienceConfigutarions.BarCollectionTarget);
					}
					WonderlandMagicSideExperienceDisplayer wonderland = component as WonderlandMagicSideExperienceDisplayer;
					if (wonderland != null)
					{
						wonderland.Setup(machineTag);
					}
					// A background component that is the same instance as one added above is not
					// listed a second time.
					addOnce(displayers, (ISideExperienceDisplayer)component);
				}
			}

			// Runs over flag-driven and background displayers alike, replacing any callback they
			// held.
			foreach (ISideExperienceDisplayer displayer in displayers)
			{
				displayer.addScreenToScreenLaunchingQueue = dataPack.onDisplayerAddScreenToLauncher;
			}
			return displayers;
		}

		/// <summary>
		/// Skips null and anything the list already contains, keeping the first position of each
		/// displayer.
		/// </summary>
		private static void addOnce(List<ISideExperienceDisplayer> displayers, ISideExperienceDisplayer displayer)
		{
			if (displayer != null && !displayers.Contains(displayer))
			{
				displayers.Add(displayer);
			}
		}

		public void addStageData(ISideExperienceDisplayer sideExperienceDisplayer)
		{
			m_Handler.addStageData(sideExperienceDisplayer);
		}

		public void displayInitialState(ResultSet resultSet)
		{
			m_Handler.displayInitialState(resultSet);
		}

		public void displayInitialState(CompositeResultSet compositeResultSet)
		{
			// A composite result set goes straight to a composite handler; otherwise the handler
			// is the plain one, since initialize creates only these two types, so the cast holds.
			CompositeSideExperienceDisplayHandler compositeHandler = m_Handler as CompositeSideExperienceDisplayHandler;
			if (compositeHandler != null)
			{
				compositeHandler.displayInitialState(compositeResultSet);
			}
			else
			{
				((SideExperienceDisplayHandler)m_Handler).displayInitialState(compositeResultSet);
			}
		}

		public void handleSpinStart(ISpinResult spinResult)
		{
			m_Handler.handleSpinStart(spinResult);
		}

		public void handleSpinEnd()
		{
			m_Handler.handleSpinEnd();
		}

		public void handleNextSpinRequest(ISpinResult spinResult, Action shouldDisableQuickspin, Action shouldDisableStopSpin)
		{
			m_Handler.handleNextSpinRequest(spinResult, shouldDisableQuickspin, shouldDisableStopSpin);
		}

		/// <summary>
		/// The view and the per-displayer action are passed on unchanged; the handler decides which
		/// displayers the action runs on.
		/// </summary>
		public void handleWin(IMachineView view, Action<ISideExperienceDisplayer, IMachineView> winAction)
		{
			m_Handler.handleWin(view, winAction);
		}

		public void handleAutoSpin(bool isAutoSpinOn)
		{
			m_Handler.handleAutoSpin(isAutoSpinOn);
		}

		public void handleBetDownPressed()
		{
			m_Handler.handleBetDownPressed();
		}

		public void handleBetUpPressed()
		{
			m_Handler.handleBetUpPressed();
		}

		public void handleMaxBetPressed()
		{
			m_Handler.handleMaxBetPressed();
		}

		public bool shouldPromptProgressLoss()
		{
			// Returns the handler's answer as is; this manager adds no logic of its own.
			return m_Handler.shouldPromptProgressLoss();
		}

		public void handleMachineExit()
		{
			m_Handler.handleMachineExit();
		}

		public IStageData handleExitStageData()
		{
			// The stage data returned is whatever the handler gathers on exit.
			return m_Handler.handleExitStageData();
		}
	}
}
