using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
	/// <summary>The application start, the player's rules and the daily collect timers.</summary>
	public class AppTests : EngineTest
	{
		// A GameConfig as the boot scene holds it, before it wakes up.
		static GameConfig MakeConfig(Action<GameConfig> setup = null)
		{
			GameObject go = new GameObject("GameConfig");
			go.SetActive(false);
			GameConfig config = go.AddComponent<GameConfig>();
			config.AssetBundles.Add(new AssetBundleConfiguration { name = "connectionstage", assetBundleType = AssetBundleType.Lobby });
			config.collectHourDuration = 1f;
			if (setup != null) setup(config);
			go.SetActive(true);
			return config;
		}

		[Fact]
		public void StartAdoptsTheSceneStageSetsTheCollectTimersAndSavesThePlayer()
		{
			UnityPlayer.Program.Boot();
			EngineLoop.Run(5);

			AppEnvironment app = AppEnvironment.instance;
			Assert.NotNull(app);
			Assert.Equal("connectionstage", app.getStageName());
			Assert.NotNull(app.transform.Find("collectComponent"));
			Assert.NotNull(app.transform.Find("coinStoreCollectComponent"));
			Assert.True(app.canCollect()); // a new player may collect at once
			Assert.True(PlayerPreferencesWriter.HasKey(GameData.DEVICE_ID_ENTRY_TAG));
		}

		/// <summary>The stage the connection stage opens next (the lobby's place), as a prefab holds it.</summary>
		class NextStage : AbstractStage
		{
			public override void setPlayer(Player player) { }
			public override string getStageName() { return "lobby"; }
		}

		// The start's scene holds the sound manager's second source (the level-up sound, a bonus's
		// music) and the stages' requirements that a change of stage reads.
		[Fact]
		public void TheStartsSceneHoldsTheSecondSoundSourceAndTheStagesRequirements()
		{
			GameObject prefabs = new GameObject("prefabs");
			prefabs.SetActive(false);
			GameObject lobby = new GameObject("stage");
			lobby.transform.parent = prefabs.transform;
			lobby.AddComponent<NextStage>();
			Resources.Registered["lobby/stage"] = lobby;
			UnityPlayer.Program.Boot();
			EngineLoop.Run(5);

			SoundManager.sharedManager().playLevelUpSound("lobby");
			Assert.NotSame(SoundManager.sharedManager().GetComponent<AudioSource>(), SoundManager.sharedManager().secondarySource);
			// As the connection stage does once the server accepts the login.
			AppEnvironment.instance.ReplaceStage("lobby", StageOpenTriggerType.OnApplicationLaunch);
			Assert.Equal("lobby", AppEnvironment.instance.getStageName());
		}

		[Fact]
		public void PlayerBalanceLevelAndExperienceAreKeptAcrossStarts()
		{
			MakeConfig(c => c.startingBalance = 500);
			Player player = new Player();
			Assert.Equal(1000, player.getBalance()); // the starting balance is clamped into 1000..10000
			int changes = 0;
			player.onBalanceChanged += () => changes++;

			player.addBalance(-5000);
			Assert.Equal(0, player.getBalance()); // never below zero
			Assert.Equal(1, changes);

			double needed = LevelComponent.getLevelUpNeededScore(1);
			player.addScore((long)needed - 1);
			player.levelUp();
			Assert.Equal(1, player.getLevel()); // one short of the needed score
			player.addScore(1 + (long)needed * 3);
			player.levelUp();
			Assert.Equal(2, player.getLevel()); // one level at most, and the surplus is dropped
			Assert.Equal(0, player.getScore());
			player.addBalance(250);

			EngineLoop.Reset(); // a new start reads PlayerPrefs afresh
			MakeConfig();
			Player again = new Player();
			Assert.Equal(2, again.getLevel());
			Assert.Equal(250, again.getBalance());
			Assert.Equal(player.getDeviceId(), again.getDeviceId());
		}

		// The saves of an updated app keep the version last played, so the lobby still sees the
		// update (the what's-new screen, the new popular list) until it records the new version.
		[Fact]
		public void AnUpdateIsSeenUntilTheLobbyRecordsTheNewVersion()
		{
			MakeConfig();
			PlayerPreferencesWriter.SetString(GameData.LAST_PLAYED_APP_VERSION, "1.0");
			PlayerPreferencesWriter.Save();
			new Player().addBalance(100);

			EngineLoop.Reset();
			MakeConfig();
			Player player = new Player();
			Assert.Equal("1.0", player.getLastPlayedVersion());
			player.updateLastPlayedVersion();

			EngineLoop.Reset();
			MakeConfig();
			Assert.Equal(GameConfig.data.APP_VERSION, new Player().getLastPlayedVersion());
		}

		// The exit dialog over a rate prompt: time runs again only when every pauser has let go;
		// a repeated pause or an unknown id changes nothing.
		[Fact]
		public void GameStaysPausedUntilEveryPauserLetsGo()
		{
			typeof(PauseManager).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, Activator.CreateInstance(typeof(PauseManager), true));
			PauseManager pause = PauseManager.sharedManager();
			int pauses = 0, resumes = 0;
			pause.OnPause += () => pauses++;
			pause.OnUnPause += () => resumes++;

			pause.Pause(PauseManager.PAUSE_CALLER_UNIRATE);
			pause.Pause(PauseManager.PAUSE_CALLER_ONEXIT);
			pause.Pause(PauseManager.PAUSE_CALLER_ONEXIT);
			pause.UnPause(PauseManager.PAUSE_CALLER_ONEXIT);
			pause.UnPause("unknown");
			Assert.True(pause.isPaused);
			Assert.Equal(0f, Time.timeScale);

			pause.UnPause(PauseManager.PAUSE_CALLER_UNIRATE);
			Assert.False(pause.isPaused);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, pauses);
			Assert.Equal(1, resumes);
		}

		[Fact]
		public void CollectTimerCountsDownAndOpens()
		{
			MakeConfig();
			CollectComponent collect = new GameObject("collect").AddComponent<CollectComponent>();
			collect.setComponentType(eCollectComponentType.REGULAR_COLLECT);
			string label = null;
			bool open = true;
			collect.onCollectChange += (text, canCollect) => { label = text; open = canCollect; };

			collect.setNextCollectDate(collect.makeNextCollectDate());
			Assert.False(open);
			Assert.False(collect.canCollect());
			Assert.Matches("^(01:00:00|00:59:59)$", label);

			collect.setNextCollectDate(DateTime.Now.AddSeconds(-1));
			EngineLoop.Step();
			Assert.True(open);
			Assert.Equal(CollectComponent.COLLECT_LABEL, label);
			Assert.Equal(500 + 20 * 9, collect.getCollectBonus(10));
		}

		[Fact]
		public void EveryNthCollectPaysTheMultipliedBonusThenTheCountStartsAgain()
		{
			MakeConfig(c =>
			{
				c.hasCollectComponentBonus = true;
				c.collectComponentBonusIsMultiplier = true;
				c.numberOfCollectsRequiredForBonus = 2;
			});
			CollectComponent collect = new GameObject("collect").AddComponent<CollectComponent>();
			collect.setComponentType(eCollectComponentType.REGULAR_COLLECT);

			Assert.Equal(500, collect.getCollectBonus(1));
			collect.makeNextCollectDate();
			Assert.Equal(1000, collect.getCollectBonus(1));
			collect.makeNextCollectDate();
			Assert.Equal(2, collect.getCollectProgression());
			Assert.Equal(500, collect.getCollectBonus(1));
			collect.makeNextCollectDate();
			Assert.Equal(1, collect.getCollectProgression());
		}
	}
}
