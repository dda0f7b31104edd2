/*
 * Drives the trail challenge flow and the race feature through the real game components, in Unity
 * scenes built in code. Prefab registers plain GameObjects in Resources.Registered under an
 * inactive holder, so game code that loads a path gets them and their components wake only in the
 * copies. Serve points BestHTTP's static client at a handler whose answers come from each test's
 * lambda, and every test that sets it clears it in a finally block. ChallengeTests builds the
 * trail lobby by hand and reopens it to read saved progress back. ChallengeMachineTests lets
 * AppEnvironment open a whole machine stage with pending challenge data, and ChallengeCascadeTests
 * hands queued cascade spins straight to a ChallengeDisplayer.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>Trail challenges played on a machine, the trail map with its locks, and races.</summary>
	public class ChallengeTests : EngineTest
	{
		/// <summary>
		/// Serves as the lobby tag, the trail id in the player's trail data and the folder of the
		/// trail's prefab paths, so all three must stay equal.
		/// </summary>
		const string TRAIL = "pandatrail";
		/// <summary>
		/// Lets the reflection helpers reach private, public, instance and static members alike.
		/// </summary>
		const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// xUnit builds a new test class instance for each test, so each test gets its own player
		/// with the balance the constructor sets.
		/// </summary>
		readonly Player player;
		readonly Transform prefabs;

		public ChallengeTests()
		{
			// The config stays inactive while its lists are filled, so its Awake runs on
			// SetActive(true) and never sees the lists unset.
			GameObject config = new GameObject("GameConfig");
			config.SetActive(false);
			GameConfig gameConfig = config.AddComponent<GameConfig>();
			gameConfig.AssetBundles = new List<AssetBundleConfiguration>();
			// Reefs opens at level 1 and pyramids at level 5. The lock test relies on this, since
			// its level 1 player must find the pyramids challenge locked.
			gameConfig.stageRequirements = new List<StageRequirements>
			{
				new StageRequirements { stageName = "reefs", requiredLevel = 1 },
				new StageRequirements { stageName = "pyramids", requiredLevel = 5 },
			};
			gameConfig.FBAudienceAndroid_Configuration = new List<FBAudienceAndroidPlacementConfiguration>();
			gameConfig.FBAudienceIOS_Configuration = new List<FBAudienceIOSPlacementConfiguration>();
			config.SetActive(true);
			new GameObject("ResourceManager").AddComponent<ResourceManager>();
			player = new Player();
			// Sets the balance to exactly 100000 from any starting value: a balance of 5000 gets
			// 95000 added. The reward sums asserted below are fractions of this number.
			player.addBalance(100000 - player.getBalance());
			player.trailData.setFirstTimeExpTrailSeen(TRAIL);
			// Prefabs wait under an inactive holder, as assets do: their scripts wake in the copies only.
			prefabs = new GameObject("prefabs").transform;
			prefabs.gameObject.SetActive(false);
			// ScreenManager's input blocker.
			Prefab("Prefabs/BlankScreen").AddComponent<Screen>();
		}

		/// <summary>
		/// Walks up the base types because GetField with NonPublic does not return private fields
		/// declared in a base class. DeclaredOnly makes each level search only its own fields, and
		/// the most derived match wins. If no type declares the name, it throws
		/// MissingFieldException.
		/// </summary>
		static void Set(object target, string field, object value)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, ANY | BindingFlags.DeclaredOnly);
				if (info != null) { info.SetValue(target, value); return; }
			}
			throw new MissingFieldException(field);
		}

		/// <summary>
		/// Only the concrete type's methods are searched. An unknown name leaves GetMethod with
		/// null, so the Invoke call then throws, and an overloaded name makes GetMethod throw on
		/// the ambiguous match.
		/// </summary>
		static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, ANY).Invoke(target, args);
		}

		/// <summary>
		/// Creates a child GameObject under the parent and returns the new component, so a caller
		/// can wire its fields at once.
		/// </summary>
		static T Add<T>(string name, Transform parent) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			return go.AddComponent<T>();
		}

		/// <summary>
		/// Registering a path a second time replaces the earlier prefab. The object joins the
		/// inactive holder, so it is a template and never a live scene object.
		/// </summary>
		GameObject Prefab(string path)
		{
			GameObject go = new GameObject(path);
			go.transform.parent = prefabs;
			Resources.Registered[path] = go;
			return go;
		}

		/// <summary>The game server's answers, given by the test: the HTTP stand-in's client sends here.</summary>
		sealed class Server : HttpMessageHandler
		{
			/// <summary>
			/// Takes the request path without its leading slash and the body parsed as form fields.
			/// It returns a JSON body, or null for a plain success.
			/// </summary>
			readonly Func<string, System.Collections.Specialized.NameValueCollection, string> m_Answer;

			public Server(Func<string, System.Collections.Specialized.NameValueCollection, string> answer) { m_Answer = answer; }

			/// <summary>
			/// Every request gets status 200. A null answer becomes {"success":true}, and single
			/// quotes are turned into double quotes so the tests can write JSON without escapes.
			/// For example, a post to "/PandaRace.php" reaches the lambda as "PandaRace.php".
			/// </summary>
			protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				// A request with no content is parsed as an empty form, so looking up a field such
				// as "action" in it gives null.
				string body = request.Content != null ? await request.Content.ReadAsStringAsync(cancellationToken) : string.Empty;
				string answer = m_Answer(request.RequestUri.AbsolutePath.TrimStart('/'), HttpUtility.ParseQueryString(body));
				return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent((answer ?? "{'success':true}").Replace('\'', '"')) };
			}
		}

		/// <summary>
		/// BestHTTP keeps its HttpClient in this private static field, and replacing it reroutes
		/// every request the game sends.
		/// </summary>
		static readonly FieldInfo s_HttpClient = typeof(BestHTTP.HTTPManager).GetField("s_Client", ANY);

		static void Serve(Func<string, System.Collections.Specialized.NameValueCollection, string> answer)
		{
			// Null puts no client back. Because the field is static, a handler left installed
			// would answer the next test's requests.
			s_HttpClient.SetValue(null, answer == null ? null : new HttpClient(new Server(answer)));
		}

		/// <summary>Runs frames until the condition holds (answers arrive from another thread).</summary>
		static void RunUntil(Func<bool> condition)
		{
			// Allows at most 500 rounds. Each sleeps 2 ms so the HTTP tasks can finish on their
			// own threads, then steps 0.05 s of game time, about 25 s in all. The assert after the
			// loop fails the test if the condition never held.
			for (int i = 0; i < 500 && !condition(); i++)
			{
				Thread.Sleep(2);
				EngineLoop.Step(0.05f);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// A TextMeshPro child that leaderboard rows and GUIs use as a text field.
		/// </summary>
		static GameObject Text(string name, Transform parent)
		{
			return Add<TMPro.TextMeshPro>(name, parent).gameObject;
		}

		// ---- the trail: chapter 0 holds challenges 1 and 2, chapter 1 challenge 3 and a chest ----

		static PandaTrailChallengesData Challenge(int id, string machine, params int[] targets)
		{
			// Each target gets a reward factor of 0.1 times its position. Targets 2, 4 and 6 pay
			// 0.1, 0.2 and 0.3, and a score reaching k targets lights k stars.
			PandaTrailChallengesData challenge = new PandaTrailChallengesData
			{
				id = PandaTrailManager.CHALLENGE_PREFIX + id,
				title = "Challenge " + id,
				machine = machine,
				type = eChallengeType.COLLECT_SYMBOL,
				symbolToCollect = OddsData.SYMBOLS.NORMAL_3,
				rewardPerTarget = new PandaTrailChallengesData.TargetReward[targets.Length],
			};
			for (int i = 0; i < targets.Length; i++)
			{
				challenge.rewardPerTarget[i] = new PandaTrailChallengesData.TargetReward { target = targets[i], rewardFactor = 0.1f * (i + 1) };
			}
			return challenge;
		}

		static PandaStageInChapterData Stage(int node, int challenge, ePandaTrailNodeType type, params int[] required)
		{
			// The trailing ids go into challengeRequirementID. In TrailData each stage lists the
			// challenge of the stage before it, so the nodes unlock one after another.
			return new PandaStageInChapterData { nodeID = node, associatedChallengeID = challenge, nodeType = type, challengeRequirementID = required };
		}

		GameObject ChapterPrefab(int chapterID, params ePandaTrailNodeType[] nodeTypes)
		{
			// The upper attachment point sits 400 above the lower one, and node i sits at y = 100
			// + 200 i, so two nodes give y 100 and 300 inside the chapter.
			GameObject chapter = new GameObject("chapter" + chapterID);
			chapter.transform.parent = prefabs;
			PandaTrailChapter code = chapter.AddComponent<PandaTrailChapter>();
			Set(code, "chapterID", chapterID);
			code.lowerAttachmentPoint = new GameObject("lower").transform;
			code.lowerAttachmentPoint.parent = chapter.transform;
			code.upperAttachmentPoint = new GameObject("upper").transform;
			code.upperAttachmentPoint.parent = chapter.transform;
			code.upperAttachmentPoint.localPosition = new Vector3(0, 400, 0);
			// nodeID and nodeType are private and set by reflection. Each node gets three star
			// objects, which Stars counts when they are active.
			for (int i = 0; i < nodeTypes.Length; i++)
			{
				PandaTrailNode node = Add<PandaTrailNode>("node" + i, chapter.transform);
				node.transform.localPosition = new Vector3(0, 100 + 200 * i, 0);
				Set(node, "nodeID", i);
				Set(node, "nodeType", nodeTypes[i]);
				node.nodeButton = node.gameObject.AddComponent<tk2dUIItem>();
				node.nodeSprite = node.gameObject.AddComponent<tk2dSprite>();
				node.lockedGraphics = new GameObject("locked");
				node.lockedGraphics.transform.parent = node.transform;
				node.stars = new GameObject[3];
				for (int s = 0; s < 3; s++)
				{
					node.stars[s] = new GameObject("star" + s);
					node.stars[s].transform.parent = node.transform;
				}
				code.chapterNodes.Add(node);
			}
			return chapter;
		}

		PandaTrailData TrailData()
		{
			// The chest is challenge 4 with no machine and a single target of 1, and its data pack
			// is marked COLLECT.
			PandaTrailChallengesData chest = Challenge(4, null, 1);
			chest.dataPack.challengeType = ePandaTrailChallengeType.COLLECT;
			// Chapter 0 holds challenges 1 and 2 and chapter 1 holds challenge 3 and the chest.
			// All regular challenges collect over targets 2, 4 and 6, and challenge 2 alone is
			// played on pyramids, the level 5 machine.
			return new PandaTrailData
			{
				chapters = new[]
				{
					new PandaTrailChapterData { chapterID = 0, chapterPrefab = ChapterPrefab(0, ePandaTrailNodeType.REGULAR, ePandaTrailNodeType.REGULAR),
						chapterStages = new[] { Stage(0, 1, ePandaTrailNodeType.REGULAR), Stage(1, 2, ePandaTrailNodeType.REGULAR, 1) } },
					new PandaTrailChapterData { chapterID = 1, chapterPrefab = ChapterPrefab(1, ePandaTrailNodeType.REGULAR, ePandaTrailNodeType.TREASURE_CHEST),
						chapterStages = new[] { Stage(0, 3, ePandaTrailNodeType.REGULAR, 2), Stage(1, 4, ePandaTrailNodeType.TREASURE_CHEST, 3) } },
				},
				challenges = new[] { Challenge(1, "reefs", 2, 4, 6), Challenge(2, "pyramids", 2, 4, 6), Challenge(3, "reefs", 2, 4, 6), chest },
			};
		}

		/// <summary>The trail lobby's scene, opened as the lobby opens it.</summary>
		PandaTrailManager OpenTrail(IStageData returnedFromMachine = null)
		{
			// The root stays inactive until every reference is wired, so the manager, scroll and
			// balance components wake with their fields set.
			GameObject root = new GameObject("TrailLobby");
			root.SetActive(false);
			root.AddComponent<PandaBalanceTierComponent>();
			PandaTrailManager trail = root.AddComponent<PandaTrailManager>();
			trail.trailData = TrailData();
			trail.playerMarker = new GameObject("marker");
			trail.playerMarker.transform.parent = root.transform;
			trail.playerMarker.AddComponent<PandaTrailMarkerScript>();
			trail.playerDistanceMarker = new GameObject("distance");
			trail.playerDistanceMarker.transform.parent = root.transform;
			trail.playerDistanceMarker.AddComponent<PandaTrailDistanceMarkerScript>();
			trail.ActiveChaptersObject = new GameObject("chapters");
			trail.ActiveChaptersObject.transform.parent = root.transform;
			PandaTrailScrollComponent scroll = Add<PandaTrailScrollComponent>("scroll", root.transform);
			scroll.trailManager = trail;
			scroll.scrollContent = trail.ActiveChaptersObject.transform;
			scroll.anchorPoint = new GameObject("anchor");
			scroll.anchorPoint.transform.parent = root.transform;
			Set(trail, "scrollComponent", scroll);
			// lastChapterID is private, and 1 names the second and last chapter of TrailData.
			Set(trail, "lastChapterID", 1);

			GameObject guiObject = new GameObject("TrailGUI");
			// The GUI is parented to the inactive prefab holder, so its components are configured
			// but never run their own Awake.
			guiObject.transform.parent = prefabs;
			PandaTrailGUI gui = guiObject.AddComponent<PandaTrailGUI>();
			gui.balanceTierComponentUI = guiObject.AddComponent<PandaBalanceTierComponentUI>();
			gui.balanceTierComponentUI.levelObj = gui.balanceTierComponentUI.gemsObj = gui.balanceTierComponentUI.coinsObj = new GameObject("bar");
			Set(gui, "guiBalanceComponent", MelriRia.GUI.GUIBalanceComponent.Create(guiObject.AddComponent<TMPro.TextMeshPro>(), guiObject));
			LobbyStageSettings settings = guiObject.AddComponent<LobbyStageSettings>();
			settings.lobbyTag = TRAIL;
			root.SetActive(true);

			// Lobby.setupTrail's order.
			trail.setupTrail(gui, null, player.trailData, player, settings);
			if (returnedFromMachine != null)
			{
				trail.resolveStageData(returnedFromMachine);
			}
			trail.setTrailChapters();
			// One frame lets the new chapter objects run their Start before the test inspects
			// them.
			EngineLoop.Step();
			return trail;
		}

		static PandaTrailNode Node(PandaTrailManager trail, int chapter, int node)
		{
			// Only the three chapter objects the manager holds are searched, so a chapter outside
			// them gives null and not an error.
			foreach (GameObject chapterObject in new[] { trail.previousChapterObject, trail.middleChapterObject, trail.nextChapterObject })
			{
				if (chapterObject != null && chapterObject.GetComponent<PandaTrailChapter>().getChapterID() == chapter)
				{
					return chapterObject.GetComponent<PandaTrailChapter>().getNodeFromIDInChapter(node);
				}
			}
			return null;
		}

		static int Stars(PandaTrailNode node)
		{
			return Stars(node.stars);
		}

		/// <summary>
		/// Counts lit stars by activeSelf, so a star that is itself active counts even when a
		/// parent is hidden.
		/// </summary>
		static int Stars(GameObject[] stars)
		{
			int lit = 0;
			foreach (GameObject star in stars) if (star.activeSelf) lit++;
			return lit;
		}

		PandaTrailMapChallengeScreen ChallengeScreenPrefab()
		{
			// The path puts the screen under the trail's tag folder, which is where the trail
			// loads it from.
			GameObject screen = Prefab(TRAIL + "/ChallengeNodeScreen");
			screen.AddComponent<Screen>();
			PandaTrailMapChallengeScreen code = screen.AddComponent<PandaTrailMapChallengeScreen>();
			code.mainButton = Add<tk2dUIItem>("play", screen.transform);
			code.stars = new GameObject[3];
			for (int s = 0; s < 3; s++)
			{
				code.stars[s] = new GameObject("star" + s);
				code.stars[s].transform.parent = screen.transform;
			}
			PandaTrailMachineLockComponent machine = Add<PandaTrailMachineLockComponent>("machine", screen.transform);
			machine.machineBanner = machine.gameObject.AddComponent<tk2dSprite>();
			machine.gameObject.AddComponent<MeshRenderer>();
			machine.lockLayerSprite = machine.gameObject.AddComponent<tk2dSprite>();
			machine.lockGraphics = new GameObject("lockGraphics");
			// The lock layer shows its text on its own GameObject through the TextMeshPro added
			// next.
			machine.lockLayer = Add<PandaSlotsLobbyMachineLockLayer>("lockLayer", machine.transform);
			machine.lockLayer.completeTextObject = machine.lockLayer.gameObject;
			machine.lockLayer.gameObject.AddComponent<TMPro.TextMeshPro>();
			// The lock layer starts hidden, so the lock test's activeSelf assert shows that the
			// screen turned it on.
			machine.lockLayer.gameObject.SetActive(false);
			code.machineComponentObject = machine.gameObject;

			PandaTrailLeaderBoard board = Add<PandaTrailLeaderBoard>("leaderboard", screen.transform);
			PandaTrailLeaderBoardGUI gui = board.leaderBoardGUI = board.gameObject.AddComponent<PandaTrailLeaderBoardGUI>();
			gui.noInternetConnection = Add<tk2dSprite>("offline", board.transform);
			gui.loader = new GameObject("loader");
			gui.loader.transform.parent = board.transform;
			gui.leaderBoardTextGameObject = Text("noScore", board.transform);
			gui.FBCoinsAmountGameObject = Text("fbCoins", board.transform);
			gui.inviteButton = Add<tk2dUIItem>("invite", board.transform);
			gui.connectButton = Add<tk2dUIItem>("connect", board.transform);
			Add<tk2dSprite>("icon", gui.connectButton.transform);
			gui.UIScrollableArea = Add<tk2dUIScrollableArea>("rows", board.transform);
			gui.UIScrollableArea.contentContainer = gui.UIScrollableArea.gameObject;
			// The row prefab is registered by path and also handed to the GUI, which copies it
			// once for each friend shown.
			PandaTrailLeaderBoardPlayer row = Prefab("LeaderboardRow").AddComponent<PandaTrailLeaderBoardPlayer>();
			row.m_ScoreGameObject = Text("score", row.transform);
			row.m_LeaderBoardPlaceGameObject = Text("place", row.transform);
			row.m_NameGameObject = Text("name", row.transform);
			row.m_indication = row.gameObject.AddComponent<tk2dSprite>();
			row.m_Stars = new GameObject[3];
			for (int s = 0; s < 3; s++) row.m_Stars[s] = Text("star" + s, row.transform);
			gui.pandaTrailLeaderBoardPlayerPrefab = row.gameObject;
			code.leaderBoard = board;
			return code;
		}

		static PandaTrailMapChallengeScreen OpenScreen()
		{
			// FindObjectOfType skips inactive objects, so this returns the opened copy and never
			// the template under the inactive holder.
			return UnityEngine.Object.FindObjectOfType<PandaTrailMapChallengeScreen>();
		}

		static SpinResult Spin(params int[] symbolTypes)
		{
			// Every reel holds one cell. Spin(2, 0, 2, 4, 2) therefore shows three cells of symbol
			// type 2 on five reels.
			ResultSymbolData[][] grid = new ResultSymbolData[symbolTypes.Length][];
			for (int reel = 0; reel < symbolTypes.Length; reel++)
			{
				// Item identifiers name the graphic; the symbol type is what a challenge collects.
				grid[reel] = new[] { new ResultSymbolData("shell", symbolTypes[reel], null) };
			}
			ResultSet resultSet = new ResultSet(null, null);
			resultSet.setResultSymbols(grid);
			// The spin's bet of 10 and its 10 lines are fixed, since these challenges count
			// symbols and not coins.
			return new SpinResult(resultSet) { bet = 10, lines = 10 };
		}

		/// <summary>
		/// Plays challenge 1 without a machine stage: the spin results are fed to the displayer by
		/// hand, the result is saved, and the reopened trail reads it back.
		/// </summary>
		[Fact]
		public void AChallengeTakenFromTheTrailCountsItsSymbolsPaysSavesAndOpensTheNextNode()
		{
			ChallengeScreenPrefab();
			GameObject sound = new GameObject("SoundManager");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<SoundManager>();
			new GameObject("AppEnvironment").AddComponent<AppEnvironment>();
			EngineLoop.Step();

			PandaTrailManager trail = OpenTrail();
			string opened = null;
			// Records the opened stage name in place of loading a machine, so the test can read
			// the pending stage data itself.
			trail.onStageOpen = (stage, p, lobby) => opened = stage;
			Assert.True(Node(trail, 0, 0).isNodeUnlocked());
			Assert.False(Node(trail, 0, 1).isNodeUnlocked());

			Node(trail, 0, 0).nodeButton.SimulateClick();
			EngineLoop.Step();
			OpenScreen().mainButton.SimulateClick();
			Assert.Equal("reefstrail", opened);
			// The trail leaves the challenge's data in AppEnvironment under the stage name, and
			// the test reads it through a private method.
			ChallengeConstructorData data = (ChallengeConstructorData)Call(AppEnvironment.instance, "getPendingStageData", "reefstrail");

			// The machine joins the challenge as Machine.handleStageData does.
			GameObject machine = new GameObject("reefs");
			ChallengeDisplayer challenge = ChallengeDisplayer.Create(player, null, data, "reefs", machine, () => { });
			long balance = player.getBalance();
			challenge.DisplaySideExperienceOnSpinStart(Spin(2, 0, 2, 4, 2));
			// Three cells of the type to collect pass the first target (2): 0.1 of the balance at the 0.3 stage factor.
			Assert.Equal(3, challenge.challengeManager.accumulated);
			Assert.Equal(balance + 3000, player.getBalance());
			// Four more matching cells make seven in the two spins, yet the score saved below is
			// 6, the last target.
			challenge.DisplaySideExperienceOnSpinStart(Spin(2, 2, 2, 2, 1));
			Assert.True(challenge.challengeManager.IsChallengeComplete);
			Assert.Equal(6, player.trailData.getTrailChallengeData("challenge_1", TRAIL).accumulated);
			// The exit context yields the stage data that the reopened trail takes through
			// resolveStageData.
			IStageData response = challenge.getStageDataByContext(MachineStageDataContext.EXIT_MACHINE);
			UnityEngine.Object.Destroy(machine);
			UnityEngine.Object.Destroy(trail.gameObject);
			// Destroy only acts at the end of a frame, so this step removes the old lobby before a
			// new one is built.
			EngineLoop.Step();

			// Back on the trail: the score is read back, the stars animate in and the next node opens.
			trail = OpenTrail(response);
			// The loading animation's end is signalled by hand, and the 400 frames after it let
			// the stars and the marker finish moving.
			trail.onLoadingaAnimationComplete();
			EngineLoop.Run(400);
			Assert.Equal(3, Stars(Node(trail, 0, 0)));
			Assert.True(Node(trail, 0, 1).isNodeUnlocked());
			Assert.Same(Node(trail, 0, 1), trail.playerMarker.GetComponent<PandaTrailMarkerScript>().currentMarkerNode);
			Assert.True(player.trailData.getIsTrailNodeUnlocked(TRAIL, 0, 1));
		}

		/// <summary>
		/// Saved scores of 4, 6 and 2 against targets 2, 4 and 6 light 2, 3 and 1 stars. Challenge
		/// 3 reaching a target unlocks the chest node, where the marker stops.
		/// </summary>
		[Fact]
		public void TheTrailUnlocksInOrderLocksDoneMachinesRanksFriendsAndPaysItsChest()
		{
			ChallengeScreenPrefab();
			GameObject chestScreen = Prefab(TRAIL + "/TreasureChestScreen");
			chestScreen.AddComponent<Screen>();
			chestScreen.AddComponent<PandaTrailTreasureChestScreen>().collectButton = Add<tk2dUIItem>("collect", chestScreen.transform);
			// The scores are stored before the trail opens, so setupTrail reads them as saved
			// progress.
			player.trailData.setTrailChallengeAccumulatedScore("challenge_1", TRAIL, 4);
			player.trailData.setTrailChallengeAccumulatedScore("challenge_2", TRAIL, 6);
			player.trailData.setTrailChallengeAccumulatedScore("challenge_3", TRAIL, 2);
			string asked = null;
			Serve((page, fields) =>
			{
				// Only the leaderboard request is answered. The test records which challenge and
				// score the screen sent, and every other request gets the default success.
				if (page != "trailplayerinformation.php" || fields["action"] != "GET_CHALLENGE_LEADERBOARD") return null;
				asked = fields["challenge_id"] + "/" + fields["score"];
				// The friend with score 0 gets no row, so two rows are expected. The friend at 5
				// lights 2 stars, since 5 passes targets 2 and 4 but not 6.
				return "{'success':true,'friends':[{'name':'Ann','score':0},{'name':'Bob','score':5,'is_fb_friend':true},{'name':'Me','score':6,'is_sender':true}]}";
			});
			try
			{
				PandaTrailManager trail = OpenTrail();
				Assert.Equal(new[] { 2, 3, 1 }, new[] { Stars(Node(trail, 0, 0)), Stars(Node(trail, 0, 1)), Stars(Node(trail, 1, 0)) });
				Assert.True(Node(trail, 1, 1).isNodeUnlocked());
				Assert.Same(Node(trail, 1, 1), trail.playerMarker.GetComponent<PandaTrailMarkerScript>().currentMarkerNode);

				// A done challenge whose machine needs level 5 is locked for a level 1 player; its
				// leaderboard numbers the friends with a score in the server's order.
				Node(trail, 0, 1).nodeButton.SimulateClick();
				PandaTrailMapChallengeScreen screen = OpenScreen();
				PandaSlotsLobbyMachineLockLayer lockLayer = screen.GetComponentInChildren<PandaSlotsLobbyMachineLockLayer>(true);
				Assert.True(lockLayer.gameObject.activeSelf);
				Assert.Contains("REACH LEVEL 5", lockLayer.GetComponent<TMPro.TextMeshPro>().text);
				Assert.True(screen.machineComponentObject.GetComponent<PandaTrailMachineLockComponent>().getShouldDisablePlay());
				// The rows arrive from the HTTP thread, so the test steps frames until exactly two
				// exist.
				RunUntil(() => screen.GetComponentsInChildren<PandaTrailLeaderBoardPlayer>().Length == 2);
				Assert.Equal("challenge_2/6", asked);
				PandaTrailLeaderBoardPlayer[] rows = screen.GetComponentsInChildren<PandaTrailLeaderBoardPlayer>();
				Assert.Equal(new[] { "1", "2" }, new[] { rows[0].m_LeaderBoardPlace.text, rows[1].m_LeaderBoardPlace.text });
				// The sending player's row shows "ME" and not the name the server sent.
				Assert.Equal(new[] { "Bob", "ME" }, new[] { rows[0].m_Name.text, rows[1].m_Name.text });
				Assert.Equal(2, Stars(rows[0].m_Stars));
				// The screen is destroyed so a later FindObjectOfType cannot return it.
				UnityEngine.Object.Destroy(screen.gameObject);

				// The chest pays 0.3 of the chapter's regular stage rewards (3000 + 6000 + 9000) once.
				long balance = player.getBalance();
				Node(trail, 1, 1).nodeButton.SimulateClick();
				// 5400 is 0.3 of 18000. The three regular stage rewards are 100000 at a 0.3 stage
				// factor times 0.1, 0.2 and 0.3.
				Assert.Equal(balance + 5400, player.getBalance());
				PandaTrailTreasureChestScreen chest = UnityEngine.Object.FindObjectOfType<PandaTrailTreasureChestScreen>();
				RunUntil(() => chest.collectButton.gameObject.activeSelf);
				chest.collectButton.SimulateClick();
				EngineLoop.Run(200);
				// After collecting, the marker stands on the chapter's regular node again.
				Assert.Same(Node(trail, 1, 0), trail.playerMarker.GetComponent<PandaTrailMarkerScript>().currentMarkerNode);
				UnityEngine.Object.Destroy(trail.gameObject);
				EngineLoop.Step();

				trail = OpenTrail();
				// A reopened trail hides the collected chest, so it cannot pay twice.
				Assert.False(Node(trail, 1, 1).gameObject.activeSelf);
				Assert.Same(Node(trail, 1, 0), trail.playerMarker.GetComponent<PandaTrailMarkerScript>().currentMarkerNode);
			}
			finally
			{
				// Runs even when an assert fails, so a later test never hits this test's handler.
				Serve(null);
			}
		}

		/// <summary>
		/// The server's loaded scores meet the local ones: challenge 2's 6 is new and is taken,
		/// while challenge 1's server 3 is below the local 4, so the local 4 is sent back up.
		/// </summary>
		[Fact]
		public void TheServersTrailScoresRaiseTheLocalOnesAndALowerOneGetsTheLocalScoreBack()
		{
			// The server's copy of the trail progress, as a load of the player's preferences leaves it.
			player.trailData.setTrailChallengeAccumulatedScore("challenge_1", TRAIL, 4);
			// applyLoadedPrefs takes the JSON a preference load returns, with single quotes
			// swapped for double quotes as Server does.
			PlayerPreferencesSyncer.instance.applyLoadedPrefs(("{'success':true,'extra_data':[{'data_type':'TRAIL_DATA','challenges':[" +
				"{'challenge_id':'challenge_1','trail_id':'" + TRAIL + "','score':3},{'challenge_id':'challenge_2','trail_id':'" + TRAIL + "','score':6}]}]}").Replace('\'', '"'));
			List<string> sent = new List<string>();
			Serve((page, fields) =>
			{
				if (page == "trailplayerinformation.php" && fields["action"] == Reporter.UPDATE_CHALLENGE_PROGRESSION)
				{
					// Sends are recorded under a lock, because the handler runs on HTTP threads
					// while the test thread reads the list.
					lock (sent) sent.Add(fields["challenge_id"] + "/" + fields["score"]);
				}
				return null;
			});
			try
			{
				OpenTrail();
				// A higher score is taken, as challenge 1 before it has reached its first target.
				Assert.Equal(6, player.trailData.getTrailChallengeData("challenge_2", TRAIL).accumulated);
				// Exactly one update is awaited. A second one, such as one for challenge 2, would
				// leave the count at 2 and fail the wait.
				RunUntil(() => { lock (sent) return sent.Count == 1; });
				Assert.Equal("challenge_1/4", sent[0]);
				Assert.Equal(4, player.trailData.getTrailChallengeData("challenge_1", TRAIL).accumulated);
			}
			finally
			{
				Serve(null);
				// The syncer's static instance is cleared, so the next test does not inherit the
				// prefs loaded here.
				typeof(PlayerPreferencesSyncer).GetField("s_Instance", ANY).SetValue(null, null);
			}
		}

		/// <summary>
		/// Nine spins of bet 1 on 10 lines add 10 each. The update sent after the eighth carries
		/// 80, and the ninth spin alone sends nothing.
		/// </summary>
		[Fact]
		public void ARaceSendsItsTotalsEveryEighthCountedSpin()
		{
			Prefab(TRAIL + "/RaceManager").AddComponent<RaceManager>();
			List<string> updates = new List<string>();
			Serve((page, fields) =>
			{
				// Every race action other than update receives the race description, so a single
				// getInfo answer enables the race.
				if (page != "PandaRace.php") return null;
				if (fields["race_action"] == "update")
				{
					lock (updates) updates.Add(fields["total_bet"]);
					return null;
				}
				return "{'racePrizes':['1000'],'timeLeftInSeconds':600,'raceType':'wins','raceDescription':'d','infoPollInterval':600,'raceMachines':'reefs',"
					+ "'maxRaceBet':1000,'minRaceBet':1,'raceTitle':'Race','raceID':'r1','playerGroupDetails':[]}";
			});
			try
			{
				RaceManager race = RaceManager.createRace(player, TRAIL);
				// One manual poll fetches the race info that isRaceEnabled waits on.
				race.pollInfoManualy();
				RunUntil(() => race.isRaceEnabled);
				RaceSideExperience spins = new RaceSideExperience(null, null, race);
				for (int i = 0; i < 9; i++)
				{
					spins.onSpinEnded(new SpinResult(null) { bet = 1, lines = 10 });
				}
				RunUntil(() => { lock (updates) return updates.Count == 1; });
				Assert.Equal("80", updates[0]);
			}
			finally
			{
				Serve(null);
			}
		}

		/// <summary>
		/// The first poll starts the race with 20 s left and the player at 100. The second poll
		/// ranks the player first with 0.5 s left, and any later poll finds no race, which ends it
		/// and leaves the reward to claim.
		/// </summary>
		[Fact]
		public void ARaceGoesThroughItsStatesRanksItsPlayersAndPaysItsPrize()
		{
			Prefab(TRAIL + "/RaceManager").AddComponent<RaceManager>();
			int polls = 0;
			Serve((page, fields) =>
			{
				if (page != "PandaRace.php") return null;
				if (fields["race_action"] == "reward") return "{'reward_type':0,'amount':'50000','text':'First place!','race_id':'r1'}";
				if (fields["race_action"] != "getInfo") return null;
				// polls is only touched on HTTP threads through this lambda, and counts getInfo
				// requests.
				if (++polls > 2) return "{'couldNotFindRace':true}";
				// The server lists the players by score; the player passes Ann by the second poll, which
				// comes after the first interval (15 s) and leaves half a second of race.
				string ann = "{'race_score':'900','player_name':'Ann','player_image':'','player_id':1,'country_link':'','is_player_me':false}";
				string me = "{'race_score':'" + (polls == 1 ? 100 : 1100) + "','player_name':'Me','player_image':'','player_id':2,'country_link':'','is_player_me':true,'total_bet':'100','total_wins':'100'}";
				return "{'racePrizes':['50000','20000'],'timeLeftInSeconds':" + (polls == 1 ? "20" : "0.5") + ",'raceType':'wins','raceDescription':'Win the most','infoPollInterval':1,"
					+ "'raceMachines':'reefs-pyramids-atlantis','maxRaceBet':1000,'minRaceBet':10,'raceTitle':'Race','raceID':'r1','playerGroupDetails':["
					+ (polls == 1 ? ann + "," + me : me + "," + ann) + "]}";
			});
			try
			{
				RaceManager race = RaceManager.createRace(player, TRAIL);
				List<e_raceStates> states = new List<e_raceStates>();
				bool timeOver = false;
				race.onRaceStateChange += (from, to) => states.Add(to);
				race.raceTimeOverEvent += () => timeOver = true;
				race.StartPollingInfo();
				RunUntil(() => race.isRaceEnabled);
				Assert.Equal(new[] { e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE }, states);
				// The pool equals the first listed prize, 50000, and not the 70000 sum of both
				// prizes.
				Assert.Equal(50000, race.prizePool);
				Assert.Equal(new[] { "reefs", "pyramids" }, race.raceMachines); // a machine the game lacks is dropped
				Assert.Equal(100, race.score);

				// Spins at a bet the race takes add their wins to the score.
				RaceSideExperience spins = new RaceSideExperience(null, null, race);
				// A bet of 5 is below minRaceBet 10, so its 700 win is not added. The bet of 100
				// on 10 lines adds its 1000 win, which makes 100 + 1000 = 1100.
				spins.onSpinEnded(new SpinResult(null) { bet = 5, lines = 10, winAmount = 700 });
				spins.onSpinEnded(new SpinResult(null) { bet = 100, lines = 10, winAmount = 1000 });
				Assert.Equal(1100, race.score);
				// The total bet is the server's 100 plus the counted spin's 100 times 10 lines, or
				// 1100.
				Assert.Equal(1100, race.totalBetProperty);

				RunUntil(() => race.playerRankWasUpdated);
				// After the second poll the server lists the player first, with 1100 against 900.
				Assert.True(race.getSortedLeaderBoardDesc()[0].isThisTheActualPlayer);
				// The 0.5 s left at the second poll runs out, which fires raceTimeOverEvent and
				// the change to the no race state.
				RunUntil(() => timeOver && states.Count == 2);
				Assert.False(race.isRaceEnabled);
				Assert.Equal(e_raceStates.CONNECTED_WITH_NO_RACE_STATE, states[1]);

				long prize = 0;
				// The reward request's answer carries 50000, which reaches the callback as the
				// amount.
				race.checkForReward((amount, text) => prize = amount);
				RunUntil(() => prize == 50000);
			}
			finally
			{
				Serve(null);
			}
		}
	}

	/// <summary>
	/// A trail challenge played on the machine stage (MachineTests' stage prefab) that AppEnvironment
	/// opens with the challenge's stage data, as the trail leaves it for the machine.
	/// </summary>
	public class ChallengeMachineTests : EngineTest, IDisposable
	{
		/// <summary>
		/// The tag of the machine stage that MachineTests' prefabs build, and the name the pending
		/// stage data is stored under.
		/// </summary>
		const string Tag = "romancingthenileslots";

		/// <summary>
		/// Filled from the log, so each assert message can list any exception the machine threw.
		/// </summary>
		readonly List<string> exceptions = new List<string>();

		public ChallengeMachineTests()
		{
			// Subscribes before the managers are built, so exceptions thrown during their setup
			// are captured as well.
			Application.logMessageReceived += OnLog;
			MachineTests.Managers();
		}

		void OnLog(string text, string stackTrace, LogType type)
		{
			// As in MachineTests: only the badge reset's Android bridge is expected to throw.
			if (type == LogType.Exception && !stackTrace.Contains("ShortCutBadger")) exceptions.Add(text + "\n" + stackTrace);
		}

		/// <summary>
		/// The class lists IDisposable itself, so the interface maps to this method even though it
		/// hides the base Dispose. The handler is removed first, so later tests no longer write to
		/// this list.
		/// </summary>
		public new void Dispose()
		{
			Application.logMessageReceived -= OnLog;
			base.Dispose();
		}

		/// <summary>The stage data the trail leaves for the machine (PandaTrailManager.openMachine).</summary>
		internal static ChallengeConstructorData Challenge(eChallengeType type, params int[] targets)
		{
			// Each milestone rewards a factor of 1 and the regular stage factor is 0.3. The
			// player-facing id is "challenge_1", which the tests read back from the trail data.
			return new ChallengeConstructorData("challenge_1", type, "Challenge 1", "")
			{
				lobbyTag = "pandatrail",
				regularStageRewardFactor = 0.3f,
				symbolToCollect = OddsData.SYMBOLS.NORMAL_1,
				targetMilestones = Array.ConvertAll(targets, t => new ChallengeConstructorData.ChallengeTargetMilestone { target = t, reward = 1f }),
			};
		}

		static ChallengeDisplayer Open(eChallengeType type, params int[] targets)
		{
			// Setting pending data for Tag makes AppEnvironment open the machine stage with the
			// challenge attached. Three frames let the stage and its ChallengeDisplayer start.
			new GameObject("AppEnvironment").AddComponent<AppEnvironment>().setPendingStageData(Tag, Challenge(type, targets));
			EngineLoop.Run(3);
			return UnityEngine.Object.FindObjectOfType<ChallengeDisplayer>();
		}

		static void Spin()
		{
			// Clicks the machine GUI's spin button as a player would.
			UnityEngine.Object.FindObjectOfType<MachineGUI>().spinButton.UIButton.SimulateClick();
		}

		/// <summary>Waits for the screen (or part) T to open and start, then presses its button.</summary>
		T Press<T>(Func<T, tk2dUIItem> button) where T : Component
		{
			// Waits for T to appear. Three 0.1 s frames let it run Start and its opening before
			// the button is pressed, and the screen is returned so its fields can be read.
			RunUntil(() => UnityEngine.Object.FindObjectOfType<T>() != null);
			EngineLoop.Run(3, 0.1f);
			T screen = UnityEngine.Object.FindObjectOfType<T>();
			button(screen).SimulateClick();
			return screen;
		}

		void RunUntil(Func<bool> condition)
		{
			// Steps up to 600 frames of 0.1 s with no sleep, since the machine's spins are played
			// within frames. The failure message lists any exceptions that were captured.
			for (int i = 0; i < 600 && !condition(); i++) EngineLoop.Step(0.1f);
			Assert.True(condition(), string.Join("\n", exceptions));
		}

		/// <summary>
		/// The counted win must include the lines, the bonus game and the caught sack, so the
		/// accumulated score equals the win label.
		/// </summary>
		[Fact]
		public void AWinCoinsChallengeCountsTheLinesTheBonusGameAndTheCaughtFlyingSack()
		{
			// NORMAL_1 lines of three or more pay the bet, a BONUS on each of the last three reels
			// starts the bonus game, and every spin flies a sack of 4 total bets (100).
			MachineSettings settings = MachineTests.Settings(MachineTests.Prefab(MachineSettings.PREFAB_NAME), 1);
			// NORMAL_1 pays one bet for three, four or five matches.
			settings.payTableData.data[0] = new SymbolPayData(OddsData.SYMBOLS.NORMAL_1, new[] { 0, 0, 1, 1, 1, 0 }, PayTableValue.PayTableValueType.BET_MULTIPLIER);
			// BONUS pays its NUMOFMATCHES value only for exactly three matches.
			settings.payTableData.data[8] = new SymbolPayData(OddsData.SYMBOLS.BONUS, new[] { 0, 0, 1, 0, 0, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
			// The odds table's rows stand at their symbol's index; a reel shows one BONUS at the most.
			settings.symbolOddsTable.table = new SymbolOddsPerReel[(int)OddsData.SYMBOLS.BONUS + 1];
			settings.symbolOddsTable.table[0] = new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_1) { odds = new[] { 1, 1, 1, 1, 1, 0 } };
			// With odds of 100000 against NORMAL_1's 1, reels 3 to 5 all but always show BONUS, so
			// every spin starts the bonus game.
			settings.symbolOddsTable.table[(int)OddsData.SYMBOLS.BONUS] = new SymbolOddsPerReel(OddsData.SYMBOLS.BONUS) { odds = new[] { 0, 0, 100000, 100000, 100000, 0 } };
			settings.data.enableFlyingSack = true;
			// Odds 1 with no spins between and a minimum and maximum win of 4 make a sack fly on
			// every spin with a fixed value.
			settings.data.flyingSackOdds = new FlyingSackOdds { DEFAULT_ODDS_FLYING_SACK = 1, DEFAULT_SPINS_BETWEEEN_FLYING_SACK = 0, DEFAULT_FLYING_SACK_MIN_WIN = 4, DEFAULT_FLYING_SACK_MAX_WIN = 4 };
			MachineTests.StagePrefab();

			// The bonus game (one cat to tap), its win screen and the flying sack screen.
			GameObject bonus = MachineTests.Prefab("bonus");
			bonus.AddComponent<Screen>();
			bonus.AddComponent<MelriRia.Bonuses.CatBonus>().scoreText = MachineTests.Child<tk2dTextMesh>(bonus, "score");
			Cat cat = MachineTests.Child<Cat>(bonus, "cat");
			cat.catItem = cat.gameObject.AddComponent<tk2dUIItem>();
			cat.catSprite = cat.gameObject.AddComponent<tk2dSprite>();
			cat.scoreText = MachineTests.Child<tk2dTextMesh>(cat.gameObject, "score");
			cat.yarn = new GameObject("yarn");
			cat.yarn.transform.parent = cat.transform;
			GameObject bonusWin = MachineTests.Prefab(WinBonusScreen.PREFAB_NAME);
			bonusWin.AddComponent<Screen>();
			bonusWin.AddComponent<WinBonusScreen>().m_CloseButton = MachineTests.Child<tk2dUIItem>(bonusWin, "close");
			GameObject sack = MachineTests.Prefab("flyingSackScreen");
			sack.AddComponent<Screen>();
			BeatleFlyingSack flyingSack = sack.AddComponent<BeatleFlyingSack>();
			flyingSack.scoreTextObj = MachineTests.Child<TMPro.TextMeshPro>(sack, "score").gameObject;
			flyingSack.m_SackObject = MachineTests.Child<tk2dUIItem>(sack, "sack").gameObject;
			flyingSack.particles = MachineTests.Child<ParticleSystem>(sack, "particles");
			flyingSack.sackPath = MachineTests.Child<GoDummyPath>(sack, "path");
			flyingSack.sackPath.nodes.AddRange(new[] { Vector3.zero, new Vector3(500, 0, 0) });
			flyingSack.m_instructionsScreen = new GameObject("instructions");
			flyingSack.m_instructionsScreen.transform.parent = sack.transform;
			flyingSack.coinPrefab = MachineTests.Prefab("coin");

			ChallengeDisplayer challenge = Open(eChallengeType.WIN_COINS, 100000, 200000, 300000);
			// The bonus game's music plays on the sound manager's second source, which a scene holds.
			SoundManager.sharedManager().secondarySource = SoundManager.sharedManager().gameObject.AddComponent<AudioSource>();
			Spin();
			// The presses follow the order of the screens: the sack, then the bonus game's cat,
			// then the win screen, whose BonusWin is kept.
			Press<BeatleFlyingSack>(screen => screen.m_SackObject.GetComponent<tk2dUIItem>());
			Press<Cat>(screen => screen.catItem);
			long bonusWon = Press<WinBonusScreen>(screen => screen.m_CloseButton).BonusWin;
			EngineLoop.Run(20, 0.1f);

			// The win shown is the lines', the sack's and the bonus game's: the challenge counted all.
			long win = long.Parse(UnityEngine.Object.FindObjectOfType<MachineGUI>().winLabel.text, System.Globalization.NumberStyles.AllowThousands);
			// The win must exceed the bonus win plus the sack's 100 because the lines paid as
			// well.
			Assert.True(bonusWon > 0 && win > bonusWon + 100, win.ToString());
			Assert.Equal(win, challenge.challengeManager.accumulated);
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}

		/// <summary>
		/// On a cascading machine played on its middle line, a paid spin wins twice (the top row of
		/// NORMAL_1 falls into the cleared middle row) and its three scatters give free spins, the
		/// first of which wins once: every step's win counts (6), every paid and free spin once (3),
		/// and only the paid spin's bet (1).
		/// </summary>
		[Theory]
		[InlineData(eChallengeType.WIN_COINS, 6)]
		[InlineData(eChallengeType.NUMBER_OF_SPINS, 3)]
		[InlineData(eChallengeType.BET_COINS, 1)]
		public void FreeSpinsAndCascadeStepsCountAsTheMachinePlaysThem(eChallengeType type, int counted)
		{
			// Level 2 settings. NORMAL_1's odds are all zero and NORMAL_2's all 1, so the cells a
			// cascade refills come from NORMAL_2.
			MachineSettings settings = MachineTests.Settings(MachineTests.Prefab(MachineSettings.PREFAB_NAME), 2);
			settings.data.machineType = MachineType.CASCADE;
			settings.symbolOddsTable.table = new[] { new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_1) { odds = new int[6] }, new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_2) { odds = new[] { 1, 1, 1, 1, 1, 1 } } };
			// Three scatters give 2 free spins. The docs above count one paid spin and two free
			// spins for the 3 spins.
			settings.payTableData.data[10] = new SymbolPayData(OddsData.SYMBOLS.SCATTER, new[] { 0, 0, 2, 2, 2, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
			MachineTests.StagePrefab();
			MachineTests.Prefab("smokePuff");
			GameObject scatter = MachineTests.Prefab("WinScatterScreen");
			scatter.AddComponent<Screen>();
			scatter.AddComponent<WinScatterScreen>().m_CloseButton = MachineTests.Child<tk2dUIItem>(scatter, "close");
			ChallengeDisplayer challenge = Open(type, 1000, 2000, 3000);
			Machine machine = UnityEngine.Object.FindObjectOfType<Machine>();
			// Reads Machine's private fields so the queued service uses the machine's own
			// settings, data and player.
			Func<string, object> field = name => typeof(Machine).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(machine);
			var spins = new CoreTests.QueuedGridCascadingSpinService((MachineSettings)field("machineSettings"), (MachineData)field("machineData"));
			spins.setPlayer((Player)field("player"));
			// The queued service replaces the machine's spin service, so the two grids below play
			// in the order they are queued.
			typeof(Machine).GetField("spinService", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(machine, spins);
			string all1 = "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1", all2 = "NORMAL_2 NORMAL_2 NORMAL_2 NORMAL_2 NORMAL_2";
			spins.Grids.Enqueue(SpinTest.Grid(all1, all1, "SCATTER NORMAL_3 SCATTER NORMAL_3 SCATTER"));
			// The second grid is the first free spin, whose middle row of NORMAL_1 wins once.
			spins.Grids.Enqueue(SpinTest.Grid(all2, all1, all2));
			MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();
			// Twenty-four presses take the lines down to the single middle line shown as "1x1".
			for (int i = 0; i < 24; i++) gui.linesDownButton.SimulateClick();

			Spin();
			Press<WinScatterScreen>(screen => screen.m_CloseButton);
			// Thirty frames let the first free spin and the cascade finish after the scatter
			// screen closes.
			EngineLoop.Run(30, 0.1f);

			// The paid spin's two steps won 2 each, the first free spin 2: 6 shown and paid.
			Assert.Equal("1,005 1x1 win 6", MachineTests.Shown(gui));
			Assert.Equal(0, spins.getCurrentFreeSpins());
			Assert.Equal(counted, challenge.challengeManager.accumulated);
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}

		/// <summary>
		/// Targets 1, 1 and 2 of a spin count challenge: the first spin passes two milestones, and
		/// the second completes the challenge and opens its win screen.
		/// </summary>
		[Fact]
		public void TheWonChallengeOpensItsWinScreenWhoseExitLeavesTheMachine()
		{
			MachineTests.Settings(MachineTests.Prefab(MachineSettings.PREFAB_NAME), 1);
			MachineTests.StagePrefab();
			GameObject prefab = MachineTests.Prefab(ChallengeDisplayer.WIN_SCREEN_PREFAB_NAME);
			prefab.AddComponent<Screen>();
			ChallengeWinScreen screen = prefab.AddComponent<ChallengeWinScreen>();
			screen.titleText = MachineTests.Child<TMPro.TextMeshPro>(prefab, "title");
			screen.rewardText = MachineTests.Child<TMPro.TextMeshPro>(prefab, "reward");
			screen.closeButton = MachineTests.Child<tk2dUIItem>(prefab, "close");
			screen.exitButton = MachineTests.Child<tk2dUIItem>(prefab, "exit");
			screen.stars = new[] { new GameObject("star0"), new GameObject("star1"), new GameObject("star2") };
			foreach (GameObject star in screen.stars) star.transform.parent = prefab.transform;

			// The stage the exit opens (the first stage, this machine) has its requirements.
			GameConfig.data.STAGES_REQUIREMENTS.Add(new StageRequirements { stageName = Tag, requiredLevel = 1 });
			Open(eChallengeType.NUMBER_OF_SPINS, 1, 1, 2);
			// The stage plays with AppEnvironment's private player, which is the one whose trail
			// data is checked at the end.
			Player player = (Player)typeof(AppEnvironment).GetField("player", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppEnvironment.instance);
			Spin();
			EngineLoop.Run(40, 0.1f);
			// Two milestones reached: the challenge goes on.
			Assert.Null(UnityEngine.Object.FindObjectOfType<ChallengeWinScreen>());
			Spin();
			RunUntil(() => UnityEngine.Object.FindObjectOfType<ChallengeWinScreen>() != null);
			// One more frame lets the win screen fill its texts and stars before they are read.
			EngineLoop.Step();
			ChallengeWinScreen shown = UnityEngine.Object.FindObjectOfType<ChallengeWinScreen>();
			Assert.Equal("Challenge 1", shown.titleText.text);
			Assert.All(shown.stars, star => Assert.True(star.activeSelf));
			// The last milestone paid 0.3 of the balance of 1,375 it was reached at, in hundreds; only the exit is left.
			Assert.Equal("400", shown.rewardText.text);
			Assert.False(shown.closeButton.gameObject.activeSelf);

			shown.exitButton.SimulateClick();
			// Ten frames let the exit reload the machine stage without the pending challenge.
			EngineLoop.Run(10, 0.1f);
			// The machine opens again without the challenge, which the trail reads back from the player.
			Assert.Null(UnityEngine.Object.FindObjectOfType<ChallengeDisplayer>());
			// The score of 2 is saved to the trail data under the lobby tag that Challenge sets.
			Assert.Equal(2, player.trailData.getTrailChallengeData("challenge_1", "pandatrail").accumulated);
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
	}

	/// <summary>
	/// A challenge on a cascading machine: the cascade is spun by the machine's spin service and
	/// handed to the challenge as the machine hands its spin and its follow-up spins to its side
	/// experience displayers.
	/// </summary>
	public class ChallengeCascadeTests : SpinTest
	{
		/// <summary>
		/// Twelve NORMAL_1 in the first grid count at once. One cascade adds only the six cells it
		/// drops in, making 18, while the cells that stayed are not counted again.
		/// </summary>
		[Fact]
		public void ACollectSymbolChallengeCountsOnlyTheSymbolsACascadeDropsIn()
		{
			// NORMAL_1 lines of three pay; the first reel refills with NORMAL_2, so one cascade ends
			// the spin, and NORMAL_1 on the last reel never win (the fourth shows NORMAL_2).
			MachineSettings settings = LoadSettings(s =>
			{
				s.data.machineType = MachineType.CASCADE;
				// The odds table is used and constant reels are off, so the cascade refills come
				// from the table's per-reel odds.
				s.data.useConstantReel = false;
				s.symbolOddsTable.useSymbolOddsTable = true;
				s.symbolOddsTable.table = new[]
				{
					new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_1) { odds = new[] { 0, 1, 1, 0, 1, 0 } },
					new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_2) { odds = new[] { 1, 0, 0, 1, 0, 0 } },
				};
			});
			// The grids come from a queue, which fixes the first spin's cells, while the refills
			// still come from the odds.
			CoreTests.QueuedGridCascadingSpinService spins = new CoreTests.QueuedGridCascadingSpinService(settings, new MachineData(Tag));
			spins.setPlayer(player);
			// Each row holds four NORMAL_1 and one NORMAL_2. Three rows give 12 NORMAL_1, and the
			// first three reels of every row make a winning line.
			spins.Grids.Enqueue(Grid("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_2 NORMAL_1", "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_2 NORMAL_1", "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_2 NORMAL_1"));
			ChallengeDisplayer challenge = ChallengeDisplayer.Create(player, settings, ChallengeMachineTests.Challenge(eChallengeType.COLLECT_SYMBOL, 100, 200, 300), Tag, new GameObject("machine"), () => { });

			challenge.DisplaySideExperienceOnSpinStart(spins.spin(Bet, Lines, new SpinOptions()));
			Assert.Equal(12, challenge.challengeManager.accumulated);
			int steps = 0;
			// The cap of 10 ends the loop if the cascade never stops. The follow-up spins reach
			// the displayer by the same call the machine makes for each step.
			for (; steps < 10 && spins.hasFollowUpSpin() != FOLLOW_UP_SPIN_TYPE.NONE; steps++)
			{
				challenge.DisplaySideExperienceOnFollowUpSpin(spins.spin(Bet, Lines, new SpinOptions()));
			}
			// One cascade refilled the nine won cells: six NORMAL_1 on the second and third reels; the
			// last reel's, which stayed, are not counted again.
			Assert.Equal(1, steps);
			Assert.Equal(18, challenge.challengeManager.accumulated);
		}
	}
}
