using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Tests
{
    /// <summary>
    /// Base of the tests that spin the shipped romancingthenileslots machine through its spin service,
    /// as the machine builds it, with a queued grid in place of the drawn one.
    /// </summary>
    public abstract class SpinTest : EngineTest
    {
        protected const string Tag = "romancingthenileslots";
        protected const long Bet = 10;
        protected const int Lines = 25;

        /// <summary>The machine's spin service; a queued grid replaces the drawn one (the draw still runs).</summary>
        protected class QueuedGridSpinService : SpinService
        {
            public readonly Queue<string[][]> Grids = new Queue<string[][]>();

            public QueuedGridSpinService(MachineSettings settings, IMachineData machineData) : base(settings, machineData) { }

            public override ResultSet getResultSet(int columns, int rows, List<OddsData> odds)
            {
                ResultSet result = base.getResultSet(columns, rows, odds);
                if (Grids.Count > 0)
                {
                    result.setActualAndVisibleSymbols(Grids.Dequeue());
                }
                return result;
            }

            public T Experience<T>() where T : class, ISideExperience
            {
                return sideExperiences.Find(e => e is T) as T;
            }

            public ISpinResult Spin(params string[] rows)
            {
                Grids.Enqueue(Grid(rows));
                return spin(Bet, Lines, new SpinOptions());
            }
        }

        protected readonly Player player;

        protected SpinTest()
        {
            new GameObject("GameConfig").AddComponent<GameConfig>();
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            player = new Player();
            player.addBalance(1000000 - player.getBalance());
            // As AppEnvironment does once the player is known.
            AnalyticsManager.sharedManager().setPlayer(player);
        }

        /// <summary>The machine's settings prefab: its MachineSettings.xml, and the pay table the prefab carries.</summary>
        protected static MachineSettings LoadSettings(Action<MachineSettings> change = null)
        {
            var prefab = new GameObject(MachineSettings.PREFAB_NAME);
            prefab.SetActive(false);
            var settings = prefab.AddComponent<MachineSettings>();
            settings.MACHINE_TAG = Tag;
            settings.Deserialize();
            // Three, four and five NORMAL_1 on a line pay 5, 20 and 100 times the bet.
            settings.payTableData.data[0] = new SymbolPayData(OddsData.SYMBOLS.NORMAL_1, new[] { 0, 0, 5, 20, 100, 0 }, PayTableValue.PayTableValueType.BET_MULTIPLIER);
            if (change != null)
            {
                change(settings);
            }
            prefab.SetActive(true);
            return settings;
        }

        protected QueuedGridSpinService CreateSpinService(MachineSettings settings)
        {
            var service = new QueuedGridSpinService(settings, new MachineData(Tag));
            service.setPlayer(player);
            return service;
        }

        /// <summary>A 5-reel grid from its rows, each row the reels' symbol names apart by spaces.</summary>
        protected internal static string[][] Grid(params string[] rows)
        {
            var grid = new string[5][];
            for (int reel = 0; reel < 5; reel++)
            {
                grid[reel] = new string[rows.Length];
                for (int row = 0; row < rows.Length; row++)
                {
                    grid[reel][row] = rows[row].Split(' ')[reel];
                }
            }
            return grid;
        }
    }
}
