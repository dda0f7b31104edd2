using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share the engine's static state (the scene, Time, PlayerPrefs), as one Unity player does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelriRia.Tests
{
    /// <summary>Base of the tests: a fresh scene and an empty PlayerPrefs folder for each test.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "melriria-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("MELRIRIA_DATA_PATH", DataPath);
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }
    }
}
