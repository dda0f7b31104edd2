using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The machine stage on the shipped romancingthenileslots settings, opened by AppEnvironment as
    /// the program opens it, from a stage prefab built in code (its menu, reels and symbols).
    /// </summary>
    public class MachineTests : EngineTest, IDisposable
    {
        const string Tag = "romancingthenileslots";

        readonly List<string> exceptions = new List<string>();

        public MachineTests()
        {
            Application.logMessageReceived += OnLog;
        }

        void OnLog(string text, string stackTrace, LogType type)
        {
            // The badge reset at the end of AppEnvironment.Start reaches for Android's Java bridge,
            // which this platform lacks (as in the editor): that one is expected.
            if (type == LogType.Exception && !stackTrace.Contains("ShortCutBadger")) exceptions.Add(text + "\n" + stackTrace);
        }

        public new void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            base.Dispose();
        }

        // ---- prefabs as Unity keeps them: inactive until instantiated ----

        internal static GameObject Prefab(string name)
        {
            GameObject holder = new GameObject("prefabs");
            holder.SetActive(false);
            GameObject root = new GameObject(name);
            root.transform.parent = holder.transform;
            Resources.Registered[Tag + "/" + name] = root;
            return root;
        }

        internal static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Settings of the machine as its prefab holds them: its MachineSettings.xml, a pay table
        /// where five NORMAL_1 on a line pay the given multiple of the bet, odds that draw only
        /// NORMAL_1, and each symbol drawn by the sprite of its name.
        /// </summary>
        internal static MachineSettings Settings(GameObject prefab, int fiveOfAKindPays)
        {
            MachineSettings settings = prefab.AddComponent<MachineSettings>();
            settings.MACHINE_TAG = Tag;
            settings.Deserialize();
            settings.data.useConstantReel = false;
            settings.data.enableLineControl = true;
            settings.payTableData.data[0] = new SymbolPayData(OddsData.SYMBOLS.NORMAL_1, new[] { 0, 0, 0, 0, fiveOfAKindPays, 0 }, PayTableValue.PayTableValueType.BET_MULTIPLIER);
            settings.symbolOddsTable.useSymbolOddsTable = true;
            settings.symbolOddsTable.table = new[] { new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_1) { odds = new[] { 1, 1, 1, 1, 1, 1 } } };
            settings.data.symbolSpritesDefinitions.symbolsList = new List<SymbolSpriteNames>();
            foreach (OddsData.SYMBOLS symbol in Enum.GetValues(typeof(OddsData.SYMBOLS)))
            {
                settings.data.symbolSpritesDefinitions.symbolsList.Add(new SymbolSpriteNames { symbol = symbol, spriteNames = new List<string> { symbol.ToString() } });
            }
            // The big win screen closes by its button.
            settings.data.winScreensDefinitions = new WinScreensDefinitions { bigWinScreen = { mainPrefab = "WinBig" } };
            return settings;
        }

        /// <summary>The machine's settings prefab.</summary>
        static MachineSettings SettingsPrefab(int fiveOfAKindPays)
        {
            return Settings(Prefab(MachineSettings.PREFAB_NAME), fiveOfAKindPays);
        }

        /// <summary>
        /// The stage prefab: the machine, its menu bar, the reels (five of three symbols, for each
        /// machine of a composite under its IDScript marker), the symbol and the big win screen.
        /// </summary>
        internal static void StagePrefab(int machines = 1)
        {
            GameObject stage = Prefab("stage");
            stage.AddComponent<MachineSettings>().MACHINE_TAG = Tag;
            Machine machine = stage.AddComponent<Machine>();

            MachineGUI gui = Child<MachineGUI>(stage, "Menu");
            gui.spinButton = Child<SpinButton>(gui.gameObject, "spin");
            gui.spinButton.UIButton = gui.spinButton.gameObject.AddComponent<tk2dUIItem>();
            gui.spinButton.headText = Child<LocalisedText>(gui.spinButton.gameObject, "head");
            gui.spinButton.autoSpinText = Child<LocalisedText>(gui.spinButton.gameObject, "auto");
            gui.betUpButton = Child<tk2dUIItem>(gui.gameObject, "betUp");
            gui.betDownButton = Child<tk2dUIItem>(gui.gameObject, "betDown");
            gui.linesDownButton = Child<tk2dUIItem>(gui.gameObject, "linesDown");
            gui.moreGamesButton = Child<tk2dUIItem>(gui.gameObject, "moreGames");
            gui.balanceLabel = Child<TextMeshPro>(gui.gameObject, "balance");
            gui.betLabel = Child<TextMeshPro>(gui.gameObject, "bet");
            gui.totalBetLabel = Child<TextMeshPro>(gui.gameObject, "totalBet");
            gui.linesLabel = Child<TextMeshPro>(gui.gameObject, "lines");
            gui.winLabel = Child<TextMeshPro>(gui.gameObject, "win");
            machine.machineGUI = gui;

            for (int m = 0; m < machines; m++)
            {
                GameObject reels = stage;
                if (machines > 1)
                {
                    reels = Child<IDScript>(stage, "machine" + m).gameObject;
                    reels.GetComponent<IDScript>().itemIdentifier = m;
                    reels.transform.localPosition = new Vector3(0, 10 * m, 0);
                }
                for (int r = 0; r < 5; r++)
                {
                    Reel reel = Child<Reel>(reels, "reel" + r);
                    reel.reelNumber = r + 1;
                    reel.transform.localPosition = new Vector3(r, 0, 0);
                    for (int row = 0; row < 3; row++)
                    {
                        Symbol symbol = Child<Symbol>(reel.gameObject, "symbol" + row);
                        // The reel's own symbols show the result; the spin strip is put back in the pool.
                        // Their sprite is their symbolSprite child, as in the scene (a cascade keeps only it).
                        symbol.tag = "resultSymbol";
                        symbol.sprite = Child<tk2dSprite>(symbol.gameObject, "symbolSprite");
                        symbol.transform.localPosition = new Vector3(0, 2 - row, 0);
                        reel.symbolList.Add(symbol);
                    }
                }
            }

            GameObject symbolPrefab = Prefab("Symbol");
            symbolPrefab.AddComponent<Symbol>().sprite = Child<tk2dSprite>(symbolPrefab, "symbolSprite");
            GameObject winScreen = Prefab("WinBig");
            winScreen.AddComponent<WinBigScreen>().m_CloseButton = Child<tk2dUIItem>(winScreen, "close");
        }

        /// <summary>The start scene's managers (the settings are read through the resource manager).</summary>
        internal static void Managers()
        {
            GameObject configObject = new GameObject("GameConfig");
            configObject.SetActive(false);
            GameConfig config = configObject.AddComponent<GameConfig>();
            config.AssetBundles.Add(new AssetBundleConfiguration { name = Tag, assetBundleType = AssetBundleType.Machine });
            configObject.SetActive(true);
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            GameObject sound = new GameObject("SoundManager");
            sound.AddComponent<AudioSource>();
            sound.AddComponent<SoundManager>();
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
        }

        /// <summary>AppEnvironment starts and opens the first stage, the machine.</summary>
        static void Open()
        {
            new GameObject("AppEnvironment").AddComponent<AppEnvironment>();
            EngineLoop.Run(3);
        }

        /// <summary>The stage prefab opened by AppEnvironment; its menu bar.</summary>
        static MachineGUI OpenStage()
        {
            StagePrefab();
            Open();
            return UnityEngine.Object.FindObjectOfType<MachineGUI>();
        }

        /// <summary>What the menu bar shows: balance, bet, lines and win.</summary>
        internal static string Shown(MachineGUI gui)
        {
            return gui.balanceLabel.text + " " + gui.betLabel.text + "x" + gui.linesLabel.text + " win " + gui.winLabel.text;
        }

        void AssertNoExceptions()
        {
            Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
        }

        [Fact]
        public void ASpinPressSpinsTheReelsShowsTheWinAndPaysItAtTheChosenBetAndLines()
        {
            Managers();
            SettingsPrefab(2);
            StagePrefab();
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();
            Transform firstReel = UnityEngine.Object.FindObjectOfType<Reel>().transform;
            Vector3 reelAtRest = firstReel.position;
            Assert.Equal("1,000 1x25 win ", Shown(gui));

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(5, 0.1f);
            // The bet is taken and the reels run.
            Assert.Equal("975 1x25 win ", Shown(gui));
            Assert.NotEqual(reelAtRest, firstReel.position);

            // Every line shows five NORMAL_1 once the reels stop: 25 lines x 2 x the bet.
            EngineLoop.Run(30, 0.1f);
            Assert.Equal("1,025 1x25 win 50", Shown(gui));

            gui.betUpButton.SimulateClick();
            gui.linesDownButton.SimulateClick();
            Assert.Equal("1,025 2x24 win 50", Shown(gui));
            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(30, 0.1f);
            Assert.Equal("1,073 2x24 win 96", Shown(gui));
            AssertNoExceptions();
        }

        [Fact]
        public void AStopSpinPressLandsTheReelsOnTheResultAndPaysAsAFullSpin()
        {
            Managers();
            SettingsPrefab(2);
            MachineGUI gui = OpenStage();

            Transform firstSymbol = UnityEngine.Object.FindObjectOfType<Reel>().symbolList[0].transform;
            Vector3 symbolAtRest = firstSymbol.position;

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(3, 0.1f);
            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(20, 0.1f);
            // The result symbols have landed in the window and the spin paid.
            Assert.Equal(symbolAtRest, firstSymbol.position);
            Assert.Equal("1,025 1x25 win 50", Shown(gui));
            // The machine takes the next spin.
            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(30, 0.1f);
            Assert.Equal("1,050 1x25 win 50", Shown(gui));
            AssertNoExceptions();
        }

        [Fact]
        public void ChangingTheLinesShowsTheActiveLinesAWhile()
        {
            Managers();
            SettingsPrefab(2);
            MachineGUI gui = OpenStage();

            gui.linesDownButton.SimulateClick();
            Assert.NotNull(GameObject.Find("Line 24"));
            Assert.Null(GameObject.Find("Line 25"));
            EngineLoop.Run(25, 0.1f);
            Assert.Null(GameObject.Find("Line 1"));
            AssertNoExceptions();
        }

        [Fact]
        public void AWinningSpinDrawsItsLinesWithTheirSymbolsAnimationsThenEachLineInTurn()
        {
            Managers();
            MachineSettings settings = SettingsPrefab(2);
            settings.data.symbolSpritesDefinitions.symbolsList.Find(s => s.symbol == OddsData.SYMBOLS.NORMAL_1).hasSpriteAnimation = true;
            // The symbol's animation prefab: a long clip played on both line events.
            tk2dSpriteAnimator animation = Prefab("NORMAL_1_symbol_spriteAnimationPrefab").AddComponent<tk2dSpriteAnimator>();
            animation.Library = animation.gameObject.AddComponent<tk2dSpriteAnimation>();
            animation.Library.clips = new[] { new tk2dSpriteAnimationClip { fps = 0.1f } };
            animation.gameObject.AddComponent<SymbolAnimationConfigurations>().SymbolAnimationEventsList = new List<SymbolAnimationEvents> { SymbolAnimationEvents.ON_WINNING_LINE_DRAWING, SymbolAnimationEvents.ON_LINE_DISPLAY_WIN };
            MachineGUI gui = OpenStage();
            Func<int> playing = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<tk2dSpriteAnimator>(), a => a.Playing).Length;

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(30, 0.1f);
            // All 25 lines won: each is drawn and all 15 symbols animate.
            Assert.Equal("1,025 1x25 win 50", Shown(gui));
            Assert.NotNull(GameObject.Find("Line 25"));
            Assert.Equal(15, playing());
            foreach (tk2dSpriteAnimator animator in UnityEngine.Object.FindObjectsOfType<tk2dSpriteAnimator>()) animator.Stop();

            // Then the lines one by one, each with its five symbols.
            EngineLoop.Run(10, 0.1f);
            Assert.NotNull(GameObject.Find("Line 1"));
            Assert.Null(GameObject.Find("Line 2"));
            Assert.Equal(5, playing());
            AssertNoExceptions();
        }

        [Fact]
        public void TheLineWinAmountRunsThroughThePrefabsLineWinScaleIntoTheWinText()
        {
            Managers();
            SettingsPrefab(2).data.specialEffects.showLineWinAmount = true;
            GameObject gain = Prefab(LineWinGainAnimator.PREFAB_NAME);
            gain.AddComponent<TextMeshPro>();
            gain.AddComponent<LineWinScaleUp>();
            MachineGUI gui = OpenStage();

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(29, 0.1f);
            LineWinScaleUp scale = UnityEngine.Object.FindObjectOfType<LineWinScaleUp>();
            Assert.Equal("50", scale.GetComponent<TextMeshPro>().text);
            Assert.Equal("1,025 1x25 win ", Shown(gui));
            EngineLoop.Run(10, 0.1f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<LineWinScaleUp>());
            Assert.Equal("1,025 1x25 win 50", Shown(gui));
            AssertNoExceptions();
        }

        [Fact]
        public void ABigWinHoldsTheSpinUntilItsScreenCloses()
        {
            Managers();
            // Ten times the stake is a big win.
            SettingsPrefab(10);
            StagePrefab();
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(35, 0.1f);
            WinBigScreen screen = UnityEngine.Object.FindObjectOfType<WinBigScreen>();
            Assert.NotNull(screen);
            // The line win is shown; the spin has not ended (the balance is not updated yet).
            Assert.Equal("975 1x25 win 250", Shown(gui));

            screen.m_CloseButton.SimulateClick();
            EngineLoop.Run(10, 0.1f);
            Assert.Equal("1,225 1x25 win 250", Shown(gui));
            AssertNoExceptions();
        }

        [Fact]
        public void ACompositeMachineShowsItsActiveMachinesSpinAndItsOwnBigWin()
        {
            Managers();
            GameObject prefab = Prefab(MachineSettings.PREFAB_NAME);
            MachineSettings composite = Settings(prefab, 1);
            composite.data.machineType = MachineType.COMPOSITE;
            // The machines' own settings prefabs.
            composite.data.multipleMachineSettings = new List<MachineSettings> { Settings(Child<Transform>(prefab, "first").gameObject, 1), Settings(Child<Transform>(prefab, "second").gameObject, 1) };
            StagePrefab(2);
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();
            Transform first = GameObject.Find("machine0").transform.Find("reel0");
            Transform second = GameObject.Find("machine1").transform.Find("reel0");
            Vector3 firstAtRest = first.position, secondAtRest = second.position;

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(5, 0.1f);
            // Only the first machine is active without a composite side experience.
            Assert.NotEqual(firstAtRest, first.position);
            Assert.Equal(secondAtRest, second.position);

            // Its 25 lines pay once the stake: a big win of the whole machine, held until closed.
            EngineLoop.Run(35, 0.1f);
            WinBigScreen screen = UnityEngine.Object.FindObjectOfType<WinBigScreen>();
            Assert.NotNull(screen);
            Assert.Equal("975 1x25 win 25", Shown(gui));
            screen.m_CloseButton.SimulateClick();
            EngineLoop.Run(30, 0.1f);
            Assert.Equal("1,000 1x25 win 25", Shown(gui));
            AssertNoExceptions();
        }

        /// <summary>
        /// A cascading machine's spin (its machine's spin service, first grid queued) drops the grid
        /// in; the winning middle row is cleared in a cascade step (a smoke puff per cell) and
        /// NORMAL_2, which pays nothing, drops in; the win is paid and shown and the next spin lands.
        /// </summary>
        [Fact]
        public void ACascadingMachineDropsItsGridInCollapsesTheWinningCellsAndPays()
        {
            Managers();
            MachineSettings settings = SettingsPrefab(2);
            settings.data.machineType = MachineType.CASCADE;
            settings.symbolOddsTable.table = new[] { new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_1) { odds = new int[6] }, new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_2) { odds = new[] { 1, 1, 1, 1, 1, 1 } } };
            StagePrefab();
            Prefab("smokePuff");
            Open();
            // The machine's own cascading spin service, its first grid queued.
            Machine machine = UnityEngine.Object.FindObjectOfType<Machine>();
            Func<string, object> field = name => typeof(Machine).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(machine);
            var spins = new CoreTests.QueuedGridCascadingSpinService((MachineSettings)field("machineSettings"), (MachineData)field("machineData"));
            spins.setPlayer((Player)field("player"));
            typeof(Machine).GetField("spinService", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(machine, spins);
            spins.Grids.Enqueue(Enumerable.Repeat(new[] { "NORMAL_2", "NORMAL_1", "NORMAL_2" }, 5).ToArray());
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();
            Symbol[] symbols = UnityEngine.Object.FindObjectsOfType<Reel>().SelectMany(r => r.symbolList).ToArray();
            // What the 15 cells show: each shown symbol's sprite, or hidden.
            Func<string> shownGrid = () => string.Join(" ", symbols.Select(s => s.gameObject.activeInHierarchy ? s.spriteName : "hidden").Distinct());
            Func<int> puffs = () => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "smokePuff(Clone)");

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(1, 0.1f);
            // The cells wait hidden under the copies of the result falling in.
            Assert.Equal("hidden", shownGrid());
            EngineLoop.Run(30, 0.1f);
            Assert.Equal(5, puffs());
            Assert.Equal("NORMAL_2", shownGrid());
            Assert.Equal("977 1x25 win 2", Shown(gui));

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(30, 0.1f);
            Assert.Equal("NORMAL_2", shownGrid());
            Assert.Equal("952 1x25 win ", Shown(gui));
            Assert.Equal(5, puffs());
            AssertNoExceptions();
        }

        // ---- side experiences shown by the machine ----

        /// <summary>
        /// The node (graph) side experience pays what its graph's blackboard says and writes its result
        /// data; the display graph the machine's prefab carries (its SideExperienceGraphPlayer) shows the
        /// win after the lines through its DisplayAfterLine node and returns the amount it shows.
        /// </summary>
        [Fact]
        public void ANodeSideExperienceWinIsShownByTheDisplayGraphOfTheMachine()
        {
            Managers();
            // The lines pay nothing: the only win is the graph's.
            SideExperiencesConfiguration config = SettingsPrefab(0).data.sideExperiencesConfiguration;
            var graph = new SideExperienceGraph();
            var start = graph.AddNode<ModifyResultSetBeforeCalculationGraphNode>();
            var note = graph.AddNode<SetResultDataNodeGraph>();
            FlowCanvas.BinderConnection.Create(start.GetOutputPort("Start"), note.GetInputPort("In"));
            ((FlowCanvas.ValueInput)note.GetInputPort("Name")).serializedValue = "paid";
            ((FlowCanvas.ValueInput)note.GetInputPort("Data")).serializedValue = 40L;
            graph.blackboard.SetValue("CanCompleteExperience", true);
            graph.blackboard.SetValue("Reward", 40L);
            config.useNodeSideExperience = true;
            config.nodeConfiguration.graph = graph;
            StagePrefab();
            var display = new SideExperienceDisplayGraph();
            var afterLines = display.AddNode<DisplayAfterLine>();
            var shown = display.AddNode<ReturnDisplay>();
            FlowCanvas.BinderConnection.Create(afterLines.GetOutputPort(""), shown.GetInputPort("In"));
            ((FlowCanvas.ValueInput)shown.GetInputPort("Win Amount")).serializedValue = 40L;
            ((GameObject)Resources.Registered[Tag + "/stage"]).AddComponent<SideExperienceGraphPlayer>().graph = display;
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(40, 0.1f);
            Assert.Equal("1,015 1x25 win 40", Shown(gui));
            Assert.Equal(40L, display.GetResultData("paid"));
            Assert.Same(UnityEngine.Object.FindObjectOfType<MachineView>().getReelSystem(), display.reelSystem);
            AssertNoExceptions();
        }

        /// <summary>The jumping wilds' animation controller, as the machine's prefab carries it: it notes each event.</summary>
        class JumpingWildsAnimation : MonoBehaviour, IJumpingWildsSideExperienceAnimationController
        {
            public List<string> events = new List<string>();

            IEnumerator Note(string name, JumpingWildsSideExperienceWin win)
            {
                events.Add(name + string.Join("", win.symbols.ConvertAll(w => " " + w.previousColumn + ">" + w.column)));
                yield return null;
            }

            public IEnumerator SpinStartEvent(JumpingWildsSideExperienceWin win) { return Note("jump", win); }
            public IEnumerator PostSymbolsTransformedEvent(JumpingWildsSideExperienceWin win) { return Note("transformed", win); }
            public IEnumerator SpinEndEvent(JumpingWildsSideExperienceWin win) { return Note("land", win); }
        }

        /// <summary>
        /// Wilds land on the last reel; at the next spin's start they jump one reel left. The jumping
        /// wilds displayer shows both through the machine's animation controller.
        /// </summary>
        [Fact]
        public void JumpingWildsLandAndJumpThroughTheirDisplayer()
        {
            Managers();
            MachineSettings settings = SettingsPrefab(2);
            settings.data.sideExperiencesConfiguration.hasJumpingWildsExperience = true;
            // The last reel draws only wilds (the table holds a row per symbol, by the symbol's number).
            settings.symbolOddsTable.table = new SymbolOddsPerReel[(int)OddsData.SYMBOLS.WILD + 1];
            settings.symbolOddsTable.table[0] = new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_1) { odds = new[] { 1, 1, 1, 1, 0, 0 } };
            settings.symbolOddsTable.table[(int)OddsData.SYMBOLS.WILD] = new SymbolOddsPerReel(OddsData.SYMBOLS.WILD) { odds = new[] { 0, 0, 0, 0, 1, 0 } };
            StagePrefab();
            Prefab(JumpingWildsSideExperienceDisplayer.ANIMATION_CONTROLLER_PREFAB_NAME).AddComponent<JumpingWildsAnimation>();
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();
            JumpingWildsAnimation animation = UnityEngine.Object.FindObjectOfType<JumpingWildsAnimation>();

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(40, 0.1f);
            // The wilds of the last reel land (each had no cell before).
            Assert.Equal(3, animation.events.Count);
            Assert.Equal("land -1>4 -1>4 -1>4", animation.events[2]);

            animation.events.Clear();
            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(40, 0.1f);
            // At the next spin's start they jump from the last reel to the one before it.
            Assert.Contains(" 4>3", animation.events[0]);
            Assert.StartsWith("jump", animation.events[0]);
            Assert.StartsWith("land", animation.events[2]);
            AssertNoExceptions();
        }

        // ---- gamble, quick-hit pools, level-up screen ----

        [Fact]
        public void TheGamblePlaysTheWinOnTheChosenOddsAndTheMachineTakesItsResult()
        {
            Managers();
            MachineSettings settings = SettingsPrefab(2);
            settings.data.enable_gamble = true;
            settings.data.constant_gamble_payout = 1;
            StagePrefab();
            MachineGUI menu = ((GameObject)Resources.Registered[Tag + "/stage"]).transform.Find("Menu").GetComponent<MachineGUI>();
            menu.gambleButton = Child<tk2dUIItem>(menu.gameObject, "gamble");
            GambleScreen prefab = Prefab("GambleScreen").AddComponent<GambleScreen>();
            // A colour: half the chance, a win pays double.
            prefab.choices = new[] { new GambleScreen.Choice { button = Child<tk2dUIItem>(prefab.gameObject, "red"), payoutText = Child<TextMeshPro>(prefab.gameObject, "pays") } };
            prefab.collectButton = Child<tk2dUIItem>(prefab.gameObject, "collect");
            prefab.winAmountText = Child<TextMeshPro>(prefab.gameObject, "amount");
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();
            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(35, 0.1f);
            Assert.Equal("1,025 1x25 win 50", Shown(gui));

            // Each round stakes the spin's win of 50: a win is shown and collected, a loss shown and
            // the screen closes; the machine shows the result. Played until both were seen.
            long balance = 1025;
            bool won = false, lost = false;
            while (!won || !lost)
            {
                gui.gambleButton.SimulateClick();
                GambleScreen gamble = UnityEngine.Object.FindObjectOfType<GambleScreen>();
                Assert.Equal("50 100", gamble.winAmountText.text + " " + gamble.choices[0].payoutText.text);
                gamble.choices[0].button.SimulateClick();
                string win = gamble.winAmountText.text;
                Assert.Contains(win, new[] { "100", "0" });
                if (win == "100")
                {
                    won = true;
                    balance += 50;
                    gamble.collectButton.SimulateClick();
                }
                else
                {
                    lost = true;
                    balance -= 50;
                }
                EngineLoop.Run(20, 0.1f);
                Assert.Null(UnityEngine.Object.FindObjectOfType<GambleScreen>());
                // A loss leaves no win to show.
                Assert.Equal(Tools.getNumericFormatString(balance) + " 1x25 win " + (win == "0" ? "" : win), Shown(gui));
            }
            AssertNoExceptions();
        }

        [Fact]
        public void AFreshPlayersFirstQuickHitPaysThePoolsInitialAmount()
        {
            Managers();
            MachineSettings settings = SettingsPrefab(2);
            settings.data.jackpotConfiguration.hasQuickHitJackpot = true;
            settings.data.jackpotConfiguration.quickHitJackpotConfig = new QuickHitJackpotConfiguration
            {
                quickHitJackpots = new[] { new QuickHitJackpotParams { jackpotType = eJackpotType.QUICK_HIT_JACKPOT_3, initialJackpot = 100, minimumBet = 1, numOfMatches = 3 } }
            };
            // Three or more quick-hit symbols pay the pool as it is.
            settings.payTableData.data[11] = new SymbolPayData(OddsData.SYMBOLS.JACKPOT, new[] { 0, 0, 2, 2, 2, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
            // The machine's symbols include the quick-hit symbol once it has the jackpot (and its odds
            // table a row per symbol): the first three reels draw it once each, the others NORMAL_2.
            settings.initializaData();
            settings.symbolOddsTable.table[(int)OddsData.SYMBOLS.JACKPOT].odds = new[] { 1, 1, 1, 0, 0, 0 };
            settings.symbolOddsTable.table[(int)OddsData.SYMBOLS.NORMAL_1].odds = new int[6];
            settings.symbolOddsTable.table[(int)OddsData.SYMBOLS.NORMAL_2].odds = new[] { 0, 0, 0, 1, 1, 1 };
            StagePrefab();
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(60, 0.1f);
            Assert.Equal("1,075 1x25 win 100", Shown(gui));
            AssertNoExceptions();
        }

        [Fact]
        public void TheLevelUpScreenOpensAsThePlayerKeepsItAndReportsAChange()
        {
            Managers();
            // The start scene's second sound source, which plays the level-up sound.
            SoundManager.sharedManager().secondarySource = new GameObject("secondary source").AddComponent<AudioSource>();
            SettingsPrefab(2);
            StagePrefab();
            GameObject prefab = Prefab(AbstarctLevelUpScreen.PREFAB_NAME);
            LevelUpScreen levelUp = prefab.AddComponent<LevelUpScreen>();
            levelUp.closeButton = Child<tk2dUIItem>(prefab, "close");
            levelUp.minimizeButton = Child<tk2dUIItem>(prefab, "minimize");
            levelUp.fullContent = Child<Transform>(prefab, "celebration").gameObject;
            // A player one point short of level 2, who keeps the level-up screen minimized.
            Player saved = new Player();
            saved.addScore((long)LevelComponent.getLevelUpNeededScore(1) - 1);
            saved.minimizeLevelUpScreen = true;
            Open();
            MachineGUI gui = UnityEngine.Object.FindObjectOfType<MachineGUI>();

            gui.spinButton.UIButton.SimulateClick();
            EngineLoop.Run(35, 0.1f);
            LevelUpScreen screen = UnityEngine.Object.FindObjectOfType<LevelUpScreen>();
            Assert.False(screen.fullContent.activeSelf);

            // Brought back in full, it waits for its close button; the player's choice is kept.
            screen.minimizeButton.SimulateClick();
            Assert.True(screen.fullContent.activeSelf);
            Assert.False(PlayerPreferencesWriter.GetBool(GameData.MINIMIZE_LEVEL_UP_ENTRY_TAG));
            EngineLoop.Run(50, 0.1f);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<LevelUpScreen>());

            // Minimized again, it closes by itself and the machine pays the level's bonus.
            screen.minimizeButton.SimulateClick();
            Assert.True(PlayerPreferencesWriter.GetBool(GameData.MINIMIZE_LEVEL_UP_ENTRY_TAG));
            EngineLoop.Run(40, 0.1f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<LevelUpScreen>());
            Assert.Equal(Tools.getNumericFormatString(1025 + LevelComponent.getLevelUpBonus(1)) + " 1x25 win 50", Shown(gui));
            AssertNoExceptions();
        }
    }
}
