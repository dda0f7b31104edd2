/*
 * Builds a spin service per test from loaded machine settings, switches side experiences on
 * through a configuration callback, and spins it on queued grids of three row strings in place of
 * drawn ones. Each test then checks the result's win fields, the side experience data on the
 * result set and on single symbols, the free spins, the follow-up spin type and the player's
 * balance. Spin order matters in many tests, because one spin leaves state that a later spin
 * reads: free spins, respins, streaks and locked reels. The later tests build scene objects with
 * Child and SetSerialized and step EngineLoop until the view, displayer or screen has finished.
 * The TurnedOn table gives each experience a name and drives a theory that spins every experience
 * seven times; the jackpot theory reuses some of its entries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FlowCanvas;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The side experiences a machine's settings turn on, each through spins of the machine's spin
    /// service (romancingthenileslots settings, a queued grid in place of the drawn one).
    /// </summary>
    public class SideExperienceTests : SpinTest
    {
        /// <summary>The machine's settings with NORMAL_1 paying 5/20/100 times the bet, changed as the test needs.</summary>
        QueuedGridSpinService Service(Action<SideExperiencesConfiguration> sideExperiences, Action<MachineSettings> change = null)
        {
            // The side experiences callback runs before the optional change, so a change callback
            // sees the experiences already set and can override them. It gets the whole settings
            // object, which lets a test keep a reference to the settings that the view and
            // displayers need.
            return CreateSpinService(LoadSettings(s =>
            {
                // Only the side experiences section is handed to the first callback, so
                // experiences that also need other settings use the change callback.
                sideExperiences(s.data.sideExperiencesConfiguration);
                // A null change leaves the loaded settings as they are apart from the side
                // experiences.
                if (change != null)
                {
                    change(s);
                }
            }));
        }

        /// <summary>Three scatters give 10 free spins.</summary>
        static void ScatterGivesFreeSpins(MachineSettings s)
        {
            // Replaces slot 10 of the pay table with a scatter entry counted by matches. The
            // scatter tests expect 10 free spins from three scatters, which is the value in the
            // third slot of the array; four and five scatters read the next two values.
            s.payTableData.data[10] = new SymbolPayData(OddsData.SYMBOLS.SCATTER, new[] { 0, 0, 10, 15, 20, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
        }

        /// <summary>
        /// Repeating one row string in all three rows makes every reel show the same symbol in each
        /// row. Five NORMAL_1 in a row therefore win on every line at once.
        /// </summary>
        static string[] Rows(string row)
        {
            return new[] { row, row, row };
        }

        /// <summary>
        /// The three losing rows are used together as a grid on which the tests expect no line win.
        /// As reels, Losing1, Losing2 and Losing3 give reel 3 the column NORMAL_5, NORMAL_7,
        /// NORMAL_2, which the node graph and consecutive wins tests depend on.
        /// </summary>
        const string Losing1 = "NORMAL_2 NORMAL_3 NORMAL_4 NORMAL_5 NORMAL_6";
        const string Losing2 = "NORMAL_4 NORMAL_5 NORMAL_6 NORMAL_7 NORMAL_8";
        const string Losing3 = "NORMAL_5 NORMAL_4 NORMAL_3 NORMAL_2 NORMAL_6";

        /// <summary>
        /// Tests use a null return to show that the experience wrote no result data on that spin.
        /// </summary>
        static T Data<T>(ISpinResult result) where T : class, ISideExperienceResultData
        {
            return result.resultSet.getData<T>();
        }

        [Fact]
        public void WildMultiplierMultipliesTheWinOfASpinWithAWild()
        {
            // The one multiplier value has weight 1, so every draw gives 3. A wild on a winning
            // line then triples that win, and the side win is the two extra shares, 2 ×
            // lineWinAmount.
            var service = Service(c =>
            {
                c.hasWildMultiplierSideExperience = true;
                c.wildMultiplierSideExperienceConfiguration.multiplierValues = new[] { new WeightedValue { value = 3, weight = 1 } };
            });

            // The balance is read before the spin so that the one bet of Bet × Lines and the total
            // winAmount can be checked against it.
            long before = player.getBalance();
            // The wild sits at reel 4, row 0 of the top row string and is read back at
            // actualSymbols[4][0], so the index order is reel first, then row.
            ISpinResult result = service.Spin("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 WILD", "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1", "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1");

            // A positive line win is needed, or 2 × 0 would pass the next checks without any
            // multiplying.
            Assert.True(result.lineWinAmount > 0);
            // With a multiplier of 3, a line win of L becomes 3L, so the added side experience win
            // is 2L.
            Assert.Equal(2 * result.lineWinAmount, result.sideExperincesWins);
            // winAmount must include the side win for the balance to match, since the side win is
            // not added separately here.
            Assert.Equal(before - Bet * Lines + result.winAmount, player.getBalance());
            Assert.Equal(2 * result.lineWinAmount, Data<WildMultiplierSideExperienceResultData>(result).addedWinAmount);
            // A symbol carries a list of side experience data; Find picks the entry of this
            // experience's type from it.
            var wild = result.resultSet.actualSymbols[4][0].sideExperiences.Find(d => d is WildMultiplierSideExperienceSymbolData) as WildMultiplierSideExperienceSymbolData;
            Assert.Equal(3, wild.multiplier);

            // Without a wild nothing is multiplied.
            Assert.Equal(0, service.Spin(Rows("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1")).sideExperincesWins);
        }

        [Fact]
        public void SymbolsToWildTurnsThePickedSymbolIntoWildsBeforeTheWinIsCounted()
        {
            // NORMAL_2 is the only weighted symbol, so it is always the one picked and swapped to
            // WILD.
            var service = Service(c =>
            {
                c.hasSymbolsToWildSideExperience = true;
                c.symbolsToWildConfiguration.weightedSymbols = new[] { new WeightedSymbol { symbol = "NORMAL_2", weight = 1 } };
                c.symbolsToWildConfiguration.swapToIdentifier = "WILD";
            });

            // Reels 3 and 4 hold NORMAL_2 in every row. Once they turn WILD, each row reads as
            // five NORMAL_1, and the five-match payout can only come about if the swap happens
            // before the win is counted.
            ISpinResult result = service.Spin(Rows("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_2 NORMAL_2"));

            // Reel 4, row 2 is checked as one of the swapped cells; the bottom row swaps like the
            // top one.
            Assert.Equal("WILD", result.resultSet.actualSymbols[4][2].itemIdentifier);
            Assert.Equal("NORMAL_2", Data<SymbolsToWildSideExperienceResultData>(result).sharedSymbolTag);
            // Each line pays NORMAL_1's five-of-a-kind value of 100 × Bet, so the line win is
            // Lines × 100 × Bet.
            Assert.Equal(Lines * 100 * Bet, result.lineWinAmount);
        }

        [Fact]
        public void EnoughTargetSymbolsRewardFreeSpins()
        {
            // Three NORMAL_9 anywhere on the grid award 7 free spins; the losing rows hold no
            // NORMAL_9, so only the top row counts them.
            var service = Service(c =>
            {
                c.hasSymbolsRewardFreeSpinsExperience = true;
                c.symbolsRewardFreeSpinsConfiguration.targetSymbols = new[] { "NORMAL_9" };
                c.symbolsRewardFreeSpinsConfiguration.targetAmount = 3;
                c.symbolsRewardFreeSpinsConfiguration.freespinsReward = 7;
            });

            // Two NORMAL_9 are one short of the target of 3, so no free spins are given and
            // hasScatter stays false.
            ISpinResult two = service.Spin("NORMAL_9 NORMAL_3 NORMAL_9 NORMAL_5 NORMAL_6", Losing2, Losing3);
            Assert.False(two.hasScatter);
            Assert.Equal(0, service.getCurrentFreeSpins());

            // The third NORMAL_9 reaches the target and the award of 7 goes into the service's
            // free spin count.
            ISpinResult three = service.Spin("NORMAL_9 NORMAL_3 NORMAL_9 NORMAL_5 NORMAL_9", Losing2, Losing3);
            // The award is reported through hasScatter even though the grid holds no scatter.
            Assert.True(three.hasScatter);
            Assert.Equal(7, three.freeSpins);
            Assert.Equal(7, service.getCurrentFreeSpins());
            Assert.NotNull(Data<SymbolsRewardFreeSpinsData>(three));
        }

        [Fact]
        public void RewardFromSymbolPaysItsRewardWhenTheSymbolLands()
        {
            // A reward needs at least two NORMAL_9 on the grid, and the only reward pays 40 × Bet.
            var service = Service(c =>
            {
                c.rewardFromSymbolSideExperienceConfiguration.hasRewardFromSymbolSideExperience = true;
                c.rewardFromSymbolSideExperienceConfiguration.symbolToCollectItemIdentifier = "NORMAL_9";
                c.rewardFromSymbolSideExperienceConfiguration.minimumSymbolAppearance = 2;
                c.rewardFromSymbolSideExperienceConfiguration.rewards = new[]
                {
                    new RewardFromSymbolSideExperience.RewardProperty { weight = 1, type = RewardFromSymbolSideExperience.RewardType.BET_MULTIPLIER, Value = 40 },
                };
            });

            // One NORMAL_9 is below the minimum of 2, so nothing is paid.
            Assert.Equal(0, service.Spin("NORMAL_9 NORMAL_3 NORMAL_4 NORMAL_5 NORMAL_6", Losing2, Losing3).sideExperincesWins);

            long before = player.getBalance();
            // Two NORMAL_9 on the losing grid pay the reward alone, since there is no line win.
            ISpinResult result = service.Spin("NORMAL_9 NORMAL_3 NORMAL_4 NORMAL_5 NORMAL_9", Losing2, Losing3);
            // A BET_MULTIPLIER reward of 40 pays 40 × Bet, not 40 × Bet × Lines.
            Assert.Equal(40 * Bet, result.sideExperincesWins);
            Assert.Equal(before - Bet * Lines + 40 * Bet, player.getBalance());
            Assert.NotNull(Data<RewardFromSymbolSideExperienceResultData>(result));
            Assert.Contains(result.resultSet.actualSymbols[4][0].sideExperiences, d => d is RewardFromSymbolSideExperienceSymbolData);
        }

        [Fact]
        public void JackpotEligibilityMarksTheSymbolsByTheBetPerLine()
        {
            // Only the jackpot minimum bet is changed; no side experience flag is set, so
            // eligibility marks are expected without one.
            var service = Service(c => { }, s => s.data.minimumBetJackpotEligibility = 10);

            // Spin uses the fixture's Bet, which the test expects to meet the minimum of 10, so
            // the symbols are marked eligible.
            ISpinResult eligible = service.Spin(Losing1, Losing2, Losing3);
            // Every symbol of reel 2 is checked, not only one cell.
            Assert.All(eligible.resultSet.actualSymbols[2], s => Assert.True(((JackpotEligibilitySideExperienceSymbolData)s.sideExperiences.Find(d => d is JackpotEligibilitySideExperienceSymbolData)).IsEligible));

            // The grid is queued by hand because the service's own spin is called with a bet per
            // line of 5 instead of going through Spin.
            service.Grids.Enqueue(Grid(new[] { Losing1, Losing2, Losing3 }));
            // A bet of 5 is below the minimum of 10, so the symbol at reel 0, row 0 is marked not
            // eligible.
            ISpinResult low = service.spin(5, Lines, new SpinOptions());
            Assert.False(((JackpotEligibilitySideExperienceSymbolData)low.resultSet.actualSymbols[0][0].sideExperiences.Find(d => d is JackpotEligibilitySideExperienceSymbolData)).IsEligible);
        }

        [Fact]
        public void TallSymbolLockKeepsAReelWithTheSymbolLockedForTheFreeSpins()
        {
            // The lock targets WILD, and the scatter pay entry is added so that three scatters can
            // start the free spins the lock needs.
            var service = Service(c =>
            {
                c.tallSymbolLockSideExperienceConfiguration.hasSymbolLockSideExperience = true;
                c.tallSymbolLockSideExperienceConfiguration.symbolToLock = OddsData.SYMBOLS.WILD;
            }, ScatterGivesFreeSpins);

            // Three scatters in the top row give 10 free spins; the next spins are free.
            service.Spin("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", Losing2, Losing3);
            // A wild on reel 1 during the free spins locks that reel; the locked reel list uses
            // the same zero-based reel index as actualSymbols.
            ISpinResult locking = service.Spin("NORMAL_2 WILD NORMAL_4 NORMAL_5 NORMAL_6", Losing2, Losing3);
            Assert.True(locking.isFreeSpin);
            // Only reel 1 is locked, since no other reel shows a wild.
            Assert.Equal(new List<int> { 1 }, Data<TallSymbolLockSideExperienceResultData>(locking).LockedReels);

            // The queued grid has no wild, yet reel 1 shows WILD in every row, so the lock
            // overrides the grid for the following free spin.
            ISpinResult next = service.Spin(Losing1, Losing2, Losing3);
            Assert.All(next.resultSet.actualSymbols[1], s => Assert.Equal("WILD", s.itemIdentifier));
        }

        [Fact]
        public void StickyWildsStayForTheRespinsTheyGive()
        {
            // Sticky symbols need only the flag; a wild landing starts the respins.
            var service = Service(c => c.hasStickySymbolsSideExperience = true);

            long before = player.getBalance();
            // The wild lands at reel 2, row 0, the cell whose sticky data is checked below.
            ISpinResult landed = service.Spin("NORMAL_2 NORMAL_3 WILD NORMAL_5 NORMAL_6", Losing2, Losing3);
            Assert.Equal(StickySymbolsSideExperience.STICKY_RESPINS, Data<StickySymbolResultData>(landed).respinsLeft);
            Assert.True(((StickySymbolsSideExperienceSymbolData)landed.resultSet.actualSymbols[2][0].sideExperiences.Find(d => d is StickySymbolsSideExperienceSymbolData)).shouldBecomeSticky);
            // SIDE_EXP_SPIN tells the caller that the next spin is a side experience follow-up,
            // not a paid spin.
            Assert.Equal(FOLLOW_UP_SPIN_TYPE.SIDE_EXP_SPIN, service.hasFollowUpSpin());

            // The respins are not paid for and keep the wild where it landed.
            ISpinResult respin = service.Spin(Losing1, Losing2, Losing3);
            // The respin is free, and the wild at reel 2, row 0 replaces what the losing grid
            // would put there.
            Assert.True(respin.isFreeSpin);
            Assert.Equal("WILD", respin.resultSet.actualSymbols[2][0].itemIdentifier);
            ISpinResult last = service.Spin(Losing1, Losing2, Losing3);
            Assert.True(Data<StickySymbolResultData>(last).lastSpin);
            Assert.Equal(FOLLOW_UP_SPIN_TYPE.NONE, service.hasFollowUpSpin());
            // Only one bet of Bet × Lines is taken over the three spins, while all three wins are
            // paid; the test expects the respins to end after the second one.
            Assert.Equal(before - Bet * Lines + landed.winAmount + respin.winAmount + last.winAmount, player.getBalance());

            // Once the respins are over, a fresh spin carries no sticky result data.
            Assert.Null(Data<StickySymbolResultData>(service.Spin(Losing1, Losing2, Losing3)));
        }

        [Fact]
        public void AWildWithALineMultiplierMultipliesTheLinesItIsOn()
        {
            // Only the WILD identifier has a multiplier, 3, so each line through that wild is
            // tripled.
            var service = Service(c =>
            {
                c.wildLineWinMultiplierSideExperienceConfiguration.hasWildWinLineMultiplierExperience = true;
                c.wildLineWinMultiplierSideExperienceConfiguration.wildMultiplierList.Add(new WildLineWinMultiplierSideExperienceConfiguration.WildMultiplier { itemIdentifier = "WILD", multiplier = 3 });
            });

            ISpinResult result = service.Spin("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 WILD", "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1", "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1");

            long withWild = 0;
            // The lines through the wild at reel 4, row 0 are summed. Vector2 holds the reel as x
            // and the row as y, and the other lines are left out.
            foreach (WinningSymbolsCombination line in result.lineWinsList)
            {
                // Contains compares Vector2 values, so the wild's cell must be listed exactly as
                // (4, 0) in the winning symbols.
                if (line.winningSymbols.Contains(new Vector2(4, 0))) withWild += line.winAmount;
            }
            Assert.True(withWild > 0);
            // A multiplier of 3 adds twice the win of each line through the wild, so the side win
            // is 2 × withWild.
            Assert.Equal(2 * withWild, result.sideExperincesWins);
            Assert.Equal(2 * withWild, Data<WildWinLineMultiplierSideExperienceResultData>(result).WinAmount);
        }

        [Fact]
        public void SymbolsInFreeSpinsAddTheFreeSpinsTheyDraw()
        {
            // SCATTER is the symbol that adds free spins, with one odds entry of 3 spins, so every
            // draw gives 3 when such spins are added.
            var service = Service(c =>
            {
                c.additionalFreeSpinsFromSymbolConfiguration.hasAdditionalFreeSpinsFromSymbol = true;
                c.additionalFreeSpinsFromSymbolConfiguration.symbolsList.Add(OddsData.SYMBOLS.SCATTER);
                c.additionalFreeSpinsFromSymbolConfiguration.Oddslist.Add(new AdditionalFreeSpinsFromSymbolConfiguration.FreeSpinsOdds { m_FreeSpins = 3, m_Odds = 1 });
            }, ScatterGivesFreeSpins);

            // Outside free spins the scatters give their 10 free spins only.
            Assert.Equal(10, service.Spin("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", Losing2, Losing3).freeSpins);

            // The same three-scatter grid during the free spins is the retrigger.
            ISpinResult retrigger = service.Spin("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", Losing2, Losing3);
            Assert.True(retrigger.isFreeSpin);
            // The retrigger reports the scatters' 10 plus 6 added by the experience, 16 in all.
            Assert.Equal(10 + 3 * 2, retrigger.freeSpins);
            // The current count is the 9 left of the first 10 after this free spin plus the 16
            // just awarded: 9 + 16 = 25.
            Assert.Equal(9 + 16, service.getCurrentFreeSpins());
            Assert.Contains(retrigger.resultSet.actualSymbols[0][0].sideExperiences, d => d is AdditionalFreeSpinsSymbolDataSideExperience);
        }

        // ---- the spin shown: the machine's view, its directors and the displayers ----

        /// <summary>A stage of five reels of three symbols (and the symbol prefab the reels pool), as the machine's prefab holds them.</summary>
        static GameObject Reels(MachineSettings settings)
        {
            // The holder is inactive so the symbol prefab put under it does not start running; it
            // only serves as a template.
            GameObject prefabs = new GameObject("prefabs");
            prefabs.SetActive(false);
            GameObject symbolPrefab = new GameObject("Symbol");
            symbolPrefab.transform.parent = prefabs.transform;
            symbolPrefab.AddComponent<Symbol>().sprite = Child<tk2dSprite>(symbolPrefab, "sprite");
            // The symbol prefab is registered under the machine's tag, the path the reels load
            // their pooled symbols from.
            Resources.Registered[Tag + "/Symbol"] = symbolPrefab;
            // Each symbol enum value is given a single sprite named after the value, so a shown
            // sprite name matches the identifier, for example WILD.
            settings.data.symbolSpritesDefinitions.symbolsList = new List<SymbolSpriteNames>();
            foreach (OddsData.SYMBOLS symbol in Enum.GetValues(typeof(OddsData.SYMBOLS)))
            {
                settings.data.symbolSpritesDefinitions.symbolsList.Add(new SymbolSpriteNames { symbol = symbol, spriteNames = new List<string> { symbol.ToString() } });
            }

            // The stage holds five reels of three symbols, matching the five-by-three grids the
            // spins use.
            GameObject stage = new GameObject("stage");
            for (int r = 0; r < 5; r++)
            {
                Reel reel = Child<Reel>(stage, "reel" + r);
                // Reel numbers start at 1 while reel indexes in result sets start at 0.
                reel.reelNumber = r + 1;
                reel.transform.localPosition = new Vector3(r, 0, 0);
                for (int row = 0; row < 3; row++)
                {
                    Symbol symbol = Child<Symbol>(reel.gameObject, "symbol" + row);
                    symbol.sprite = Child<tk2dSprite>(symbol.gameObject, "sprite");
                    // Row 0 sits highest at y = 2 and row 2 lowest at y = 0, so the rows go from
                    // top to bottom.
                    symbol.transform.localPosition = new Vector3(0, 2 - row, 0);
                    reel.symbolList.Add(symbol);
                }
            }
            return stage;
        }

        /// <summary>
        /// Creates a named child object under the parent and returns the component added to it.
        /// </summary>
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            // With worldPositionStays false the child keeps its local position, rotation and scale
            // instead of taking on the parent's.
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Writes a private instance field through reflection, the way an inspector-assigned field
        /// would be filled in the prefab.
        /// </summary>
        static void SetSerialized(object target, string field, object value)
        {
            // GetField returns null for a field name that does not exist, so a misspelt name ends
            // in a NullReferenceException and the test fails.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// The machine shows a spin on its view: the view's directors turn the side experience's result
        /// into its win at its point of the show, the machine hands that win to the displayers (here the
        /// hot road meter its background carries), and the show waits until the displayer ends it.
        /// </summary>
        [Fact]
        public void TheResultOfASideExperienceReachesItsDirectorAndDisplayerAsTheViewShowsTheSpin()
        {
            // The settings are captured from the change callback because the view and the
            // displayers need the same settings object that the service spins with.
            MachineSettings machineSettings = null;
            var service = Service(c =>
            {
                c.HotRoadExperienceConfigutarions.HasHotRoadExperience = true;
                c.HotRoadExperienceConfigutarions.BarCollectionTarget = 4;
                c.HotRoadExperienceConfigutarions.rewards = new[] { new RewardFromSymbolSideExperience.RewardProperty { weight = 1, type = RewardFromSymbolSideExperience.RewardType.FREE_SPINS, Value = 2 } };
            }, s => { ScatterGivesFreeSpins(s); machineSettings = s; });

            // The reels use the captured settings, whose sprite definitions they fill in before
            // the view is created.
            GameObject stage = Reels(machineSettings);
            MachineView view = MachineView.Create(machineSettings, stage.transform);

            // The machine's background prefab carries the meter.
            GameObject background = new GameObject("Background");
            // The background stays inactive while the meter's fields are assigned, so the meter
            // only starts once the fields are set when it is activated below.
            background.SetActive(false);
            HotRoadExperienceDisplayer meter = background.AddComponent<HotRoadExperienceDisplayer>();
            GameObject needle = new GameObject("needle");
            needle.transform.parent = background.transform;
            SetSerialized(meter, "needle", needle);
            SetSerialized(meter, "needleParticle", Child<ParticleSystem>(background, "particles"));
            SetSerialized(meter, "m_ToolTipButton", Child<tk2dUIItem>(background, "tooltipButton"));
            SetSerialized(meter, "m_ToolTip", Child<SpriteRenderer>(background, "tooltip"));
            // The meter's fields are all set by this point.
            background.SetActive(true);

            // The displayers are given the view, the settings and the background, which is where
            // the hot road meter is found.
            var displayers = new SideExperienceDisplayersManager();
            displayers.initialize(view, machineSettings, new SideExperienceDisplayersManager.sideExperienceDisplayersDataPack { background = background });

            // What the machine does with the view's wins: a side experience win goes to the displayers,
            // and one that shows it holds the view until it has ended.
            var shown = new List<string>();
            bool ended = false;
            // The handler records each win type in order. Only side experience wins go to the
            // displayers; the view is paused while a displayer shows a win and continues when the
            // displayer's end callback fires.
            view.onWin += (win, machineView) =>
            {
                shown.Add(win.getWinType().ToString());
                // Wins of other types are only recorded and do not hold the view.
                if (win.getWinType() != WIN_TYPE.SIDE_EXPERIENCE) return;
                // handleWin calls back once per displayer, and each displayer decides whether the
                // win is its own.
                displayers.handleWin(machineView, (displayer, viewRef) =>
                {
                    if (!displayer.hasSideExperienceToDisplay(win)) return;
                    viewRef.Pause();
                    // Continue is called from the end callback only, so the scatter win recorded
                    // after this one shows that the view waited for the meter.
                    displayer.DisplaySideExperience(win, false, amount => { shown.Add("end of " + ((ISideExperienceWin)win).getSideWinType()); viewRef.Continue(); });
                });
            };
            // The end flag lets the frame loop below stop as soon as the spin has been shown.
            view.onSpinEnd += v => ended = true;

            // The reels first show a drawn result, as the machine does when it opens.
            ResultSet initial = service.getResultSet(5, 3);
            // The initial drawn result must be handled and shown before the spin, so that the
            // reels have symbols to spin from.
            view.handleInitialData(initial);
            view.showSymbols(initial.actualSymbolsArray);
            displayers.displayInitialState(initial);

            ISpinResult result = service.Spin("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", Losing2, Losing3);
            view.show(result, SPIN_SPEED_SETTINGS.DEFAULT);
            displayers.handleSpinStart(result);
            // Up to 2000 frames are stepped, stopping once the spin has ended; a view that never
            // ends fails the Assert.True below.
            for (int frame = 0; frame < 2000 && !ended; frame++) EngineLoop.Step();
            // Another 60 frames let the meter's animations run out after the spin has ended, so
            // the needle has reached its final angle.
            EngineLoop.Run(60);

            // The needle's Euler z reads back between 0 and 360, so a turn of −35 degrees is
            // compared as 325, to one decimal place.
            Assert.True(ended);
            // The hot road win comes before the scatter's, which waits until the meter has shown it.
            Assert.Equal(new[] { "SIDE_EXPERIENCE", "end of HOT_ROAD_WIN", "SCATTER" }, shown.GetRange(0, 3).ToArray());
            Assert.Equal(10 + 2, result.freeSpins); // the scatters' and the meter's reward
            // One of four bars collected: the needle turns a quarter of its 140 degrees.
            Assert.Equal(360f - 35f, needle.transform.localEulerAngles.z, 1);
        }

        [Fact]
        public void AHotRoadBarSavedPastThisMachinesTargetCompletesOnTheNextScatter()
        {
            // The bar is kept for every machine; one with a higher target left it at 5.
            PlayerPreferencesWriter.SetString("hotroadmachine", "{\"currentCollected\":\"5\"}");
            // The saved bar is written before the service is built, and this machine's target of 4
            // is below the saved 5.
            var service = Service(c =>
            {
                c.HotRoadExperienceConfigutarions.HasHotRoadExperience = true;
                c.HotRoadExperienceConfigutarions.BarCollectionTarget = 4;
                c.HotRoadExperienceConfigutarions.rewards = new[] { new RewardFromSymbolSideExperience.RewardProperty { weight = 1, type = RewardFromSymbolSideExperience.RewardType.FREE_SPINS, Value = 2 } };
            }, ScatterGivesFreeSpins);

            // The scatter spin is the one the test expects to complete the bar.
            ISpinResult result = service.Spin("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", Losing2, Losing3);

            // A bar past its target is expected to reset the needle on this spin.
            Assert.True(Data<HotRoadExperienceResultData>(result).ShouldResetNeedle);
        }

        /// <summary>
        /// One NORMAL_1 (the whirlwind) starts the tornado: its follow-up spin is drawn from the
        /// TORNADO_FOLLOW_UP_ODDS table of the settings, then the last spin's symbols are shuffled over
        /// it; two or more turn sticky and make the centre a scatter too.
        /// </summary>
        [Fact]
        public void TheTornadoShufflesTheLastSpinOverAFollowUpDrawnFromItsOwnOdds()
        {
            // Constant reels are turned off so that the symbol odds tables decide what the
            // follow-up draws.
            var service = Service(c => c.hasTornadoSideExperience = true, s =>
            {
                s.data.useConstantReel = false;
                // The table's identifier is the name the tornado looks up for its follow-up draw.
                var followUp = new SymbolOddsTableData { useSymbolOddsTable = true, symbolOddsIdentifier = "TORNADO_FOLLOW_UP_ODDS" };
                // NORMAL_7 is the table's only symbol, so every drawn cell of the follow-up is
                // NORMAL_7 whatever the odds per reel.
                followUp.table = new[] { new SymbolOddsPerReel(OddsData.SYMBOLS.NORMAL_7) { odds = new[] { 1, 1, 1, 1, 1, 1 } } };
                // This table replaces any the loaded settings held.
                s.symbolOddsTables = new[] { followUp };
                // The machine's symbols of the experience: the sticky whirlwind and the centre wild that is a scatter too.
                s.data.heightConfiguration.addedSymbols.Add(new SymbolDimensions("NORMAL_1_STICKY", 1, 1, 1, OddsData.SYMBOLS.NORMAL_1));
                // The secondary identifier makes the added symbol count as a scatter as well as a
                // wild.
                s.data.heightConfiguration.addedSymbols.Add(new SymbolDimensions("WILD_SCATTER", 1, 1, 1, OddsData.SYMBOLS.WILD) { secondaryIdentifiers = { OddsData.SYMBOLS.SCATTER } });
                // Refreash is called after both symbols are added, so that the height
                // configuration includes them.
                s.data.heightConfiguration.Refreash();
            });

            // One NORMAL_1 at reel 0, row 0 is the trigger; there is no other NORMAL_1 in the
            // grid.
            string[] trigger = { "NORMAL_1 NORMAL_2 NORMAL_3 NORMAL_4 NORMAL_5", Losing2, Losing3 };
            ISpinResult first = service.Spin(trigger);
            // Reel 2, row 2 is the cell the tornado turns WILD, and it is left out of the shuffle
            // checks below.
            Assert.Equal("WILD", first.resultSet.actualSymbols[2][2].itemIdentifier);
            // The tornado's follow-up is flagged as a side experience spin.
            Assert.Equal(FOLLOW_UP_SPIN_TYPE.SIDE_EXP_SPIN, service.hasFollowUpSpin());

            // No grid is queued here, so the follow-up is drawn from the tornado's own table.
            ISpinResult shuffled = service.spin(Bet, Lines, new SpinOptions());
            // The two lists collect the previous spin's symbols and the shown symbols, so they can
            // be compared as multisets.
            var before = new List<string>();
            var after = new List<string>();
            // Every cell but the WILD one is checked: 14 of the 15 cells.
            for (int reel = 0; reel < 5; reel++)
            {
                for (int row = 0; row < 3; row++)
                {
                    // The WILD cell is skipped because it is not part of the shuffle.
                    if (reel == 2 && row == 2) continue;
                    // The cell's identifier is what is shown, while its tornado data keeps both
                    // the drawn and the original symbol.
                    ResultSymbolData cell = shuffled.resultSet.actualSymbols[reel][row];
                    var data = (TornadoSlotsSymbolData)cell.sideExperiences.Find(d => d is TornadoSlotsSymbolData);
                    // Each cell's drawn symbol is NORMAL_7, the only symbol in the follow-up
                    // table.
                    Assert.Equal("NORMAL_7", data.newItemIdentifier);
                    // The original identifier is the symbol that was in the same cell on the
                    // previous spin.
                    Assert.Equal(first.resultSet.actualSymbols[reel][row].itemIdentifier, data.originalItemIdentifier);
                    before.Add(data.originalItemIdentifier);
                    after.Add(cell.itemIdentifier);
                }
            }
            // After sorting, equal lists mean the shown symbols are a rearrangement of the
            // previous spin's symbols, with nothing added or lost.
            before.Sort();
            after.Sort();
            Assert.Equal(before, after);
            // A single tornado gives one follow-up only.
            Assert.Equal(FOLLOW_UP_SPIN_TYPE.NONE, service.hasFollowUpSpin());

            // Two NORMAL_1, at reel 0 and reel 4 of the top row, are enough to make them sticky.
            ISpinResult two = service.Spin("NORMAL_1 NORMAL_2 NORMAL_3 NORMAL_4 NORMAL_1", Losing2, Losing3);
            // The second NORMAL_1 is shown as the sticky variant added to the height
            // configuration.
            Assert.Equal("NORMAL_1_STICKY", two.resultSet.actualSymbols[4][0].itemIdentifier);
            // With two or more whirlwinds the special cell shows WILD_SCATTER instead of WILD.
            Assert.Equal("WILD_SCATTER", two.resultSet.actualSymbols[2][2].itemIdentifier);
            // The sticky case gives no follow-up spin.
            Assert.Equal(FOLLOW_UP_SPIN_TYPE.NONE, service.hasFollowUpSpin());
        }

        /// <summary>
        /// Binds a named output port of one node to a named input port of another.
        /// </summary>
        static void Connect(FlowNode from, string output, FlowNode to, string input)
        {
            // The ports are looked up by the names the nodes give them, so a wrong name finds no
            // port.
            BinderConnection.Create(from.GetOutputPort(output), to.GetInputPort(input));
        }

        /// <summary>
        /// Sets a constant value on a node's input port instead of connecting it to another node.
        /// </summary>
        static void Set(FlowNode node, string port, object value)
        {
            ((ValueInput)node.GetInputPort(port)).serializedValue = value;
        }

        /// <summary>
        /// The node side experience runs the graph of its configuration on each spin: before the win
        /// is counted its nodes mark every symbol and write the spin's result data, and its blackboard
        /// gives the reward the spin pays.
        /// </summary>
        [Fact]
        public void TheNodeSideExperienceRunsItsGraphOnTheSpin()
        {
            // The graph is assembled in code, so it can run without a saved asset.
            var graph = new SideExperienceGraph();
            // The start node fires before the win is calculated and offers both a flow output and
            // the result set.
            var start = graph.AddNode<ModifyResultSetBeforeCalculationGraphNode>();
            // Extracting the result set gives its actual symbols for the loop to go over.
            var extract = graph.AddNode<ExtractResultSet>();
            // The loop fires Do for each symbol with Current set, then fires Done once after the
            // last one.
            var each = graph.AddNode<ForEachResultSymbol>();
            // Reading the symbol's data gives its Name, which is then stored on the symbol itself.
            var read = graph.AddNode<ExtractResultSymbolData>();
            // For each symbol, its name is written into its own node data under the key "was".
            var mark = graph.AddNode<SetSymbolDataNodeGraph>();
            // Once the loop is done, true is written into the spin's result data under the key
            // "done".
            var note = graph.AddNode<SetResultDataNodeGraph>();
            Connect(start, "Start", each, "In");
            Connect(start, "Result Set", extract, "ResultSet");
            Connect(extract, "Actual Symbols", each, "Symbols");
            Connect(each, "Do", mark, "In");
            Connect(each, "Current", mark, "Symbol");
            Connect(each, "Current", read, "ResultSymbolData");
            // The symbol's name flows in as the value to store.
            Connect(read, "Name", mark, "Data");
            Set(mark, "Name", "was");
            Connect(each, "Done", note, "In");
            Set(note, "Name", "done");
            Set(note, "Data", true);
            // The blackboard flags the experience as complete and sets the reward.
            graph.blackboard.SetValue("CanCompleteExperience", true);
            // The reward is a long and is paid as a flat 30, not scaled by the bet.
            graph.blackboard.SetValue("Reward", 30L);

            // Node mode is switched on, and the graph is given as the experience's configuration.
            var service = Service(c =>
            {
                c.useNodeSideExperience = true;
                c.nodeConfiguration.graph = graph;
            });
            long balance = player.getBalance();
            // Losing grid: there is no line win, so any win comes from the graph's reward.
            ISpinResult result = service.Spin(Losing1, Losing2, Losing3);

            Assert.Equal(true, Data<NodeSideExperienceResultData>(result).data["done"]);
            // Reel 3, row 0 of the losing grid holds NORMAL_5, the fourth entry of Losing1.
            var symbol = (NodeSideExperienceSymbolData)result.resultSet.actualSymbols[3][0].sideExperiences.Find(d => d is NodeSideExperienceSymbolData);
            Assert.Equal("NORMAL_5", symbol.data["was"]);
            // 30 is paid as is, showing that the blackboard reward is not multiplied by Bet or
            // Lines.
            Assert.Equal(30, result.sideExperincesWins);
            // The balance moves by one bet of Bet × Lines and the reward of 30.
            Assert.Equal(balance - Bet * Lines + 30, player.getBalance());
            // The configured graph is the experience's template, not run itself.
            Assert.False(graph.isRunning);
        }

        /// <summary>
        /// Maps each case name to the settings that turn one experience on, with the minimum data
        /// it needs. The all-experiences theory runs every entry, and the jackpot theory reuses
        /// some entries by name.
        /// </summary>
        static readonly Dictionary<string, Action<SideExperiencesConfiguration, MachineSettings>> TurnedOn = new Dictionary<string, Action<SideExperiencesConfiguration, MachineSettings>>
        {
            { "WildTunes", (c, s) => c.hasWildTunesSideExperience = true },
            { "MirrorReels", (c, s) => c.mirrorReelsConfiguration.hasMirrorReelsExperience = true },
            { "Puzzle", (c, s) => { c.puzzleSideExperienceConfiguration.hasPuzzleSideExperience = true; c.puzzleSideExperienceConfiguration.availablePuzzleAtlases.Add("puzzle_1"); } },
            { "SymbolSideBar", (c, s) => { c.hasSymbolSideBarSideExperience = true; c.sideBarSymbolToCollect.Add("NORMAL_9"); } },
            { "CoinRain", (c, s) => c.hasCoinRain = true },
            { "NightOfTheWolf", (c, s) => c.hasNightOfTheWolfExperience = true },
            { "ExpandedWilds", (c, s) => c.expandedWildsConfiguration.hasExpandedWilds = true },
            { "EnforceReelState", (c, s) => c.hasEnforceReelStateExperience = true },
            { "ConstReelChange", (c, s) => c.hasFreeSpinsConstReelChangeSideExprerience = true },
            { "OddsTableChange", (c, s) => c.hasOddsTableCangeForFreeSpinsExperience = true },
            { "SelectConstReel", (c, s) => c.hasSelectConstReelSideExprerience = true },
            { "MatchAny", (c, s) => c.hasMatchAnySideExperience = true },
            { "AllWaysWild", (c, s) => c.hasAllWaysWildSideExperience = true },
            { "Respin", (c, s) => c.hasRespinSideExperience = true },
            { "SymbolSwapping", (c, s) => { c.hasSymbolSwappingSideExperience = true; s.data.useConstantReel = false; } },
            { "StickyLineWins", (c, s) => c.stickyLineWinsDuringRespinSideExperienceConfiguration.hasStickyLineWinsDuringRespinSideExperience = true },
            { "SymbolOddsScatterChange", (c, s) => c.hasSymbolOddsScatterChangeSideExperience = true },
            { "FreeSpinsNumberGenerator", (c, s) => c.hasFreeSpinsNumberGeneratorSideExperience = true },
            { "JumpingWilds", (c, s) => c.hasJumpingWildsExperience = true },
            { "WildDragon", (c, s) => c.hasWildDragonSideExperience = true },
            { "WildPath", (c, s) => { c.hasWildPathSideExperience = true; c.wildPathSpecialSymbol = "NORMAL_9"; } },
            { "OnReelsWild", (c, s) => c.hasOnReelsWildSideExperience = true },
            { "GoldenReels", (c, s) => c.has3dReelsExperience = true },
            { "SecondStrike", (c, s) => c.hasSecondStrikeSideExperience = true },
            { "ConsecutiveWins", (c, s) => c.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience = true },
            { "Cluedo", (c, s) => c.CluedoSideExperienceConfiguration.hasCluedoSideExperience = true },
            { "RewardOnTrigger", (c, s) => c.rewardOnTriggerSideExperienceConfiguration.hasRewardOnTriggerSideExperience = true },
            { "LuckyCall", (c, s) => { c.hasLuckyCallExperience = true; LuckyCallScreenPrefab(); } },
            { "ThunderCat", (c, s) =>
                {
                    // The feature symbol list has one entry of weight 1, so NORMAL_3 is the symbol
                    // every draw picks.
                    c.thunderCatSideExperienceConfigurations.hasThunderCatSideExperience = true;
                    // The feature reel is named by the machine's tag.
                    c.thunderCatSideExperienceConfigurations.m_FeatureSymbols = new[] { new ThunderCatFeatureSymbol { m_Weight = 1, m_Symbol = OddsData.SYMBOLS.NORMAL_3, m_FeatureReel = Tag } };
                } },
            { "BunnyHop", (c, s) => c.bunnyHopSideExperienceConfiguration.hasBunnyHopSideExperience = true },
            { "TimedChallenge", (c, s) =>
                {
                    // One challenge is defined; the jackpot theory later changes its type to five
                    // of a kind.
                    c.hasTimedChallengeExperience = true;
                    // The goal is 50 NORMAL_2 within 600, too many for the seven spins of the
                    // theory to complete.
                    c.timeChallengeConfiguration.definitions = new[] { new TimeChallengeDefinition { challengeGoal = 50, timeToComplete = 600, symbolsToCollect = new[] { new TimeChallengeDefinition.SymbolToCollect { symbol = OddsData.SYMBOLS.NORMAL_2, target = 50 } } } };
                } },
            { "Frenzy", (c, s) => c.HasFrenzyExperience = true },
            { "DancingWild", (c, s) => c.useDancingWildSideExperience = true },
            { "SymbolTransform", (c, s) =>
                {
                    // NORMAL_9 is the target, and NORMAL_2 is the only symbol it can be
                    // transformed from.
                    c.useSymbolTransformSideExperience = true;
                    c.symbolTransformConfiguration.targets = new[] { "NORMAL_9" };
                    c.symbolTransformConfiguration.symbolsToTransform = new[] { new WeightedSymbol { symbol = "NORMAL_2", weight = 1 } };
                } },
            { "RaccoonHood", (c, s) => c.raccoonHoodConfiguration.hasRaccoonHoodExperience = true },
            { "Jackpot", (c, s) =>
                {
                    // The quick-hit configuration is set alongside the flag, so the jackpot side
                    // experience has a pool to pay.
                    c.jackpotSideExperienceConfiguration.hasJackpotSideExperience = true;
                    // A fresh quick-hit configuration replaces anything the loaded settings held.
                    s.data.jackpotConfiguration.quickHitJackpotConfig = new QuickHitJackpotConfiguration();
                    // One quick-hit jackpot: three matches at a bet per line of 5 or more,
                    // starting at 1000.
                    s.data.jackpotConfiguration.quickHitJackpotConfig.quickHitJackpots = new[] { new QuickHitJackpotParams { jackpotType = eJackpotType.QUICK_HIT_JACKPOT_3, initialJackpot = 1000, minimumBet = 5, numOfMatches = 3 } };
                } },
            { "SymbolCollectAndReveal", (c, s) => c.useSymbolCollectAndRevealSideExperience = true },
            { "WonderlandMagic", (c, s) => c.wonderlandMagicSideExperienceConfigurations.hasExperience = true },
        };

        /// <summary>
        /// MemberData needs each case as an object array, so each name is wrapped in an array of
        /// one.
        /// </summary>
        public static IEnumerable<object[]> SideExperienceNames()
        {
            // The cases follow the dictionary's keys, one per experience.
            foreach (string name in TurnedOn.Keys) yield return new object[] { name };
        }

        /// <summary>Every side experience the settings turn on joins the machine's spins, and each spin settles the balance.</summary>
        [Theory]
        [MemberData(nameof(SideExperienceNames))]
        public void EachSideExperienceTurnedOnRunsThroughTheSpins(string name)
        {
            // No experience is set in the first callback; the named one is set in the change
            // callback, since some entries also change the machine settings.
            var service = Service(c => { }, s =>
            {
                // The scatter pay entry is added first, so scatter grids start free spins for
                // every experience.
                ScatterGivesFreeSpins(s);
                // The entry gets both the side experiences section and the whole settings object.
                TurnedOn[name](s.data.sideExperiencesConfiguration, s);
            });
            service.setCompositeActiveMachines(new[] { 1 });

            // The five grids cover a loss, a win on every line, three scatters with a wild and
            // NORMAL_9, wilds among NORMAL_1, and four NORMAL_9 in the bottom row.
            var grids = new[]
            {
                new[] { Losing1, Losing2, Losing3 },
                Rows("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1"),
                new[] { "SCATTER NORMAL_2 SCATTER NORMAL_9 SCATTER", "WILD NORMAL_5 NORMAL_6 NORMAL_7 NORMAL_9", Losing3 },
                new[] { "NORMAL_1 WILD NORMAL_1 NORMAL_9 NORMAL_1", Losing2, Losing3 },
                new[] { Losing1, Losing2, "NORMAL_9 NORMAL_9 NORMAL_9 NORMAL_2 NORMAL_9" },
            };
            // Seven spins cycle through the five grids, so spins 5 and 6 repeat the loss and the
            // all-lines win.
            for (int spin = 0; spin < 7; spin++)
            {
                // Balance and follow-up state are read before each spin, because the spin changes
                // both.
                long before = player.getBalance();
                // A spin counts as paid only when no follow-up spin, whether free spins or a side
                // experience's, is pending.
                bool paid = service.hasFollowUpSpin() == FOLLOW_UP_SPIN_TYPE.NONE;
                ISpinResult result = service.Spin(grids[spin % grids.Length]);
                // A follow-up spin must be reported as free, and a paid one must not.
                Assert.Equal(!paid, result.isFreeSpin);
                // Only a paid spin takes Bet × Lines from the balance; every spin adds its
                // winAmount.
                Assert.Equal(before - (paid ? Bet * Lines : 0) + result.winAmount, player.getBalance());
            }
        }

        /// <summary>
        /// The genie gets its odds from the parsed JSON: no cooldown, shown on every chance, and
        /// two to three wilds to change.
        /// </summary>
        [Fact]
        public void TheGenieTurnsSymbolsOfALosingSpinIntoWildsByTheOddsItReads()
        {
            // Only the flag is set; the odds are parsed into the experience below.
            var service = Service(c => c.hasGenieSideExperience = true);
            // The odds the game server sends for the experience, as the odds service hands them on.
            service.Experience<GenieSideExperience>().getSideExperinceOddsParser().Parse(new JSONObject(
                "{\"type\":\"GENIE_SIDE_EXPERIENCE\",\"spinsCoolDown\":0,\"ExperienceDisplayOdds\":1,\"minNumOfWildsToChange\":2,\"maxNumOfWildsToChange\":3}"));

            // The losing grid holds no WILD, so every WILD found afterwards comes from the genie.
            ISpinResult result = service.Spin(Losing1, Losing2, Losing3);

            Assert.NotNull(Data<GenieSideExperienceResultData>(result));
            // Wilds are looked up across the whole result grid, not only in one reel.
            var wilds = result.resultSet.actualSymbolsArray.getResultSymbolsList().FindAll(s => s.itemIdentifier == "WILD");
            // Two wilds are expected, the lower end of the parsed range.
            Assert.Equal(2, wilds.Count);
            // Each new wild carries genie data marking it as changed, so the view can tell it
            // apart from a wild that landed.
            Assert.All(wilds, w => Assert.True(((GenieSideExperienceSymbolData)w.sideExperiences.Find(d => d is GenieSideExperienceSymbolData)).IsNeedsToBeChanged));

            // A winning spin is left as it is.
            ISpinResult win = service.Spin(Rows("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1"));
            // A winning spin gets no genie result data.
            Assert.Null(Data<GenieSideExperienceResultData>(win));
        }

        /// <summary>
        /// Scatters that trigger free spins are marked to turn wild, and they stay as wilds through
        /// the free spins.
        /// </summary>
        [Fact]
        public void ScattersThatWinFreeSpinsStayAsWildsThroughThem()
        {
            // The scatter pay entry gives three scatters 10 free spins.
            var service = Service(c => c.hasScatterToStickyWildSideExperience = true, ScatterGivesFreeSpins);

            // The scatters sit at reels 0, 2 and 4 of the top row.
            ISpinResult trigger = service.Spin("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", Losing2, Losing3);
            // Reel 2, row 0 held a scatter, so it is marked to turn wild.
            Assert.True(((ScatterToStickyWildSideExperienceSymbolData)trigger.resultSet.actualSymbols[2][0].sideExperiences.Find(d => d is ScatterToStickyWildSideExperienceSymbolData)).shouldTurnWild);

            // NORMAL_1 on the first two reels and the sticky wild on the third win on the top line.
            ISpinResult free = service.Spin("NORMAL_1 NORMAL_1 NORMAL_3 NORMAL_4 NORMAL_5", Losing2, Losing3);
            // On the free spin the cell counts as WILD by its symbol identifier, even though the
            // queued grid put NORMAL_3 there.
            Assert.Equal((int)OddsData.SYMBOLS.WILD, free.resultSet.actualSymbols[2][0].symbolIdentifier);
            // The cell is a wild that should still look like the grid's symbol.
            Assert.True(((ScatterToStickyWildSideExperienceSymbolData)free.resultSet.actualSymbols[2][0].sideExperiences.Find(d => d is ScatterToStickyWildSideExperienceSymbolData)).isWildButShouldLookNormal);
            // Two NORMAL_1 plus the wild make three of a kind on the top line, which pays at least
            // 5 × Bet.
            Assert.True(free.lineWinAmount >= 5 * Bet);
            // The first free spin is not the last of the 10.
            Assert.False(Data<ScatterToStickyWildSideExperienceResultData>(free).isLastFreeSpin);
        }

        // Three JACKPOT symbols at or above the quick-hit minimum bet pay the pool; the experiences
        // that first score the reels on their own (the jackpot side experience, sure to mark a losing
        // spin; the raccoon's lucky sword; a five-of-a-kind timed challenge) leave this one to pay.
        [Theory]
        [InlineData("Jackpot")]
        [InlineData("RaccoonHood")]
        [InlineData("TimedChallenge")]
        public void ExperiencesThatScoreTheReelsFirstLeaveANaturalJackpotToPay(string experience)
        {
            // The settings are loaded apart from the service, so that the player's quick-hit pools
            // can be set from them before the service is made.
            MachineSettings settings = LoadSettings(s =>
            {
                // The jackpot entry always runs, so the quick-hit pool exists in every case.
                TurnedOn["Jackpot"](s.data.sideExperiencesConfiguration, s);
                // For the Jackpot case the same entry runs twice, which only sets the same values
                // again.
                TurnedOn[experience](s.data.sideExperiencesConfiguration, s);
                // The jackpot side experience stays on only in its own case; the other cases keep
                // its settings but not the experience.
                s.data.sideExperiencesConfiguration.jackpotSideExperienceConfiguration.hasJackpotSideExperience = experience == "Jackpot";
                // Probability 1 makes the jackpot side experience act on every spin where it is
                // on.
                s.data.sideExperiencesConfiguration.jackpotSideExperienceConfiguration.jackpotSideExperienceProbability = 1;
                s.data.sideExperiencesConfiguration.jackpotSideExperienceConfiguration.jackpotProbabilities = new[] { 1 };
                // The lucky sword is on with odds of 100, so the raccoon case uses it.
                s.data.sideExperiencesConfiguration.raccoonHoodConfiguration.luckySwordConfiguration.hasLuckySwordExperience = true;
                s.data.sideExperiencesConfiguration.raccoonHoodConfiguration.luckySwordConfiguration.experienceOdds = 100;
                // Every defined challenge is set to five of a kind, so the timed challenge scores
                // the reels by matches.
                foreach (TimeChallengeDefinition challenge in s.data.sideExperiencesConfiguration.timeChallengeConfiguration.definitions) challenge.challengeType = eTimedChallengeType.FIVE_OF_A_KIND;
                // Quick-hit jackpots must be switched on in the jackpot configuration for the pool
                // to pay.
                s.data.jackpotConfiguration.hasQuickHitJackpot = true;
                // Slot 11 of the pay table becomes a JACKPOT entry counted by matches, so three
                // JACKPOT symbols count as a match.
                s.payTableData.data[11] = new SymbolPayData(OddsData.SYMBOLS.JACKPOT, new[] { 0, 0, 2, 2, 2, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
            });
            // The player's pools are set from the settings before the service is made.
            player.setInitialQuickHitJackpots(settings);
            var service = CreateSpinService(settings);
            long before = player.getBalance();

            // The pool's initial 1000 counts twice at a bet of twice the minimum.
            ISpinResult result = service.Spin("JACKPOT NORMAL_2 JACKPOT NORMAL_3 JACKPOT", Losing2, Losing3);
            // A bet per line of twice the minimum of 5 doubles the pool's 1000, giving 2000.
            Assert.Equal(2000, result.jackpotWin);
            // The jackpot is part of winAmount, as the balance only matches if it is.
            Assert.Equal(before - Bet * Lines + result.winAmount, player.getBalance());
            // No symbol within the grid's dimensions carries JACKPOT as a secondary symbol after
            // the spin.
            Assert.DoesNotContain(result.resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions(), symbol => symbol._secondarySymbols.Contains(OddsData.SYMBOLS.JACKPOT));
        }

        // ---- the lucky call's screen, sticky symbols' settings, the consecutive wins reel part ----

        /// <summary>The lucky call screen's prefab (a screen, its call, answer, collect and share buttons and texts).</summary>
        static void LuckyCallScreenPrefab()
        {
            // The holder is inactive, so the screen's components do not start while the prefab is
            // being put together.
            GameObject holder = new GameObject("prefabs");
            holder.SetActive(false);
            // The root is named after the screen's prefab name and has a collider, a screen
            // component and the lucky call screen.
            GameObject root = Child<BoxCollider>(holder, LuckyCallScreen.PREFAB_NAME).gameObject;
            root.AddComponent<Screen>();
            LuckyCallScreen screen = root.AddComponent<LuckyCallScreen>();
            SetSerialized(screen, "m_Animator", Child<Animator>(root, "call"));
            SetSerialized(screen, "m_UserPictureObject", Child<MeshRenderer>(root, "picture").gameObject);
            // The answer, collect and share buttons are each a clickable UI item stored in the
            // private field of the same name.
            foreach (string button in new[] { "m_AnswerBtn", "m_CollectBtn", "m_ShareCheckBoxBtn" }) SetSerialized(screen, button, Child<tk2dUIItem>(root, button));
            SetSerialized(screen, "m_ShareCheckBoxToggleSprite", Child<tk2dSprite>(root, "tick"));
            SetSerialized(screen, "m_WinTextObject", Child<tk2dTextMesh>(root, "win").gameObject);
            SetSerialized(screen, "m_NameTextObject", Child<tk2dTextMesh>(root, "name").gameObject);
            SetSerialized(screen, "m_CoinShootTarget", Child<Transform>(root, "coins"));
            // The screen prefab is registered under its prefab name, which is the name it is
            // loaded by.
            Resources.Registered[LuckyCallScreen.PREFAB_NAME] = root;
            // The coins the collect shoots at the balance.
            Resources.Registered["CoinToShootPrefab"] = Child<Transform>(holder, "coin").gameObject;
        }

        /// <summary>
        /// Reads a private instance field through reflection and casts it to the expected type; a
        /// field of another type ends in an InvalidCastException.
        /// </summary>
        static T Serialized<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>A rewarded spin rings the lucky call: its screen shows the prize, holds the service's player and closes once collected.</summary>
        [Fact]
        public void ALuckyCallShowsItsScreenWithThePrizeAndTheServicesPlayer()
        {
            // A sound manager with an audio source is made first, for the screen's sounds.
            new GameObject("SoundManager").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
            // The screen prefab must be registered before the call rings.
            LuckyCallScreenPrefab();
            // Only the flag is set; the chance is parsed into the experience below.
            var service = Service(c => c.hasLuckyCallExperience = true);
            // The server's odds of the call: every paid spin rings.
            service.Experience<LuckyCallExperience>().getSideExperinceOddsParser().Parse(new JSONObject("{\"type\":\"LUCKY_CALL\",\"chance\":1}"));

            // A losing spin still rings, because the parsed chance of 1 makes every paid spin
            // ring.
            ISpinResult result = service.Spin(Losing1, Losing2, Losing3);
            // The call pays 10 × Bet × Lines. The screen shows this as "2,500", so Bet × Lines is
            // 250 in this fixture.
            Assert.Equal(10 * Bet * Lines, result.sideExperincesWins);
            // One frame lets the screen be created from the prefab.
            EngineLoop.Step();
            LuckyCallScreen screen = UnityEngine.Object.FindObjectOfType<LuckyCallScreen>();
            // The win text is formatted with a thousands separator.
            Assert.Equal("2,500", Serialized<ITextComponent>(screen, "m_WinText").text);
            // The screen keeps the service's own player object, not a copy.
            Assert.Same(player, Serialized<Player>(screen, "m_Player"));

            // Answered, then collected without sharing: the call ends.
            EngineLoop.Run(80, 0.1f);
            // The engine loop runs between the clicks so that the screen's routines move from the
            // call to the answer to the collect.
            Serialized<tk2dUIItem>(screen, "m_AnswerBtn").SimulateClick();
            Serialized<tk2dUIItem>(screen, "m_ShareCheckBoxBtn").SimulateClick();
            EngineLoop.Run(70, 0.1f);
            Serialized<tk2dUIItem>(screen, "m_CollectBtn").SimulateClick();
            // After collecting, 40 more frames let the screen close and be destroyed.
            EngineLoop.Run(40, 0.1f);
            // No lucky call screen is left in the scene.
            Assert.Null(UnityEngine.Object.FindObjectOfType<LuckyCallScreen>());
        }

        /// <summary>Wilds on the first spin of a scatter round stick only when the machine's settings say STICKY_ON_FIRST_SCATTER_SPIN.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheFirstSpinOfAScatterRoundStartsStickyWildsByTheSettings(bool stickyOnFirstScatterSpin)
        {
            // The setting decides whether the first spin of a scatter round can start sticky
            // wilds.
            var service = Service(c =>
            {
                c.hasStickySymbolsSideExperience = true;
                c.stickyOnFirstScatterSpin = stickyOnFirstScatterSpin;
            }, ScatterGivesFreeSpins);
            // Three scatters start the round of 10 free spins.
            service.Spin("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", Losing2, Losing3);

            // The grid holds a wild at reel 2, row 0 and is used for both free spins.
            string[] wild = { "NORMAL_2 NORMAL_3 WILD NORMAL_5 NORMAL_6", Losing2, Losing3 };
            // This is the first spin of the scatter round.
            ISpinResult first = service.Spin(wild);
            Assert.True(first.isFreeSpin);
            // Sticky data appears on this spin only when the setting is on.
            Assert.Equal(stickyOnFirstScatterSpin, Data<StickySymbolResultData>(first) != null);
            // With the setting on, the sticky respins take over the follow-up; with it off, the
            // scatter round's next spin is the follow-up.
            Assert.Equal(stickyOnFirstScatterSpin ? FOLLOW_UP_SPIN_TYPE.SIDE_EXP_SPIN : FOLLOW_UP_SPIN_TYPE.SCATTER_SPIN, service.hasFollowUpSpin());
            // The round's later spins start them either way.
            Assert.NotNull(Data<StickySymbolResultData>(service.Spin(wild)));
        }

        /// <summary>The reels show a symbol the consecutive wins streak turned wild as a wild with that symbol's wild animation over it.</summary>
        [Fact]
        public void TheReelsShowASymbolTheStreakTurnedWildWithItsWildAnimation()
        {
            // NORMAL_2 is the only streak symbol, so it is the one that turns wild.
            MachineSettings machineSettings = null;
            var service = Service(c =>
            {
                c.consecutiveWinsSideExperienceConfiguration.hasConsecutiveWinsSideExperience = true;
                c.consecutiveWinsSideExperienceConfiguration.symbolsList.Add(new ConsecutiveWinsSymbols { symbol = OddsData.SYMBOLS.NORMAL_2 });
            }, s => machineSettings = s);
            // The holder is inactive, so the animation prefab is only a template.
            GameObject holder = new GameObject("prefabs");
            holder.SetActive(false);
            // The wild animation is registered as the streak symbol's name followed by
            // _wildAnimation under the machine's tag, the path it is loaded from.
            Resources.Registered[Tag + "/NORMAL_2_wildAnimation"] = Child<Transform>(holder, "NORMAL_2_wildAnimation").gameObject;
            // The view is made over a fresh stage built from the same captured settings.
            MachineView view = MachineView.Create(machineSettings, Reels(machineSettings).transform);
            bool ended = false;
            view.onSpinEnd += v => ended = true;
            // The reels get an initial drawn result before they spin.
            ResultSet initial = service.getResultSet(5, 3);
            view.handleInitialData(initial);
            view.showSymbols(initial.actualSymbolsArray);

            // A win starts the streak: on the next spin NORMAL_2 is wild.
            service.Spin(Rows("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1"));
            // Reel 3 reads NORMAL_2 in rows 0 and 2, from the top row and Losing3, and NORMAL_7 in
            // row 1, from Losing2.
            view.show(service.Spin("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_2 NORMAL_3", Losing2, Losing3), SPIN_SPEED_SETTINGS.DEFAULT);
            // Up to 2000 frames are stepped, stopping once the view reports the end of the spin.
            for (int frame = 0; frame < 2000 && !ended; frame++) EngineLoop.Step();

            Assert.True(ended);
            // Reel 3 is the one whose NORMAL_2 symbols were turned wild.
            List<Symbol> reel = view.getReelSystem().reelsList[3].symbolList;
            // Rows 0 and 2 are the cells that held NORMAL_2; row 1 held NORMAL_7 and is not
            // checked.
            foreach (int row in new[] { 0, 2 })
            {
                // The turned symbol shows the WILD sprite.
                Assert.Equal("WILD", reel[row].spriteName);
                // The animation is added as the symbol's last child, under Unity's default name
                // for an instantiated copy.
                Assert.Equal("NORMAL_2_wildAnimation(Clone)", reel[row].transform.GetChild(reel[row].transform.childCount - 1).name);
            }
        }

        /// <summary>Red Riding Hood's multiplier reel comes to rest on the sprite of the multiplier the spin won.</summary>
        [Fact]
        public void TheWildMultiplierReelStopsOnTheSpriteOfTheWonMultiplier()
        {
            // A sound manager with an audio source is made first, for the reel's sounds.
            new GameObject("SoundManager").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
            // Two wins are checked, the lowest multiplier and the highest, each on a new reel.
            foreach (long won in new long[] { 1, 3 })
            {
                var reel = new GameObject("multiplier reel");
                // The reel stays inactive until its private fields are set.
                reel.SetActive(false);
                var controller = reel.AddComponent<RedRidingHoodWildMultiplierAnimationController>();
                var sprites = new Dictionary<long, tk2dSprite>();
                // One sprite per multiplier is bound by field name, so multiplier m uses the field
                // m_ReelWildSpriteX followed by m.
                foreach (long multiplier in new long[] { 1, 2, 3 })
                {
                    sprites[multiplier] = Child<tk2dSprite>(reel, "x" + multiplier);
                    SetSerialized(controller, "m_ReelWildSpriteX" + multiplier, sprites[multiplier]);
                }
                // The highlight shown when the reel stops has two sprites and one particle system.
                SpritesHolder highlight = Child<SpritesHolder>(reel, "highlight");
                highlight.sprites = new[] { Child<tk2dSprite>(reel, "glow"), Child<tk2dSprite>(reel, "twinkle") };
                highlight.particles = new[] { Child<ParticleSystem>(reel, "particles") };
                SetSerialized(controller, "m_ReelStopHighLigtPrefab", highlight);
                reel.SetActive(true);

                // Twenty frames pass after the start, so the reel is spinning before the end event
                // arrives.
                controller.OnSpinStartEvent();
                EngineLoop.Run(20);
                bool done = false;
                // The test passes the multiplier it expects the reel to stop on as the win's first
                // argument, with no symbol data.
                controller.OnSpinEndEvent(new WildMultiplierSideExperienceWin(won, 0, new List<WildMultiplierSideExperienceSymbolData>()), () => done = true);
                // Up to 200 frames are stepped, until the reel calls back that it has stopped.
                for (int frame = 0; frame < 200 && !done; frame++) EngineLoop.Step();

                // The callback must have come, or the scale check would read a reel still
                // spinning.
                Assert.True(done);
                // The sprite the reel rests on is the one held large.
                Assert.Equal(1.2f, sprites[won].transform.localScale.x, 3);
            }
        }

        /// <summary>
        /// Wild Tunes' random bonus: a door picked while the choice screen still pops in is kept, and the
        /// pick is revealed and the screen closed once the pop-in has ended.
        /// </summary>
        [Fact]
        public void AWildTunesDoorPickedDuringThePopInIsRevealed()
        {
            // The displayer stays inactive until its private fields are set, then runs its choice
            // routine directly.
            var machine = new GameObject("wild tunes");
            machine.SetActive(false);
            var displayer = machine.AddComponent<WildTunesSideExperienceDisplayer>();
            // The three doors are children of the choice screen, which the routine scales in and
            // out.
            GameObject screen = Child<Transform>(machine, "random choice").gameObject;
            SetSerialized(displayer, "randomChoiceScreen", screen);
            SetSerialized(displayer, "barObject", Child<Transform>(machine, "bar").gameObject);
            SetSerialized(displayer, "barButton", Child<tk2dUIItem>(machine, "bar button"));
            var doors = new[] { Child<tk2dUIItem>(screen, "door0"), Child<tk2dUIItem>(screen, "door1"), Child<tk2dUIItem>(screen, "door2") };
            SetSerialized(displayer, "buttons", doors);
            // Each door gets a sprite renderer on its own object and a bonus renderer as its
            // child.
            SetSerialized(displayer, "buttonsSprites", Array.ConvertAll(doors, door => door.gameObject.AddComponent<SpriteRenderer>()));
            SetSerialized(displayer, "bonusesSprites", Array.ConvertAll(doors, door => Child<SpriteRenderer>(door.gameObject, "bonus")));
            machine.SetActive(true);

            // The private choice routine is called through reflection for two machines; it returns
            // the enumerator, which is then started as a coroutine.
            var choice = (System.Collections.IEnumerator)typeof(WildTunesSideExperienceDisplayer).GetMethod("runChoiceRoutine", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(displayer, new object[] { WildTunesSideExperienceDisplayer.eWildTunesDoorStates.TWO_MACHINES });
            // The routine only advances as the engine loop runs frames.
            displayer.StartCoroutine(choice);
            EngineLoop.Run(6); // 0.1 s into the 0.4 s pop-in
            // The door is clicked while the screen is still popping in.
            doors[1].SimulateClick();
            // Three hundred frames give the reveal and the closing time to finish.
            EngineLoop.Run(300);

            // Door 0 is disabled after the pick, so no second door can be chosen.
            Assert.False(doors[0].enabled);
            // The routine ran to its end: the screen is folded away for the next pick.
            Assert.Equal(0f, screen.transform.localScale.x);
        }
    }
}
