/*
 * Tests for the machine's spin services on its loaded settings, covering reel windows, line and
 * ways pays, progressive and quick-hit jackpots, free spins, cascades and composite machines. Most
 * tests load settings (sometimes changed by a lambda), build a service, and queue fixed grids in
 * its Grids queue so the next draw shows a known board. They then compare win amounts and the
 * player's balance. Every balance check follows one rule: a paid spin moves the balance by
 * winAmount minus Bet times Lines, and a free spin only adds its win. Two nested subclasses
 * override how services are built, so queued grids also reach cascading and composite machines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>
    /// The machine's own logic on the shipped romancingthenileslots settings: spins through the spin
    /// service as the machine builds it, free spins, and the quick-hit jackpot.
    /// </summary>
    public class CoreTests : SpinTest
    {
        /// <summary>
        /// Builds a board of three rows, each holding the symbol on all five reels. With it, every
        /// line runs five of that symbol.
        /// </summary>
        static string[][] AllOf(string symbol)
        {
            // Each string is one row of five space-separated symbols, so the three identical
            // strings give three identical rows.
            return Grid(string.Join(" ", symbol, symbol, symbol, symbol, symbol), string.Join(" ", symbol, symbol, symbol, symbol, symbol), string.Join(" ", symbol, symbol, symbol, symbol, symbol));
        }

        [Fact]
        public void ASpinDrawsFromTheMachinesReelStripsAndItsWinReachesTheBalance()
        {
            MachineSettings settings = LoadSettings();
            var service = CreateSpinService(settings);
            // The strips come from a fresh machine instance, not from the service. The test
            // therefore relies on the loaded settings using these same constant reels.
            string[][] strips = new RomancingTheNileSlots().getConstantReelsDefinitions(null);

            // Ten spins check the window rule over several draws instead of one.
            for (int spin = 0; spin < 10; spin++)
            {
                long before = player.getBalance();
                ISpinResult result = service.spin(Bet, Lines, new SpinOptions());

                ResultSymbolData[][] grid = result.resultSet.actualSymbols;
                // The grid is indexed [reel][row], so its length counts reels.
                Assert.Equal(5, grid.Length);
                for (int reel = 0; reel < 5; reel++)
                {
                    // Each reel shows consecutive stops of its strip.
                    string[] strip = strips[reel];
                    // The search stops at the first matching stop, and start stays -1 if none
                    // matches. The modulo wraps the window past the strip's end: on a 30-stop
                    // strip, stop 29 checks stops 29, 0 and 1.
                    int start = -1;
                    for (int stop = 0; stop < strip.Length && start < 0; stop++)
                    {
                        bool matches = true;
                        for (int row = 0; row < 3; row++)
                        {
                            matches &= strip[(stop + row) % strip.Length] == grid[reel][row].itemIdentifier;
                        }
                        if (matches) start = stop;
                    }
                    Assert.True(start >= 0, "reel " + reel + " is not a window of its strip");
                }

                // Each reported line must be one of the bet's lines, and their summed winAmount
                // must equal the total line win.
                long lineWins = 0;
                foreach (WinningSymbolsCombination line in result.lineWinsList)
                {
                    Assert.InRange(line.winningLine, 0, Lines - 1);
                    lineWins += line.winAmount;
                }
                Assert.Equal(lineWins, result.lineWinAmount);
                // The spin charges Bet for each of Lines lines and credits its whole win, line
                // wins plus anything else.
                Assert.Equal(before - Bet * Lines + result.winAmount, player.getBalance());
            }
        }

        [Fact]
        public void WithoutConstantReelsTheGridIsDrawnFromTheMachinesOdds()
        {
            // With constant reels off, the test checks only that each drawn symbol is an item ID
            // the height configuration knows. The symbol's ID is the failure message.
            MachineSettings settings = LoadSettings(s => s.data.useConstantReel = false);
            var service = CreateSpinService(settings);

            ISpinResult result = service.spin(Bet, Lines, new SpinOptions());

            foreach (ResultSymbolData[] reel in result.resultSet.actualSymbols)
            {
                foreach (ResultSymbolData symbol in reel)
                {
                    Assert.True(settings.HEIGHT_CONFIGURATION.hasItemID(symbol.itemIdentifier), symbol.itemIdentifier);
                }
            }
        }

        [Fact]
        public void OnlyTheLinesOfTheBetPay()
        {
            var service = CreateSpinService(LoadSettings());

            // On an all-NORMAL_1 board, each of the Lines lines pays five of NORMAL_1. The
            // expected value takes that as 100 times the bet per line.
            service.Grids.Enqueue(AllOf("NORMAL_1"));
            Assert.Equal(Lines * 100 * Bet, service.spin(Bet, Lines, new SpinOptions()).lineWinAmount);

            service.Grids.Enqueue(AllOf("NORMAL_1"));
            ISpinResult tenLines = service.spin(Bet, 10, new SpinOptions());
            Assert.Equal(10 * 100 * Bet, tenLines.lineWinAmount);
            Assert.All(tenLines.lineWinsList, line => Assert.InRange(line.winningLine, 0, 9));

            // A winning run must start on the first reel.
            service.Grids.Enqueue(Grid("NORMAL_2 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1", "NORMAL_2 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1", "NORMAL_2 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1"));
            // With NORMAL_2 on the whole first reel, every line opens with a single NORMAL_2. The
            // NORMAL_1 run on reels two to five then pays nothing.
            Assert.Equal(0, service.spin(Bet, Lines, new SpinOptions()).lineWinAmount);
        }

        [Fact]
        public void AFourRowMachinePaysOnItsOwnLineSet()
        {
            // The table type is switched to five by four, so each Grid call below takes four row
            // strings.
            var service = CreateSpinService(LoadSettings(s => s.data.machineTableType = MachineTableType.FIVE_BY_FOUR));

            // The fourth row is a straight line of the 4x5 line set (line 3); a 3x5 set never reaches it.
            service.Grids.Enqueue(Grid("NORMAL_4 NORMAL_5 NORMAL_6 NORMAL_7 NORMAL_8", "NORMAL_5 NORMAL_4 NORMAL_3 NORMAL_2 NORMAL_6", "NORMAL_6 NORMAL_7 NORMAL_8 NORMAL_3 NORMAL_2", "NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_1"));
            ISpinResult result = service.spin(Bet, Lines, new SpinOptions());

            // Assert.Single also proves that no line crossing the mixed upper rows pays anything.
            Assert.Equal(100 * Bet, result.lineWinAmount);
            Assert.Equal(3, Assert.Single(result.lineWinsList).winningLine);
        }

        [Fact]
        public void AWaysMachinePaysTheProductOfTheMatchingCellsPerReel()
        {
            // In ways mode the pay does not depend on Lines, as the expected value below shows.
            MachineSettings settings = LoadSettings(s => s.data.calculationType = CalculationType.WAYS);
            var service = CreateSpinService(settings);

            // NORMAL_1 shows 2, 1 and 2 times on the first three reels: 4 ways of three, 5 times the bet each.
            service.Grids.Enqueue(Grid("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_2 NORMAL_2", "NORMAL_1 NORMAL_4 NORMAL_1 NORMAL_7 NORMAL_8", "NORMAL_5 NORMAL_4 NORMAL_3 NORMAL_2 NORMAL_6"));
            ISpinResult result = service.spin(Bet, Lines, new SpinOptions());

            // 4 ways times 5 times the bet, with no factor of Lines.
            Assert.Equal(4 * 5 * Bet, result.lineWinAmount);
            // No other win is added on this board, so the whole win is the ways win.
            Assert.Equal(result.lineWinAmount, result.winAmount);

            // A cell that also stands for NORMAL_2 tries that symbol after its own, and the win
            // of the first still counts.
            settings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId("NORMAL_1").secondaryIdentifiers.Add(OddsData.SYMBOLS.NORMAL_2);
            // NORMAL_1 sits only in the top row of reels one to three, which makes exactly one way
            // of three worth 5 times the bet. The >= leaves room for extra wins from the NORMAL_2
            // reading.
            service.Grids.Enqueue(Grid("NORMAL_1 NORMAL_1 NORMAL_1 NORMAL_3 NORMAL_4", "NORMAL_5 NORMAL_4 NORMAL_3 NORMAL_7 NORMAL_6", "NORMAL_6 NORMAL_7 NORMAL_8 NORMAL_3 NORMAL_5"));
            result = service.spin(Bet, Lines, new SpinOptions());

            Assert.True(result.lineWinAmount >= 5 * Bet);
            Assert.Equal(result.lineWinAmount, result.winAmount);
        }

        [Fact]
        public void AProgressiveJackpotPaysTheHighestTierTheMatchesReach()
        {
            // The three tiers are listed out of order (5, 3 and 4 matches). The assertions below
            // therefore check that the tier chosen depends on the match count, not on list
            // position.
            MachineSettings settings = LoadSettings(s =>
            {
                s.data.jackpotConfiguration.hasProgressiveJackpots = true;
                s.data.jackpotConfiguration.progressiveJackpotConfig = new ProgressiveJackpotConfiguration
                {
                    hasProgressiveJackpot = true,
                    progressiveJackpots = new[]
                    {
                        new ProgressiveJackpotParams { jackpotType = eJackpotType.GOLD, initialJackpot = 20000, minimumBet = 1, numOfMatches = 5 },
                        new ProgressiveJackpotParams { jackpotType = eJackpotType.BRONZE, initialJackpot = 1000, minimumBet = 1, numOfMatches = 3 },
                        new ProgressiveJackpotParams { jackpotType = eJackpotType.SILVER, initialJackpot = 5000, minimumBet = 1, numOfMatches = 4 },
                    },
                };
                // Slot 11 of the pay table is replaced with a JACKPOT entry counted by number of
                // matches.
                s.payTableData.data[11] = new SymbolPayData(OddsData.SYMBOLS.JACKPOT, new[] { 0, 0, 2, 2, 2, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
            });
            // The player's progressive pools are seeded from the changed settings before the
            // service is built.
            player.setInitialProgressiveJackpots(settings);
            var service = CreateSpinService(settings);
            string rows = "NORMAL_4 NORMAL_5 NORMAL_6 NORMAL_7 NORMAL_8";

            // Three JACKPOT symbols on reels one, three and five reach only the 3-match BRONZE
            // tier. It pays its initial 1000.
            service.Grids.Enqueue(Grid("JACKPOT NORMAL_2 JACKPOT NORMAL_3 JACKPOT", rows, rows));
            ISpinResult three = service.spin(Bet, Lines, new SpinOptions());
            Assert.Equal(eJackpotType.BRONZE, three.jackpotType);
            Assert.Equal(1000, three.jackpotWin);

            // Four JACKPOT symbols reach both BRONZE and SILVER, and the higher SILVER tier is
            // paid.
            service.Grids.Enqueue(Grid("JACKPOT JACKPOT JACKPOT NORMAL_3 JACKPOT", rows, rows));
            ISpinResult four = service.spin(Bet, Lines, new SpinOptions());
            Assert.Equal(eJackpotType.SILVER, four.jackpotType);
            Assert.Equal(5000, four.jackpotWin);
        }

        [Fact]
        public void AScatterGivesFreeSpinsThatCountDownOnTheFreeSpinPayTable()
        {
            MachineSettings settings = LoadSettings(s =>
            {
                // Three scatters give 10 free spins; in free spins NORMAL_1 pays double.
                s.payTableData.data[10] = new SymbolPayData(OddsData.SYMBOLS.SCATTER, new[] { 0, 0, 10, 15, 20, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
                // Turns on the second pay table given in scatterData, which the free spins below
                // pay from.
                s.payTableData.useScatterTableData = true;
                s.payTableData.scatterData = new[] { new SymbolPayData(OddsData.SYMBOLS.NORMAL_1, new[] { 0, 0, 10, 40, 200, 0 }, PayTableValue.PayTableValueType.BET_MULTIPLIER) };
            });
            var service = CreateSpinService(settings);

            // The three scatters sit on reels one, three and five, not side by side, and still
            // trigger.
            service.Grids.Enqueue(Grid("SCATTER NORMAL_2 SCATTER NORMAL_3 SCATTER", "NORMAL_4 NORMAL_5 NORMAL_6 NORMAL_7 NORMAL_8", "NORMAL_5 NORMAL_4 NORMAL_3 NORMAL_2 NORMAL_6"));
            long before = player.getBalance();
            ISpinResult trigger = service.spin(Bet, Lines, new SpinOptions());
            Assert.True(trigger.hasScatter);
            Assert.Equal(10, trigger.freeSpins);
            Assert.Equal(10, service.getCurrentFreeSpins());
            // The triggering spin is itself a paid spin and is charged as usual.
            Assert.Equal(before - Bet * Lines + trigger.winAmount, player.getBalance());

            // Only one grid is queued, so only the first free spin shows the all-NORMAL_1 board.
            // The later ones take the service's normal draw.
            service.Grids.Enqueue(AllOf("NORMAL_1"));
            // Each free spin lowers the count by one, from 10 down to 0 after the tenth.
            for (int left = 9; left >= 0; left--)
            {
                before = player.getBalance();
                ISpinResult free = service.spin(Bet, Lines, new SpinOptions());
                Assert.True(free.isFreeSpin);
                Assert.Equal(left, service.getCurrentFreeSpins());
                // Free spins add their win without charging the bet.
                Assert.Equal(before + free.winAmount, player.getBalance());
                if (left == 9)
                {
                    // Checked only on the queued board, where the free-spin table pays 200 per
                    // line against the 100 of the base table.
                    Assert.Equal(Lines * 200 * Bet, free.lineWinAmount);
                }
            }

            // Once the count reaches 0, the next spin is charged again.
            before = player.getBalance();
            ISpinResult paid = service.spin(Bet, Lines, new SpinOptions());
            Assert.False(paid.isFreeSpin);
            Assert.Equal(before - Bet * Lines + paid.winAmount, player.getBalance());
        }

        /// <summary>The machine's cascading spin service; the first grid is queued.</summary>
        internal class QueuedGridCascadingSpinService : CascadingSpinService
        {
            /// <summary>
            /// Grids are used in first-in, first-out order, one for each result set drawn. When the
            /// queue is empty, the base draw stands.
            /// </summary>
            public readonly Queue<string[][]> Grids = new Queue<string[][]>();

            public QueuedGridCascadingSpinService(MachineSettings settings, IMachineData machineData) : base(settings, machineData) { }

            public override ResultSet getResultSet(int columns, int rows)
            {
                // The base draw runs first, so the result set is built as usual. Only its actual
                // and visible symbols are then replaced by the queued grid.
                ResultSet result = base.getResultSet(columns, rows);
                if (Grids.Count > 0)
                {
                    result.setActualAndVisibleSymbols(Grids.Dequeue());
                }
                return result;
            }
        }

        [Fact]
        public void ACascadeChargesOnceAndPaysEveryStepUntilNothingWins()
        {
            MachineSettings settings = LoadSettings(s => s.data.machineType = MachineType.CASCADE);
            // The service is built directly, not through CreateSpinService, so the queue override
            // is the one that runs.
            var service = new QueuedGridCascadingSpinService(settings, new MachineData(Tag));
            // The player must be set before spinning, since the balance checks read this player.
            service.setPlayer(player);
            // Every cell of the all-NORMAL_1 board is part of a win, so the whole board is removed
            // and refilled.
            service.Grids.Enqueue(AllOf("NORMAL_1"));
            long before = player.getBalance();

            var first = (CascadingSpinResult)service.spin(Bet, Lines, new SpinOptions());
            Assert.True(first.hasCascade);
            Assert.Equal(Lines * 100 * Bet, first.winAmount);
            Assert.Equal(before - Bet * Lines + first.winAmount, player.getBalance());

            // Every cell won, so the next step draws a whole new grid; steps go on while they win.
            CascadingSpinResult last = first;
            // The cap of 50 steps stops the loop if the cascade never ends. The normal exit is
            // when no follow-up spin remains.
            for (int step = 0; step < 50 && service.hasFollowUpSpin() != FOLLOW_UP_SPIN_TYPE.NONE; step++)
            {
                last = (CascadingSpinResult)service.spin(Bet, Lines, new SpinOptions());
            }
            Assert.False(last.hasCascade);
            // The last step reports the whole cascade's win, and the bet was taken once.
            Assert.True(last.winAmount >= first.winAmount);
            // After all the steps, the balance shows one deduction of Bet times Lines and the
            // cascade's total win.
            Assert.Equal(before - Bet * Lines + last.winAmount, player.getBalance());
        }

        [Fact]
        public void ACompositeMachineSpinsItsActiveMachineAndPaysItsWin()
        {
            MachineSettings first = LoadSettings();
            MachineSettings second = LoadSettings();
            // The composite settings hold the two plain settings above as its machines.
            MachineSettings composite = LoadSettings(s =>
            {
                s.data.machineType = MachineType.COMPOSITE;
                // The composite prefab lists its machines' settings.
                s.data.multipleMachineSettings = new List<MachineSettings> { first, second };
            });
            // The composite service gets its own machine data under the test's Tag, and the player
            // is set before the first spin.
            var service = new CompositeSpinService(composite, new MachineData(Tag));
            service.setPlayer(player);
            long before = player.getBalance();

            var result = (CompositeSpinResult)service.spin(Bet, Lines, new SpinOptions());

            // Without a composite side experience only the first machine is active.
            Assert.Equal(Bet * Lines, result.getTotalBet());
            Assert.Equal(before - Bet * Lines + result.winAmount, player.getBalance());
        }

        /// <summary>The composite machine as the machine builds it, with a queued grid for each of its machines.</summary>
        class QueuedGridCompositeSpinService : CompositeSpinService
        {
            /// <summary>
            /// Holds each sub-service in the order getSpinService is called. The tests index it the
            /// same way as serviceToResultDict keys.
            /// </summary>
            public readonly List<QueuedGridSpinService> Machines = new List<QueuedGridSpinService>();

            public QueuedGridCompositeSpinService(MachineSettings settings, IMachineData machineData) : base(settings, machineData) { }

            /// <summary>
            /// Overrides the composite's factory so that each of its machines is a queued-grid
            /// service the test can feed boards to.
            /// </summary>
            public override ISpinService getSpinService(MachineSettings settings, IMachineData data)
            {
                var machine = new QueuedGridSpinService(settings, data);
                Machines.Add(machine);
                return machine;
            }
        }

        [Fact]
        public void ACompositeMachinesLastWinIsTheWinOfTheMachinesThatSpunInItsBonus()
        {
            var machines = new List<MachineSettings>();
            // Five plain machines, of which the bonus below spins two.
            for (int i = 0; i < 5; i++) machines.Add(LoadSettings());
            MachineSettings composite = LoadSettings(s =>
            {
                s.data.machineType = MachineType.COMPOSITE;
                s.data.multipleMachineSettings = machines;
                s.data.sideExperiencesConfiguration.hasWildTunesSideExperience = true;
            });
            // Two bar fills saved and one NORMAL_4 short of the third, which starts the two-machine bonus.
            PlayerPreferencesWriter.SetInt("WildTunesCollectAmount", 47, Tag);
            // These saved values are written under the machine's Tag before the service is built.
            PlayerPreferencesWriter.SetInt("WildTunesNumberOfFills", 2, Tag);
            var service = new QueuedGridCompositeSpinService(composite, new MachineData(Tag));
            service.setPlayer(player);

            service.Machines[0].Grids.Enqueue(Grid("NORMAL_4 NORMAL_5 NORMAL_6 NORMAL_7 NORMAL_8", "NORMAL_5 NORMAL_4 NORMAL_3 NORMAL_2 NORMAL_6", "NORMAL_6 NORMAL_7 NORMAL_8 NORMAL_3 NORMAL_2"));
            // The first spin uses machine 0's queued board.
            service.spin(Bet, Lines, new SpinOptions());
            // Boards are queued only for machines 1 and 3 before the bonus spin. These are the two
            // machines the result dictionary must then name.
            service.Machines[1].Grids.Enqueue(AllOf("NORMAL_1"));
            service.Machines[3].Grids.Enqueue(AllOf("NORMAL_1"));
            var bonus = (CompositeSpinResult)service.spin(Bet, Lines, new SpinOptions());

            Assert.Equal(new[] { 1, 3 }, bonus.serviceToResultDict.Keys);
            // Machine 1 showed the all-NORMAL_1 board, so its win is above zero.
            Assert.True(bonus.serviceToResultDict[1].winAmount > 0);
            // The gamble offer reads this: the win of the machines that spun in the bonus.
            Assert.Equal(bonus.serviceToResultDict[1].winAmount + bonus.serviceToResultDict[3].winAmount, service.LastWinAmount);
        }

        /// <summary>No table type pays one path twice: each of its lines is a different path.</summary>
        [Fact]
        public void EveryTableTypesLinesAreDistinctPaths()
        {
            // Checks every value of the table-type enum.
            foreach (MachineTableType tableType in System.Enum.GetValues(typeof(MachineTableType)))
            {
                var paths = new HashSet<string>();
                foreach (Vector2[] line in new LineDefinitions(tableType).lines)
                {
                    // Each line is keyed by its sequence of row coordinates, so two lines with the
                    // same rows would collide. HashSet.Add returns false on a duplicate, and the
                    // message names the table type and how many lines came before it.
                    Assert.True(paths.Add(string.Join(" ", System.Array.ConvertAll(line, cell => cell.y))), tableType + ": " + paths.Count);
                }
            }
        }

        [Fact]
        public void AQuickHitPoolGrowsWithTheBetsPaysWhenWonAndIsKept()
        {
            MachineSettings settings = LoadSettings(s =>
            {
                // One quick-hit tier for three matches, whose minimum bet of 720 equals the bet
                // used below.
                s.data.jackpotConfiguration.hasQuickHitJackpot = true;
                s.data.jackpotConfiguration.quickHitJackpotConfig = new QuickHitJackpotConfiguration();
                s.data.jackpotConfiguration.quickHitJackpotConfig.quickHitJackpots = new[]
                {
                    new QuickHitJackpotParams { jackpotType = eJackpotType.QUICK_HIT_JACKPOT_3, initialJackpot = 1000, minimumBet = 720, numOfMatches = 3 },
                };
                // Three or more quick-hit symbols pay the pool as it is.
                s.payTableData.data[11] = new SymbolPayData(OddsData.SYMBOLS.JACKPOT, new[] { 0, 0, 2, 2, 2, 0 }, PayTableValue.PayTableValueType.NUMOFMATCHES);
            });
            // The player's quick-hit pools are seeded from the settings, here starting at 1000.
            player.setInitialQuickHitJackpots(settings);
            var service = CreateSpinService(settings);

            // A stake of 25 lines x 720 adds 1% (180) to the pools, an eighteenth of it (10) to the three-symbol pool.
            service.Grids.Enqueue(AllOf("NORMAL_2"));
            service.spin(720, Lines, new SpinOptions());
            Assert.Equal(1010, player.quickHitJackpotThree);

            service.Grids.Enqueue(Grid("JACKPOT NORMAL_2 JACKPOT NORMAL_3 JACKPOT", "NORMAL_4 NORMAL_5 NORMAL_6 NORMAL_7 NORMAL_8", "NORMAL_5 NORMAL_4 NORMAL_3 NORMAL_2 NORMAL_6"));
            long before = player.getBalance();
            // This spin adds another 10 before the win, so the payout is 1010 + 10 = 1020.
            ISpinResult won = service.spin(720, Lines, new SpinOptions());
            Assert.True(won.hasJackpot);
            Assert.Equal(eJackpotType.QUICK_HIT_JACKPOT_3, won.jackpotType);
            Assert.Equal(1020, won.jackpotWin);
            Assert.Equal(before - 720 * Lines + won.winAmount, player.getBalance());
            // After paying, the pool returns to its initial 1000.
            Assert.Equal(1000, player.quickHitJackpotThree);

            // The pool is saved for the machine: a new session finds it.
            var nextSession = new Player();
            // A new Player reads the quick-hit data saved under this machine's Tag and finds the
            // pool reset to 1000.
            nextSession.loadQuickHitData(Tag);
            Assert.Equal(1000, nextSession.quickHitJackpotThree);
        }
    }
}
