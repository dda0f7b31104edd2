/*
 * Drives the game's start-up, stage swaps, lobbies, screens and settings through the frame loop
 * and checks what a player would see. Each test builds the scene the player would hold: prefabs
 * parked under an inactive holder and registered in Resources by path, a GameConfig filled before
 * it wakes, then Boot adds the managers and AppEnvironment and runs three frames so the first
 * stage opens. The constructor clears the static managers so each test starts with fresh ones, and
 * a log hook gathers exceptions that AssertNoExceptions fails on. Tests that need server answers
 * set them through Serve and clear them with ServicesTests.Serve(null) in finally.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MelriRia;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>Stages, the lobby, screens and the settings.</summary>
	public class LobbyTests : EngineTest, IDisposable
	{
		/// <summary>
		/// Exceptions logged during the test, each as its message, a newline and its stack trace;
		/// only LogType.Exception entries are kept, so logged errors and warnings do not fail a
		/// test.
		/// </summary>
		readonly List<string> m_Exceptions = new List<string>();

		/// <summary>
		/// Runs after EngineTest's constructor, so the scene, the frame loop and the data folder
		/// are already fresh; only the managers' static instances are left to clear here.
		/// </summary>
		public LobbyTests()
		{
			// The managers below live as long as the player does; each test starts a fresh one.
			typeof(ScreenManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			// The field is private and static, so reflection sets it, with null as the target
			// object as a static field needs.
			typeof(LobbyPersistentData).GetField("m_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			// LoadingManager's instance is public, so a plain assignment clears it.
			LoadingManager.instance = null;
			// Subscribed per test instance; without the removal in Dispose, every earlier test's
			// handler would keep running on each later log.
			Application.logMessageReceived += OnLog;
		}

		/// <summary>
		/// Has the signature Application.logMessageReceived expects; the stack-trace check drops
		/// only exceptions whose trace mentions ShortCutBadger.
		/// </summary>
		void OnLog(string condition, string stackTrace, LogType type)
		{
			// The badge reset at the end of AppEnvironment.Start reaches for Android's Java bridge,
			// which this platform lacks (as in the editor): that one is expected.
			if (type == LogType.Exception && !stackTrace.Contains("ShortCutBadger")) m_Exceptions.Add(condition + "\n" + stackTrace);
		}

		void AssertNoExceptions()
		{
			// An empty list passes; otherwise the assertion's text is every gathered message and
			// trace joined by newlines.
			Assert.True(m_Exceptions.Count == 0, string.Join("\n", m_Exceptions));
		}

		/// <summary>
		/// LobbyTests re-implements IDisposable explicitly, so the call to Dispose through the
		/// interface lands here first rather than on EngineTest's public method.
		/// </summary>
		void IDisposable.Dispose()
		{
			// Unhooked before the reset, so log output raised while the scene is torn down no
			// longer reaches this test's list.
			Application.logMessageReceived -= OnLog;
			// The unqualified call reaches the inherited EngineTest.Dispose, which resets the
			// frame loop and scene.
			Dispose();
		}

		// A prefab as Unity keeps it: an active root that does not run until it is instantiated.
		static GameObject Prefab(string name, string path)
		{
			// The holder is inactive, so the root, though active itself, is inactive in the
			// hierarchy and none of its components start until a copy is made outside the holder.
			GameObject holder = new GameObject("prefabs");
			holder.SetActive(false);
			GameObject root = new GameObject(name);
			root.transform.parent = holder.transform;
			// A null path keeps the object out of Resources; the popups made that way reach the
			// GUI through its fields instead.
			if (path != null) Resources.Registered[path] = root;
			return root;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			// Setting transform.parent puts the child in the parent's hierarchy, so a child of a
			// prefab root shares the root's inactive state.
			child.transform.parent = parent.transform;
			return child;
		}

		static T Child<T>(GameObject parent, string name) where T : Component
		{
			// For tests that need the component itself; its object is still reachable through
			// .gameObject.
			return Child(parent, name).AddComponent<T>();
		}

		// The boot scene's GameConfig with the serialized lists Unity would have filled.
		static GameConfig MakeConfig(Action<GameConfig> setup = null)
		{
			GameObject go = new GameObject("GameConfig");
			// Built inactive so the GameConfig component does not start before its lists and the
			// setup callback are in place; switching the object on afterwards wakes it with the
			// filled config.
			go.SetActive(false);
			GameConfig config = go.AddComponent<GameConfig>();
			// Empty lists, as Unity fills serialized lists, so code that walks them finds a list
			// even when a test adds nothing.
			config.AssetBundles = new List<AssetBundleConfiguration>();
			config.stageRequirements = new List<StageRequirements>();
			config.FBAudienceAndroid_Configuration = new List<FBAudienceAndroidPlacementConfiguration>();
			config.FBAudienceIOS_Configuration = new List<FBAudienceIOSPlacementConfiguration>();
			// The callback runs while the object is still inactive, so a test's changes to stages
			// or flags are in place when the config wakes.
			if (setup != null) setup(config);
			go.SetActive(true);
			return config;
		}

		static void MakeResourceManager()
		{
			// Made before AppEnvironment in Boot, and alone in the dialog and loading-screen
			// tests, which open prefabs by path.
			new GameObject("ResourceManager").AddComponent<ResourceManager>();
		}

		// ---- the boot scene and the stages' prefabs ----

		/// <summary>A machine's stage (a real Machine needs a whole machine prefab): it records what the program hands a stage.</summary>
		class MachineStage : AbstractStage
		{
			/// <summary>
			/// What getStageName returns: the machine's name for a machine prefab, or viplobby for
			/// the stage the scene test adds.
			/// </summary>
			public string stageName;
			/// <summary>
			/// Kept from setPlayer; the lobby test checks that opening machine1 handed the stage a
			/// player.
			/// </summary>
			public Player player;
			/// <summary>
			/// Kept from setOpenTriggerType; the lobby test expects OpenedFromAnotherStage after a
			/// stage swap.
			/// </summary>
			public StageOpenTriggerType trigger;
			public override void setPlayer(Player player) { this.player = player; }
			public override string getStageName() { return stageName; }
			public override void setOpenTriggerType(StageOpenTriggerType openTriggerType) { trigger = openTriggerType; }
		}

		static AssetBundleConfiguration Bundle(string name, AssetBundleType type)
		{
			// The version keeps its default; tests that need a download or a scene-kept bundle set
			// version or loadFromScene afterwards.
			return new AssetBundleConfiguration { name = name, assetBundleType = type };
		}

		static StageRequirements Requirements(string stage, int level, long balance = 0)
		{
			// The stage needs only the bundle of its own name; the scene test builds viplobby's
			// requirement by hand so it needs the shared bundle instead.
			return new StageRequirements { stageName = stage, requiredLevel = level, requiredBalance = balance, requiredAssetBundles = new List<string> { stage } };
		}

		// The game's stages: the first one, the lobby and two machines, the second from level 5.
		static void StagesConfig(GameConfig config, string firstStage)
		{
			// The first stage heads the list and is given a lobby-type bundle.
			config.AssetBundles.Add(Bundle(firstStage, AssetBundleType.Lobby));
			// When the first stage is the lobby it is not added twice; otherwise the list reads,
			// for example, facebookloginstage, lobby, machine1, machine2.
			if (firstStage != "lobby") config.AssetBundles.Add(Bundle("lobby", AssetBundleType.Lobby));
			config.AssetBundles.Add(Bundle("machine1", AssetBundleType.Machine));
			config.AssetBundles.Add(Bundle("machine2", AssetBundleType.Machine));
			foreach (AssetBundleConfiguration bundle in config.AssetBundles)
			{
				// Every bundle gets a requirement: level 5 for machine2, level 0 for the rest; a
				// new player at level 1 thus finds machine2 locked, as the lobby test checks.
				config.stageRequirements.Add(Requirements(bundle.name, bundle.name == "machine2" ? 5 : 0));
			}
			// With hasCollectComponent set and a one-hour collectHourDuration, the lobby's collect
			// panel and bonus are in play; the lobby test collects at once as a new player.
			config.hasLobby = true;
			config.hasCollectComponent = true;
			config.collectHourDuration = 1f;
		}

		// The start scene as the program builds it: the managers, then AppEnvironment opens the first stage.
		static void Boot(string firstStage, Action<GameConfig> setup = null)
		{
			// The test's setup runs after the standard stages are added, so it can change them, as
			// the paid-machine test does by finding machine2's requirement.
			MakeConfig(c =>
			{
				StagesConfig(c, firstStage);
				if (setup != null) setup(c);
			});
			MakeResourceManager();
			// The AudioSource goes on the object before SoundManager is added to it.
			GameObject sound = new GameObject("SoundManager");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<SoundManager>();
			// AppEnvironment is added last, once the config, ResourceManager and SoundManager
			// exist.
			new GameObject("AppEnvironment").AddComponent<AppEnvironment>();
			// Three frames are what the tests give AppEnvironment to open the first stage;
			// getStageName is read right after.
			EngineLoop.Run(3);
		}

		static GameObject MakeFacebookLoginStagePrefab()
		{
			GameObject root = Prefab("stage", "facebookloginstage/stage");
			FacebookLoginStage stage = root.AddComponent<FacebookLoginStage>();
			stage.m_AssetBundleIndex = 1;
			stage.m_ConnectRibbonButtonObj = Child<tk2dUIItem>(root, "ribbon").gameObject;
			stage.m_ConnectCleanButtonObj = Child<tk2dUIItem>(root, "clean").gameObject;
			stage.m_LaterButtonObj = Child<tk2dUIItem>(root, "later").gameObject;
			stage.m_ConnectTextObj = Child<TMPro.TextMeshPro>(root, "text").gameObject;
			// The Later button starts hidden; the test expects the stage to show it when nobody is
			// logged in.
			stage.m_LaterButtonObj.SetActive(false);
			return root;
		}

		/// <summary>
		/// Builds one machine panel under the lobby GUI: the download progress component with its
		/// two sprites, an animated back panel, an icon that is the machine button, and a title
		/// sprite.
		/// </summary>
		static MelriRia.GUI.LegendSlotsLobbyMachinePanel MakeMachinePanel(GameObject parent, string machine)
		{
			GameObject panelObject = Child(parent, machine);
			LegendSlotsLobbyStageDownloadProgress progress = panelObject.AddComponent<LegendSlotsLobbyStageDownloadProgress>();
			progress._downloadingTextSprite = Child<tk2dSprite>(panelObject, "downloading");
			progress._downloadProgressSprite = Child<tk2dClippedSprite>(panelObject, "progress");
			MelriRia.GUI.LegendSlotsLobbyMachinePanel panel = panelObject.AddComponent<MelriRia.GUI.LegendSlotsLobbyMachinePanel>();
			panel._backPanel = Child<Animator>(panelObject, "back").gameObject;
			GameObject icon = Child(panelObject, "icon");
			icon.AddComponent<tk2dUIItem>();
			icon.AddComponent<SpriteRenderer>();
			// The icon carries the tk2dUIItem the button clicks through and the Animator whose
			// states the lobby test moves by hand.
			icon.AddComponent<Animator>();
			panel._machineButton = icon.AddComponent<LobbyMachineButton>();
			// machineName ties the panel to the stage a click opens or downloads.
			panel._machineButton.machineName = machine;
			panel._machineTitleText = Child<tk2dSprite>(panelObject, "title");
			return panel;
		}

		// The lobby stage: its settings, the Lobby and, on a child, its GUI of the given kind.
		static T MakeLobbyStage<T>() where T : AbstractLobbyGUI
		{
			// Registered at lobby/stage, the same <name>/stage form as the machine prefabs.
			GameObject root = Prefab("stage", "lobby/stage");
			root.AddComponent<LobbyStageSettings>().lobbyTag = "lobby";
			Lobby lobby = root.AddComponent<Lobby>();
			T gui = Child<T>(root, "gui");
			// The Lobby reaches its GUI through this field; the GUI's object is a child of the
			// stage root.
			lobby.lobbyGUI = gui;
			return gui;
		}

		// The lobby stage with its GUI: balance, level, collect panel and a panel for each machine.
		static void MakeLobbyPrefab()
		{
			LegendSlotsLobbyGUI gui = MakeLobbyStage<LegendSlotsLobbyGUI>();
			GameObject guiObject = gui.gameObject;
			gui.openStoreButton = Child<tk2dUIItem>(guiObject, "store");
			gui.collectButton = Child<tk2dUIItem>(guiObject, "collect");
			gui.settingsButton = Child<tk2dUIItem>(guiObject, "settings");
			gui.moreGamesButton = Child<tk2dUIItem>(guiObject, "moreGames");
			gui.balanceText = Child<tk2dTextMesh>(guiObject, "balance");
			gui.levelLabel = Child<tk2dTextMesh>(guiObject, "level");
			gui.levelProgress = Child<tk2dUIProgressBar>(guiObject, "levelProgress");
			gui.levelProgressLabel = Child<tk2dTextMesh>(guiObject, "levelProgressLabel");
			gui.scrollableArea = Child<tk2dUIScrollableArea>(guiObject, "scroll");
			GameObject collectPanel = Child(guiObject, "collectPanel");
			collectPanel.AddComponent<SpriteRenderer>();
			gui.collectPanel = collectPanel.AddComponent<LegendSlotsLobbyCollectPanel>();
			gui.collectPanel._collectText = Child<tk2dTextMesh>(collectPanel, "collectText");
			gui.collectPanel._collectTimeText = Child<tk2dTextMesh>(collectPanel, "collectTime");

			// Only registered under CoinToShootPrefab, with no components, so a load by that path
			// finds an object.
			Prefab("coin", "CoinToShootPrefab");
			// Both popups get no path; the GUI holds them by field, and each carries an Animator
			// beside its popup component.
			GameObject lockedPopup = Prefab("lockedPopup", null);
			lockedPopup.AddComponent<Animator>();
			lockedPopup.AddComponent<LegendSlotsLobbyMachineLockedPopup>()._textMesh = Child<tk2dTextMesh>(lockedPopup, "text");
			gui._machineLockedPopupPrefab = lockedPopup;
			GameObject failedPopup = Prefab("failedPopup", null);
			failedPopup.AddComponent<Animator>();
			LobbyDownloadFailedPopup failed = failedPopup.AddComponent<LobbyDownloadFailedPopup>();
			failed.titleTextObject = Child<tk2dTextMesh>(failedPopup, "title").gameObject;
			failed.descriptionTexObject = Child<tk2dTextMesh>(failedPopup, "description").gameObject;
			gui._downloadFailedPopupPrefab = failedPopup;
			// The order is the tests' indexing: machinePanels[0] is machine1 and machinePanels[1]
			// is machine2.
			gui.machinePanels = new[] { MakeMachinePanel(guiObject, "machine1"), MakeMachinePanel(guiObject, "machine2") };
		}

		static void MakeMachinePrefab(string machine)
		{
			// The stage is registered at <machine>/stage and named after the machine; only
			// machine1 gets a prefab in the lobby test, since the locked machine2 never opens.
			Prefab("stage", machine + "/stage").AddComponent<MachineStage>().stageName = machine;
		}

		// ---- opening a stage and replacing it ----

		[Fact]
		public void FacebookLoginStageLaterReplacesItWithTheLobby()
		{
			// The lobby prefab is made beforehand as well, because pressing Later replaces the
			// login stage with it.
			MakeFacebookLoginStagePrefab();
			MakeLobbyPrefab();
			Boot("facebookloginstage");

			Assert.Equal("facebookloginstage", AppEnvironment.instance.getStageName());
			FacebookLoginStage login = UnityEngine.Object.FindObjectOfType<FacebookLoginStage>();
			Assert.True(login.m_LaterButtonObj.activeSelf); // nobody is logged in to Facebook

			// SimulateClick fires the button's press at once; the three frames after it let the
			// stage swap finish.
			login.m_LaterButtonObj.GetComponent<tk2dUIItem>().SimulateClick();
			EngineLoop.Run(3);

			// A destroyed UnityEngine.Object converts to false, so this checks the login stage is
			// gone.
			Assert.False(login);
			Assert.Equal("lobby", AppEnvironment.instance.getStageName());
			Assert.Equal("facebookloginstage", AppEnvironment.instance.PreviousStageName);
			Lobby lobby = UnityEngine.Object.FindObjectOfType<Lobby>();
			// The lobby is handed a FacebookStageData whose reward is 0 when the player chose
			// Later.
			FacebookStageData data = Assert.IsType<FacebookStageData>(lobby.getStageData());
			Assert.Equal(0, data.reward);
			AssertNoExceptions();
		}

		// A stage kept in a scene whose bundles are on the device (a version-0 shared bundle) still
		// goes through the download step; the data left for it must reach it.
		[Fact]
		public void DataLeftForASceneStageReachesItAfterItsBundlesAreReady()
		{
			MakeMachinePrefab("machine1");
			// Built by hand rather than through Boot: machine1 heads the list and opens first,
			// viplobby is a version-1 bundle loaded from a scene, and it needs the shared bundle,
			// whose version stays 0.
			MakeConfig(c =>
			{
				c.AssetBundles.Add(Bundle("machine1", AssetBundleType.Machine));
				AssetBundleConfiguration vip = Bundle("viplobby", AssetBundleType.Lobby);
				vip.version = 1;
				vip.loadFromScene = true;
				c.AssetBundles.Add(vip);
				c.AssetBundles.Add(Bundle("shared", AssetBundleType.Shared));
				c.stageRequirements.Add(Requirements("machine1", 0));
				c.stageRequirements.Add(new StageRequirements { stageName = "viplobby", requiredAssetBundles = new List<string> { "shared" } });
			});
			MakeResourceManager();
			// The same object as in Boot: an AudioSource first, then SoundManager beside it.
			new GameObject("SoundManager").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
			new GameObject("AppEnvironment").AddComponent<AppEnvironment>();
			EngineLoop.Run(3);
			Assert.Equal("machine1", AppEnvironment.instance.getStageName());

			UserGift gift = new UserGift();
			// The data is left before the swap starts, keyed by the stage name it is meant for.
			AppEnvironment.instance.setPendingStageData("viplobby", gift);
			bool done = false;
			AppEnvironment.instance.ReplaceStageAsync("viplobby", StageOpenTriggerType.OpenedFromAnotherStage, () => done = true);
			// Added right after the swap is asked for, in place of what loading the scene would
			// bring; its stageName is viplobby, the stage asked for.
			MachineStage sceneStage = new GameObject("stage").AddComponent<MachineStage>(); // what the scene brings
			sceneStage.stageName = "viplobby";
			// Three frames let the download step finish and the swap call its completion callback.
			EngineLoop.Run(3);

			Assert.True(done);
			Assert.Equal("viplobby", AppEnvironment.instance.getStageName());
			Assert.Equal("machine1", AppEnvironment.instance.PreviousStageName);
			// Assert.Same checks the very gift object reached the stage.
			Assert.Same(gift, sceneStage.getStageData());
			AssertNoExceptions();
		}

		// ---- the lobby ----

		[Fact]
		public void LobbyShowsTheMachinesWithTheirLocksAndAButtonOpensItsMachine()
		{
			MakeLobbyPrefab();
			MakeMachinePrefab("machine1");
			Boot("lobby");

			LegendSlotsLobbyGUI gui = UnityEngine.Object.FindObjectOfType<LegendSlotsLobbyGUI>();
			// A new player starts at 1000 and level 1; N0 formats with the current culture's group
			// separator, so the check holds in any culture.
			Assert.Equal(1000L.ToString("N0"), gui.balanceText.text);
			Assert.Equal("1", gui.levelLabel.text);
			Assert.False(gui.machinePanels[0].MachineLocked);
			// machine2 needs level 5 from StagesConfig, so at level 1 its panel is locked.
			Assert.True(gui.machinePanels[1].MachineLocked);

			// A new player may collect at once: the panel shows it (on the collect timer's next
			// second) and the button pays the bonus.
			EngineLoop.Run(60);
			Assert.True(gui.collectPanel.gameObject.activeSelf);
			gui.collectButton.SimulateClick();
			// 125 frames let the shown balance settle at 1000 + 500 = 1500 after the bonus.
			EngineLoop.Run(125);
			Assert.Equal(1500L.ToString("N0"), gui.balanceText.text);

			// A locked machine shows what it needs instead of opening.
			gui.machinePanels[1]._machineButton.button.SimulateClick();
			// One frame lets the locked popup appear; its text gives the level 5 that StagesConfig
			// set for machine2.
			EngineLoop.Step();
			LegendSlotsLobbyMachineLockedPopup popup = UnityEngine.Object.FindObjectOfType<LegendSlotsLobbyMachineLockedPopup>();
			Assert.Equal("LEVEL 5\nREQUIRED TO PLAY", popup._textMesh.text);
			Assert.Equal("lobby", AppEnvironment.instance.getStageName());

			string replaced = null;
			// onStageReplace passes the name of the stage being opened; it is kept to check that
			// the lobby asked for machine1.
			AppEnvironment.instance.onStageReplace += name => replaced = name;
			gui.machinePanels[0]._machineButton.button.SimulateClick();
			EngineLoop.Step();
			Assert.False(gui.machinePanels[0]._machineButton.button.enabled); // the lobby waits for the launch animation
			Animator icon = gui.machinePanels[0]._machineButton.GetComponent<Animator>();
			Animator gate = gui.machinePanels[0]._backPanel.GetComponent<Animator>();
			// No animator controller runs here: the test moves the states as the controller would.
			icon.Play("ClosingIcon");
			EngineLoop.Step();
			icon.Play("Idle");
			EngineLoop.Step();
			gate.Play("ClosingGate", 1);
			EngineLoop.Step();
			gate.Play("GateClosed", 1);
			// Three frames after the gate closes let the lobby be replaced by machine1.
			EngineLoop.Run(3);

			Assert.Equal("machine1", replaced);
			Assert.Equal("machine1", AppEnvironment.instance.getStageName());
			MachineStage machine = UnityEngine.Object.FindObjectOfType<MachineStage>();
			Assert.NotNull(machine.player);
			Assert.Equal(StageOpenTriggerType.OpenedFromAnotherStage, machine.trigger);
			// FindObjectOfType finds no Lobby once the lobby stage is destroyed.
			Assert.Null(UnityEngine.Object.FindObjectOfType<Lobby>());
			AssertNoExceptions();
		}

		[Fact]
		public void PaidMachineUnlocksAtItsBalanceAndStaysUnlockedOnTheNextStart()
		{
			// machine2 drops its level need and costs a balance of 1500 instead; the same setup is
			// passed to both boots.
			Action<GameConfig> machine2Costs1500 = c =>
			{
				StageRequirements machine2 = c.stageRequirements.Find(r => r.stageName == "machine2");
				machine2.requiredLevel = 0;
				machine2.requiredBalance = 1500;
			};
			MakeLobbyPrefab();
			Boot("lobby", machine2Costs1500);
			LegendSlotsLobbyGUI gui = UnityEngine.Object.FindObjectOfType<LegendSlotsLobbyGUI>();
			Assert.True(gui.machinePanels[1].MachineLocked);

			// 1000 plus the 500 bonus reaches 1500, and the panel unlocks at once, before any
			// frame runs.
			gui.collectButton.SimulateClick(); // 1,000 + 500
			Assert.False(gui.machinePanels[1].MachineLocked);
			// AppEnvironment's player is private, so reflection fetches it.
			Player player = (Player)typeof(AppEnvironment).GetField("player", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppEnvironment.instance);
			// Falling back to 500 leaves machine2 unlocked: once reached, the unlock stays.
			player.addBalance(-1000);
			Assert.False(gui.machinePanels[1].MachineLocked);

			// Resetting the engine and LobbyPersistentData acts as a new start of the app, while
			// the data folder set by EngineTest, and so the saved preferences, stays the same.
			EngineLoop.Reset();
			typeof(LobbyPersistentData).GetField("m_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			MakeLobbyPrefab();
			Boot("lobby", machine2Costs1500);
			gui = UnityEngine.Object.FindObjectOfType<LegendSlotsLobbyGUI>();
			// Still unlocked after the restart, so the unlock was read back from what was saved.
			Assert.False(gui.machinePanels[1].MachineLocked);
			AssertNoExceptions();
		}

		[Fact]
		public void MachineWhoseBundleFailsToDownloadShowsTheFailureAndStaysInTheLobby()
		{
			// No server answers on this port: the bundle's update request fails.
			string host = Environment.GetEnvironmentVariable(AppSettingsManager.SERVER_HOST_VARIABLE);
			Environment.SetEnvironmentVariable(AppSettingsManager.SERVER_HOST_VARIABLE, "localhost:1");
			try
			{
				MakeLobbyPrefab();
				MakeMachinePrefab("machine1");
				// Version 3 for machine1 makes its bundle need updating, so the click must
				// download it from the host set above.
				Boot("lobby", c => c.AssetBundles.Find(b => b.name == "machine1").version = 3);
				LegendSlotsLobbyGUI gui = UnityEngine.Object.FindObjectOfType<LegendSlotsLobbyGUI>();
				MelriRia.GUI.LegendSlotsLobbyMachinePanel panel = gui.machinePanels[0];
				LegendSlotsLobbyStageDownloadProgress progress = panel.GetComponent<LegendSlotsLobbyStageDownloadProgress>();
				Assert.False(progress._downloadProgressSprite.gameObject.activeSelf);

				panel._machineButton.button.SimulateClick();
				// Read straight after the click with no frame run: the progress sprite shows and
				// the button is disabled.
				Assert.True(progress._downloadProgressSprite.gameObject.activeSelf);
				Assert.False(panel._machineButton.button.enabled);
				LobbyDownloadFailedPopup popup = null;
				// Up to 300 frames with 5 ms sleeps give the failing request about 1.5 s of real
				// time; the loop stops as soon as the popup exists.
				for (int i = 0; i < 300 && popup == null; i++)
				{
					EngineLoop.Step();
					System.Threading.Thread.Sleep(5);
					popup = UnityEngine.Object.FindObjectOfType<LobbyDownloadFailedPopup>();
				}
				Assert.NotNull(popup);
				// Once the failure shows, machine1 is no longer marked as loading.
				Assert.False(AssetBundleManager.instance.isStageCurrentlyLoading(GameConfig.data.getStageRequirements("machine1")));

				EngineLoop.Run(190);
				// No animator controller runs, so the test calls the popup's animation-end handler
				// itself after the 190 frames.
				popup.PopInAnimationCompletedEvent(); // the popup's closing animation ends
				EngineLoop.Step();
				Assert.False(popup);
				Assert.True(panel._machineButton.button.enabled);
				Assert.False(progress._downloadProgressSprite.gameObject.activeSelf);
				Assert.Equal("lobby", AppEnvironment.instance.getStageName());
				AssertNoExceptions();
			}
			finally
			{
				// Restored even when an assertion fails, so later tests see the original host.
				Environment.SetEnvironmentVariable(AppSettingsManager.SERVER_HOST_VARIABLE, host);
			}
		}

		// The game's server as its stand-in answers the lobby's start, with one page answered by the test.
		static void Serve(string page, string answer)
		{
			// The given page gets the test's answer, specialgift.php no gift, getinterstitial.php
			// an empty list, any other page null; for example Serve("getpromotion.php", json)
			// answers only that page with json.
			ServicesTests.Serve(p => p == page ? answer : p == "specialgift.php" ? "{'isgift':false}" : p == "getinterstitial.php" ? "{'interstitials':[]}" : null);
		}

		// ---- the Panda lobby: machines listed by tab ----

		static tk2dUIItem Tab(GameObject parent, string name)
		{
			tk2dUIItem tab = Child<tk2dUIItem>(parent, name);
			// Each tab has a hidden child sprite named selected.
			Child<tk2dSprite>(tab.gameObject, "selected").gameObject.SetActive(false);
			return tab;
		}

		// The Panda lobby with its GUI: the tabs, the strip the machine buttons are built in, and a button prefab per machine.
		static void MakePandaLobbyPrefab()
		{
			PandaSlotsLobbyGUI gui = MakeLobbyStage<PandaSlotsLobbyGUI>();
			GameObject guiObject = gui.gameObject;
			gui.scrollArea = Child<tk2dUIScrollableArea>(guiObject, "scroll");
			gui.machineButtonsContainer = Child(guiObject, "machines");
			gui.machineInstantiationPoint = Child(gui.machineButtonsContainer, "point");
			// The point where the GUI builds machine buttons sits 100 units along x inside the
			// strip.
			gui.machineInstantiationPoint.transform.localPosition = new Vector3(100, 0, 0);
			gui.balanceTextObject = Child<tk2dTextMesh>(guiObject, "balance").gameObject;
			gui.premiumBalanceTextObject = Child<tk2dTextMesh>(guiObject, "premiumBalance").gameObject;
			gui.levelLabelObject = Child<tk2dTextMesh>(guiObject, "level").gameObject;
			gui.levelProgressLabelObject = Child<tk2dTextMesh>(guiObject, "levelProgressLabel").gameObject;
			gui.levelProgress = Child<tk2dUIProgressBar>(guiObject, "levelProgress");
			gui.inboxMessageCountText = Child<tk2dTextMesh>(guiObject, "inboxCount").gameObject;
			gui.inboxButton = Child<tk2dUIItem>(guiObject, "inbox");
			gui.competitionInfoButtonObject = Child<tk2dUIItem>(guiObject, "race").gameObject;
			Child<tk2dTextMesh>(gui.competitionInfoButtonObject, "raceTime");
			gui.openStoreButton = Child<tk2dUIItem>(guiObject, "store");
			Child<tk2dSprite>(gui.openStoreButton.gameObject, "storeGraphic");
			gui.openPremiumStoreButton = Child<tk2dUIItem>(guiObject, "premiumStore");
			gui.settingsButton = Child<tk2dUIItem>(guiObject, "settings");
			// The field takes the PandaSlotsLobbyCollectButton added beside a tk2dUIItem on the
			// collect object.
			gui.collectButton = Child<tk2dUIItem>(guiObject, "collect").gameObject.AddComponent<PandaSlotsLobbyCollectButton>();
			foreach (string tab in new[] { "popularTabButton", "allTabButton", "recentTabButton", "raceTabButton", "favoritesTabButton", "homeAllButton", "m_VideoPromotionBtn" })
			{
				// These tab fields are private on the GUI, so ServicesTests.Set writes each by
				// name.
				ServicesTests.Set(gui, tab, Tab(guiObject, tab));
			}
			// Only homeAllButton also gets a BoxCollider.
			TabButton(gui, "homeAllButton").gameObject.AddComponent<BoxCollider>();
			ServicesTests.Set(gui, "raceTabDisableLayer", Child(guiObject, "raceTabDisabled"));
			foreach (string machine in new[] { "machine1", "machine2" })
			{
				// Each machine's button is registered at lobby/<machine>, with its name, a
				// favorite button and a lock layer.
				GameObject button = Prefab(machine, "lobby/" + machine);
				button.AddComponent<tk2dUIItem>();
				PandaSlotsLobbyMachineButton machineButton = button.AddComponent<PandaSlotsLobbyMachineButton>();
				machineButton.machineName = machine;
				machineButton.favoriteButton = Child<tk2dUIItem>(button, "favorite");
				machineButton.machineLockLayer = Child<PandaSlotsLobbyMachineLockLayer>(button, "lock");
			}
		}

		static PandaSlotsLobbyMachineButton[] Shown(PandaSlotsLobbyGUI gui)
		{
			// Lists the active machine buttons under the strip in hierarchy order, which the tests
			// compare with the expected order.
			return gui.machineButtonsContainer.GetComponentsInChildren<PandaSlotsLobbyMachineButton>();
		}

		static tk2dUIItem TabButton(PandaSlotsLobbyGUI gui, string name)
		{
			// Reads a private tab field by name; a misspelled name makes GetField return null and
			// the call throw.
			return (tk2dUIItem)typeof(PandaSlotsLobbyGUI).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gui);
		}

		[Fact]
		public void PandaLobbyListsItsMachinesByTabInThePopularOrderTheServerGives()
		{
			// The server lists machine9, which the config lacks, between the two machines the game
			// has.
			Serve("getpopularmachines.php", "{'success':true,'machines':['machine2','machine9','machine1']}");
			try
			{
				MakePandaLobbyPrefab();
				Boot("lobby", c => c.hasFeaturedMachineFromServer = true); // the Panda game's
				PandaSlotsLobbyGUI gui = UnityEngine.Object.FindObjectOfType<PandaSlotsLobbyGUI>();
				// Waits up to 300 frames, with 5 ms sleeps, for the answer to rebuild the strip
				// with two buttons and machine2 first.
				for (int i = 0; i < 300 && (Shown(gui).Length != 2 || Shown(gui)[0].machineName != "machine2"); i++)
				{
					EngineLoop.Step();
					System.Threading.Thread.Sleep(5);
				}
				Assert.Equal(new[] { "machine2", "machine1" }, Array.ConvertAll(Shown(gui), b => b.machineName)); // a machine the game lacks is dropped
				Assert.True(Shown(gui)[0].transform.position.y > Shown(gui)[1].transform.position.y); // two to a column

				// Favoriting machine1, the second button, makes the favorites tab show just it;
				// the recent tab is empty since nothing was played.
				Shown(gui)[1].favoriteButton.SimulateClick();
				TabButton(gui, "favoritesTabButton").SimulateClick();
				EngineLoop.Step();
				Assert.Equal(new[] { "machine1" }, Array.ConvertAll(Shown(gui), b => b.machineName));
				TabButton(gui, "recentTabButton").SimulateClick();
				EngineLoop.Step();
				Assert.Empty(Shown(gui));
				TabButton(gui, "allTabButton").SimulateClick();
				EngineLoop.Step();
				// The all tab lists the machines in config order, not the server's popular order,
				// and machine1 keeps its favorite mark.
				Assert.Equal(new[] { "machine1", "machine2" }, Array.ConvertAll(Shown(gui), b => b.machineName));
				Assert.True(Shown(gui)[0].IsFavoriteMachine);
				AssertNoExceptions();
			}
			finally
			{
				ServicesTests.Serve(null);
			}
		}

		// ---- screens, popups, dialogs, the loading screen ----

		class BackListener : MonoBehaviour, IBackButtonListener
		{
			/// <summary>
			/// Counts presses, so a test can tell which listener the back button reached.
			/// </summary>
			public int presses;
			public void onBackButtonPress() { presses++; }
		}

		/// <summary>The retro lobby's carousel opens again at the angle it was left at, however often it is opened.</summary>
		[Fact]
		public void RetroCarouselOpensAgainAtTheAngleItWasLeftAt()
		{
			// The angle the carousels should open at is left on the shared data object before any
			// carousel exists.
			new GameObject("RetroLobbyMachineCaraouselData").AddComponent<RetroLobbyMachineCaraouselData>().rotation = 40f;
			GameObject machines = null;
			// Two openings: the second checks the angle survives a carousel being destroyed and
			// built again.
			for (int opening = 0; opening < 2; opening++)
			{
				var carousel = new GameObject("carousel");
				// Built inactive so its private m_CarouselObject is set by reflection before the
				// component wakes.
				carousel.SetActive(false);
				machines = new GameObject("machines");
				typeof(RetroMachineCarousel).GetField("m_CarouselObject", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(carousel.AddComponent<RetroMachineCarousel>(), machines);
				carousel.SetActive(true);
				EngineLoop.Step();
				UnityEngine.Object.Destroy(carousel);
				// Unity destroys objects at the end of a frame, so a step is needed before the
				// next carousel is built.
				EngineLoop.Step();
			}
			// Only the last carousel's machines object is read, comparing its y angle to 3 decimal
			// places.
			Assert.Equal(40f, machines.transform.localRotation.eulerAngles.y, 3);
		}

		[Fact]
		public void ScreensStackAndTheBackButtonReachesTheTopScreen()
		{
			MakeConfig();
			// The popup is stacked first and the plain Screen above it, with a frame after each.
			Popup popup = new GameObject("popup").AddComponent<Popup>();
			popup.closeButton = Child<tk2dUIItem>(popup.gameObject, "close");
			EngineLoop.Step();
			Screen top = new GameObject("top").AddComponent<Screen>();
			BackListener topListener = top.gameObject.AddComponent<BackListener>();
			EngineLoop.Step();

			// Each screen gets its depth from its place in the stack: -20 for the popup, -30 for
			// the screen above it.
			Assert.Equal(-20f, popup.transform.position.z);
			Assert.Equal(-30f, top.transform.position.z);
			BackListener stageListener = new GameObject("stage").AddComponent<BackListener>();
			// The stage listener is registered with ScreenManager directly, not as a screen, so it
			// only gets presses when no screen is open.
			ScreenManager.sharedManager().addBackButtonListener(stageListener);

			// The top screen's BackListener takes the press and the call returns true.
			Assert.True(ScreenManager.sharedManager().CloseTopScreenByBackButton());
			Assert.Equal(1, topListener.presses);

			top.Close();
			EngineLoop.Step();
			// The popup is on top again: it has no listener, so the press is not handled.
			Assert.False(ScreenManager.sharedManager().CloseTopScreenByBackButton());
			Assert.Equal(0, stageListener.presses);

			// Closing the popup through its button leaves no screens, so the back press falls to
			// the stage listener.
			popup.closeButton.SimulateClick();
			EngineLoop.Step();
			Assert.False(popup);
			Assert.False(ScreenManager.sharedManager().HasOpenScreens());
			Assert.True(ScreenManager.sharedManager().CloseTopScreenByBackButton());
			Assert.Equal(1, stageListener.presses);
			AssertNoExceptions();
		}

		static GameObject MakeDialogPrefab(string path)
		{
			GameObject root = Prefab("Dialog", path);
			Dialog dialog = root.AddComponent<Dialog>();
			dialog.button1 = Child<tk2dUIItem>(root, "button1");
			dialog.button2 = Child<tk2dUIItem>(root, "button2");
			dialog.button1TextObject = Child<tk2dTextMesh>(root, "text1").gameObject;
			dialog.button2TextObject = Child<tk2dTextMesh>(root, "text2").gameObject;
			dialog.messageTextObject = Child<tk2dTextMesh>(root, "message").gameObject;
			return root;
		}

		[Fact]
		public void DialogAnswersThroughItsButtonAndFreesItsName()
		{
			MakeConfig();
			MakeResourceManager();
			MakeDialogPrefab("lobby/Dialog");

			// The arguments are a name, the message, two button labels and lobby; the second
			// label, Yes, lands on button2.
			Dialog dialog = DialogManager.sharedManager().displayDialog("RETRY_TEST", "Try again?", "No", "Yes", "lobby");
			Assert.Equal("Try again?", dialog.messageTextObject.GetComponent<tk2dTextMesh>().text);
			Assert.Equal("Yes", dialog.button2TextObject.GetComponent<tk2dTextMesh>().text);
			// While the dialog is open, a second one under the same name is refused with null.
			Assert.Null(DialogManager.sharedManager().displayDialog("RETRY_TEST", "again", "No", "Yes", "lobby"));
			int yes = 0, no = 0;
			dialog.onButton1Press = () => no++;
			dialog.onButton2Press = () => yes++;
			EngineLoop.Step();

			// Pressing button2 calls onButton2Press once, closes the dialog and frees its name.
			dialog.button2.SimulateClick();
			EngineLoop.Step();
			Assert.Equal(1, yes);
			Assert.Equal(0, no);
			Assert.False(dialog);
			Assert.False(DialogManager.sharedManager().isDialogDisplayed("RETRY_TEST"));
			Assert.False(ScreenManager.sharedManager().HasOpenScreens());
			AssertNoExceptions();
		}

		static void MakeLoadingScreenPrefab()
		{
			GameObject root = Prefab("LoadingScreen", "LoadingScreen");
			LoadingScreen loading = root.AddComponent<LoadingScreen>();
			loading.loadingBarSprite = Child(root, "spinner");
			loading.loadingLabel = Child<tk2dTextMesh>(root, "label");
		}

		[Fact]
		public void LoadingScreenTimesOutAfterItsWholeTurnsAndCloses()
		{
			MakeConfig();
			MakeResourceManager();
			MakeLoadingScreenPrefab();
			int timeouts = 0;

			// Three seconds and a label; the callback counts time-outs.
			LoadingManager.sharedManager().startLoading(3f, "Wait", () => timeouts++);
			LoadingScreen screen = UnityEngine.Object.FindObjectOfType<LoadingScreen>();
			Assert.Equal("Wait", screen.loadingLabel.text);
			// The screen is still open after 170 frames and gone by 190, with the callback run
			// once.
			EngineLoop.Run(170);
			Assert.Equal(0, timeouts);
			Assert.True(screen);

			EngineLoop.Run(20);
			Assert.Equal(1, timeouts);
			Assert.False(screen);
			Assert.False(ScreenManager.sharedManager().HasOpenScreens());

			// A screen stopped before its time never calls back.
			LoadingManager.sharedManager().startLoading(3f, "Wait", () => timeouts++);
			EngineLoop.Run(10);
			// Stopped after 10 frames; the 200 frames that follow pass the time the first screen
			// took, yet the count stays at 1.
			LoadingManager.sharedManager().stopLoading();
			EngineLoop.Run(200);
			Assert.Equal(1, timeouts);
			AssertNoExceptions();
		}

		// ---- settings ----

		// The sound switch is kept in the player's preferences and applied to the volume
		// when the settings are read again.
		[Fact]
		public void MuteSwitchIsKeptInThePreferencesAndAppliedOnTheNextStart()
		{
			// The manager's instance is public; clearing it makes sharedManager build one that
			// reads the settings again.
			GameSettingsManager.instance = null;
			GameSettingsManager settings = GameSettingsManager.sharedManager();
			Assert.False(settings.getMuteSetting());
			Assert.Equal(1f, AudioListener.volume);

			settings.toggleMute();
			Assert.Equal(0f, AudioListener.volume);
			// Muting stores 1 under MUTE_SETTING_TAG and unmuting stores 0.
			Assert.Equal(1, PlayerPreferencesWriter.GetInt(SettingsData.MUTE_SETTING_TAG));

			GameSettingsManager.instance = null;
			// The volume is set back to 1 by hand, so the reloaded manager must apply the stored
			// mute itself.
			AudioListener.volume = 1f;
			GameSettingsManager reloaded = GameSettingsManager.sharedManager();
			Assert.True(reloaded.getMuteSetting());
			Assert.Equal(0f, AudioListener.volume);

			reloaded.toggleMute();
			Assert.Equal(1f, AudioListener.volume);
			Assert.Equal(0, PlayerPreferencesWriter.GetInt(SettingsData.MUTE_SETTING_TAG));
			// Cleared again so no later test gets this manager.
			GameSettingsManager.instance = null;
		}

		static bool Scheduled(int notificationId)
		{
			// The scheduled notifications are kept in a private static dictionary keyed by
			// notification id; Contains looks up the key.
			System.Collections.IDictionary scheduled = (System.Collections.IDictionary)typeof(Area730.Notifications.AndroidNotifications)
				.GetField("s_Scheduled", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			return scheduled.Contains(notificationId);
		}

		// The switch stays as the player set it though the server holds the preferences of the last save.
		[Fact]
		public void NotificationSwitchTurnsTheRemindersAndOneSignalOffAndOnAndStays()
		{
			MakeLobbyPrefab();
			GameObject prefab = Prefab("SettingsScreen", "lobby/SettingsScreen");
			SettingsScreen settings = prefab.AddComponent<SettingsScreen>();
			settings.closeButton = Child<tk2dUIItem>(prefab, "close");
			settings.notificationButton = Child<tk2dUIItem>(prefab, "notification");
			settings.notificationOnObject = Child(prefab, "on");
			settings.notificationOffObject = Child(prefab, "off");
			// app_id and the private hasForgotToCollectNotification flag are set so both collect
			// reminders take part.
			Boot("lobby", c => { c.app_id = "vegaswinslots"; ServicesTests.Set(c, "hasForgotToCollectNotification", true); });
			// The preferences as saved at boot, with notifications on, become the server's answer
			// to loadplayerprefs.php.
			string saved = PlayerPreferencesSyncer.makePrefsJson().ToString();
			Serve("loadplayerprefs.php", "{'success':true,'prefs':" + saved + "}");
			try
			{
				UnityEngine.Object.FindObjectOfType<LegendSlotsLobbyGUI>().settingsButton.SimulateClick();
				EngineLoop.Step();
				SettingsScreen screen = UnityEngine.Object.FindObjectOfType<SettingsScreen>();
				Assert.True(screen.notificationOnObject.activeSelf);
				OneSignalHelper oneSignal = GameObject.Find("OneSignalHelper").GetComponent<OneSignalHelper>();
				FieldInfo oneSignalState = typeof(OneSignalHelper).GetField("notification_state", BindingFlags.Instance | BindingFlags.NonPublic);

				screen.notificationButton.SimulateClick();
				// 50 frames with 5 ms sleeps let the preferences load come back; the switch must
				// still be off once the older preferences arrive.
				for (int i = 0; i < 50; i++)
				{
					EngineLoop.Step();
					System.Threading.Thread.Sleep(5);
				}
				Player player = (Player)typeof(AppEnvironment).GetField("player", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppEnvironment.instance);
				Assert.False(player.getNotificationState());
				Assert.True(screen.notificationOffObject.activeSelf);
				Assert.Equal("disabled", oneSignalState.GetValue(oneSignal));
				// Neither collect reminder stays scheduled while notifications are off.
				Assert.False(Scheduled((int)eNotificationIds.INITIAL_COLLECT_NOTIFICATION) || Scheduled((int)eNotificationIds.FORGOT_TO_COLLECT_NOTIFICATION));

				// Turning it back on takes effect at once, with no frame run.
				screen.notificationButton.SimulateClick();
				Assert.True(player.getNotificationState());
				Assert.Equal("enabled", oneSignalState.GetValue(oneSignal));
				Assert.True(Scheduled((int)eNotificationIds.INITIAL_COLLECT_NOTIFICATION) && Scheduled((int)eNotificationIds.FORGOT_TO_COLLECT_NOTIFICATION));
				AssertNoExceptions();
			}
			finally
			{
				ServicesTests.Serve(null);
			}
		}

		// The promotion the server picks for the lobby's opening shows on its screen, whose button leads to its page.
		[Fact]
		public void UrlPromotionPickedByTheServerOpensItsPageFromTheLobby()
		{
			MakeLobbyPrefab();
			GameObject prefab = Prefab("URLPromotionScreen", "lobby/URLPromotionScreen");
			URLPromotionScreen promotion = prefab.AddComponent<URLPromotionScreen>();
			promotion.backgroundObject = Child<SpriteRenderer>(prefab, "background").gameObject;
			promotion.button = Child<tk2dUIItem>(prefab, "button");
			// The answer names an image and a page, both on localhost names.
			Serve("getpromotion.php", "{'success':true,'promotion_type':'url_promotion','image':'https://images.localhost/promo.png','url':'https://promo.localhost/offer'}");
			try
			{
				Boot("lobby");
				URLPromotionScreen screen = null;
				// Waits up to 300 frames, with 5 ms sleeps, for the promotion screen to exist and
				// hold its url.
				for (int i = 0; i < 300 && (screen == null || string.IsNullOrEmpty(screen.url)); i++)
				{
					EngineLoop.Step();
					System.Threading.Thread.Sleep(5);
					screen = UnityEngine.Object.FindObjectOfType<URLPromotionScreen>();
				}
				// The background sprite comes from the image named in the answer.
				Assert.NotNull(screen.backgroundObject.GetComponent<SpriteRenderer>().sprite);
				EngineLoop.Step();

				screen.button.SimulateClick();
				EngineLoop.Step();
				// Application.OpenedURLs keeps each address opened; the last one is the
				// promotion's page.
				Assert.Equal("https://promo.localhost/offer", Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
				// Pressing the button also closes the screen.
				Assert.False(screen);
				AssertNoExceptions();
			}
			finally
			{
				ServicesTests.Serve(null);
			}
		}
	}
}
