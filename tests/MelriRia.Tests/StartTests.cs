using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void TheBootSceneAwakesAndRunsFrames()
        {
            var scene = UnityPlayer.Program.Boot();
            EngineLoop.Run(5);
            Assert.True(Time.time > 0f);
            Assert.NotNull(GameObject.Find("GameConfig"));
        }
    }
}
