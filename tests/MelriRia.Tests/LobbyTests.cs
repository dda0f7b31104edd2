using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    public class LobbyTests : EngineTest
    {
        // Job 4: the sound switch is kept in the player's preferences and applied to the volume
        // when the settings are read again.
        [Fact]
        public void MuteSwitchIsKeptInThePreferencesAndAppliedOnTheNextStart()
        {
            GameSettingsManager.instance = null;
            GameSettingsManager settings = GameSettingsManager.sharedManager();
            Assert.False(settings.getMuteSetting());
            Assert.Equal(1f, AudioListener.volume);

            settings.toggleMute();
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(1, PlayerPreferencesWriter.GetInt(SettingsData.MUTE_SETTING_TAG));

            GameSettingsManager.instance = null;
            AudioListener.volume = 1f;
            GameSettingsManager reloaded = GameSettingsManager.sharedManager();
            Assert.True(reloaded.getMuteSetting());
            Assert.Equal(0f, AudioListener.volume);

            reloaded.toggleMute();
            Assert.Equal(1f, AudioListener.volume);
            Assert.Equal(0, PlayerPreferencesWriter.GetInt(SettingsData.MUTE_SETTING_TAG));
            GameSettingsManager.instance = null;
        }
    }
}
