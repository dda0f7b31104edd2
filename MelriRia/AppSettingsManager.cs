using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The game's tunable rules that the server may change: the leveling curve and rewards, which
	/// bets each level unlocks, the premium bets, the minimal bet per level and the balance tiers.
	/// Until the server has answered, the values below are used. An answer is applied only while
	/// ShouldUpdate is set (the lobby clears it when it closes, so a running machine keeps the rules
	/// it opened with), and only the fields it holds replace the current ones.
	///
	/// HOST, the server's address that ServerRequest posts to, comes from the MELRIRIA_SERVER_HOST
	/// environment variable, or else is the local game server on MELRIRIA_SERVER_PORT (default
	/// DEFAULT_SERVER_PORT) of this machine.
	/// </summary>
	public class AppSettingsManager
	{
		public const string SERVER_HOST_VARIABLE = "MELRIRIA_SERVER_HOST";
		public const string SERVER_PORT_VARIABLE = "MELRIRIA_SERVER_PORT";
		public const int DEFAULT_SERVER_PORT = 5088;

		private const string APP_SETTINGS_URL = "getappsettings.php";

		private static AppSettingsManager s_Instance;

		public static AppSettingsManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					Init();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// Makes the instance with the default rules; a second call starts again from the defaults.
		/// </summary>
		public static void Init()
		{
			s_Instance = new AppSettingsManager();
		}

		public string HOST { get; private set; }

		public bool ShouldUpdate { get; set; }

		/// <summary>True once an answer of the server has been applied.</summary>
		public bool wereAppSettingsFetched { get; private set; }

		/// <summary>
		/// Set by a stage that has already shown the tier system: the server's tier settings then
		/// take effect from the next session instead of at once.
		/// </summary>
		public bool setTierForNextSession { get; set; }

		public int LevelUpBaseNeededScoreFactor { get; private set; }
		public int MultiplierOfBaseScoreFactorForLeveling { get; private set; }
		public int LevelUpNeededScorePow { get; private set; }
		public int LevelUpBaseReward { get; private set; }
		public int LevelUpRewardRise { get; private set; }
		public int LevelUpRewardDivider { get; private set; }
		public float LevelUpPremiumCoinFactor { get; private set; }
		public float TierFirstTimeBonus { get; private set; }

		/// <summary>(level, bet) pairs sorted by level: each bet is unlocked from its level on.</summary>
		public List<KeyValuePair<int, int>> CompleteBetUnlockSortedDictionary { get; private set; }

		public List<int> CompletePremiumBetList { get; private set; }

		/// <summary>(highest level, minimal bet) pairs sorted by level.</summary>
		public List<KeyValuePair<int, int>> MinimalBetPerLevelDictionary { get; private set; }

		public List<BalanceTierDefinitions> BalanceTiersDefinitionsList { get; private set; }

		/// <summary>(tier, reward) pairs: the coins given on reaching each tier.</summary>
		public List<KeyValuePair<int, long>> BalanceTierUpDefinitionsList { get; private set; }

		private bool m_IsFetching;

		private AppSettingsManager()
		{
			HOST = readServerHost();
			ShouldUpdate = true;

			LevelUpBaseNeededScoreFactor = 1000;
			MultiplierOfBaseScoreFactorForLeveling = Mathf.RoundToInt(GameConfig.data != null ? GameConfig.data.MULTIPLIER_OF_BASE_SCORE_FACTOR_FOR_LEVELING : 1f);
			LevelUpNeededScorePow = 2;
			LevelUpBaseReward = 1000;
			LevelUpRewardRise = 100;
			LevelUpRewardDivider = 10;
			LevelUpPremiumCoinFactor = 1f;
			TierFirstTimeBonus = 10f;

			CompleteBetUnlockSortedDictionary = new List<KeyValuePair<int, int>>()
			{
				new KeyValuePair<int, int>(1, 1),
				new KeyValuePair<int, int>(1, 2),
				new KeyValuePair<int, int>(1, 3),
				new KeyValuePair<int, int>(1, 5),
				new KeyValuePair<int, int>(3, 10),
				new KeyValuePair<int, int>(5, 20),
				new KeyValuePair<int, int>(8, 50),
				new KeyValuePair<int, int>(12, 100),
				new KeyValuePair<int, int>(18, 200),
				new KeyValuePair<int, int>(25, 500),
				new KeyValuePair<int, int>(35, 1000)
			};
			CompletePremiumBetList = new List<int>() { 1, 2, 3, 5, 10 };
			MinimalBetPerLevelDictionary = new List<KeyValuePair<int, int>>()
			{
				new KeyValuePair<int, int>(20, 1),
				new KeyValuePair<int, int>(50, 5),
				new KeyValuePair<int, int>(100, 10)
			};
			BalanceTiersDefinitionsList = new List<BalanceTierDefinitions>()
			{
				new BalanceTierDefinitions(0, 0, 100000, 0, 6),
				new BalanceTierDefinitions(1, 100000, 1000000, 3, 8),
				new BalanceTierDefinitions(2, 1000000, 10000000, 5, 9),
				new BalanceTierDefinitions(3, 10000000, -1, 7, 10)
			};
			BalanceTierUpDefinitionsList = new List<KeyValuePair<int, long>>()
			{
				new KeyValuePair<int, long>(1, 10000),
				new KeyValuePair<int, long>(2, 100000),
				new KeyValuePair<int, long>(3, 1000000)
			};
		}

		private static string readServerHost()
		{
			string host = Environment.GetEnvironmentVariable(SERVER_HOST_VARIABLE);
			if (!string.IsNullOrEmpty(host))
			{
				return host;
			}
			int port;
			string portText = Environment.GetEnvironmentVariable(SERVER_PORT_VARIABLE);
			if (string.IsNullOrEmpty(portText) || !int.TryParse(portText, out port))
			{
				port = DEFAULT_SERVER_PORT;
			}
			return "localhost:" + port;
		}

		/// <summary>
		/// Asks the server for the current rules; a request already on its way is not repeated.
		/// </summary>
		public void getModifiersFromServer(Player player)
		{
			if (m_IsFetching)
			{
				return;
			}
			m_IsFetching = true;
			LogManager.sharedManager.Log("AppSettingsManager: asking the server at " + HOST + " for the game's rules");
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest(APP_SETTINGS_URL, (ServerResponse response) =>
			{
				m_IsFetching = false;
				if (!string.IsNullOrEmpty(response.error) || string.IsNullOrEmpty(response.text))
				{
					LogManager.sharedManager.LogWarnning("app settings: no answer " + response.error);
					return;
				}
				if (!ShouldUpdate)
				{
					return;
				}
				applySettings(new JSONObject(response.text), player);
			}, (ServerResponse response) =>
			{
				m_IsFetching = false;
				LogManager.sharedManager.LogWarnning("app settings: request failed " + response.error);
			});
		}

		/// <summary>
		/// Applies the fields the answer holds; a false "success" changes nothing.
		/// </summary>
		public void applySettings(JSONObject settings, Player player)
		{
			if (settings == null || settings.type != JSONObject.Type.OBJECT)
			{
				return;
			}
			if (settings.hasFieldOfType("success", JSONObject.Type.BOOL) && !settings.GetField("success").b)
			{
				return;
			}

			LevelUpBaseNeededScoreFactor = readInt(settings, "levelUpBaseNeededScoreFactor", LevelUpBaseNeededScoreFactor);
			MultiplierOfBaseScoreFactorForLeveling = readInt(settings, "multiplierOfBaseScoreFactorForLeveling", MultiplierOfBaseScoreFactorForLeveling);
			LevelUpNeededScorePow = readInt(settings, "levelUpNeededScorePow", LevelUpNeededScorePow);
			LevelUpBaseReward = readInt(settings, "levelUpBaseReward", LevelUpBaseReward);
			LevelUpRewardRise = readInt(settings, "levelUpRewardRise", LevelUpRewardRise);
			LevelUpRewardDivider = readInt(settings, "levelUpRewardDivider", LevelUpRewardDivider);
			if (settings.hasFieldOfType("levelUpPremiumCoinFactor", JSONObject.Type.NUMBER))
			{
				LevelUpPremiumCoinFactor = settings.GetField("levelUpPremiumCoinFactor").f;
			}
			if (settings.hasFieldOfType("tierFirstTimeBonus", JSONObject.Type.NUMBER))
			{
				TierFirstTimeBonus = settings.GetField("tierFirstTimeBonus").f;
			}

			if (settings.hasFieldOfType("betUnlocks", JSONObject.Type.ARRAY))
			{
				CompleteBetUnlockSortedDictionary = readPairs(settings.GetField("betUnlocks"), "level", "bet");
			}
			if (settings.hasFieldOfType("minimalBetPerLevel", JSONObject.Type.ARRAY))
			{
				MinimalBetPerLevelDictionary = readPairs(settings.GetField("minimalBetPerLevel"), "level", "bet");
			}
			if (settings.hasFieldOfType("premiumBets", JSONObject.Type.ARRAY))
			{
				List<int> bets = new List<int>();
				foreach (JSONObject bet in settings.GetField("premiumBets").list)
				{
					if (bet.type == JSONObject.Type.NUMBER)
					{
						bets.Add((int)bet.n);
					}
				}
				bets.Sort();
				CompletePremiumBetList = bets;
			}
			if (settings.hasFieldOfType("balanceTiers", JSONObject.Type.ARRAY))
			{
				List<BalanceTierDefinitions> tiers = new List<BalanceTierDefinitions>();
				foreach (JSONObject tier in settings.GetField("balanceTiers").list)
				{
					tiers.Add(new BalanceTierDefinitions(readInt(tier, "tier", tiers.Count), readLong(tier, "minBalance", 0), readLong(tier, "maxBalance", -1),
						readInt(tier, "minBetIndex", 0), readInt(tier, "maxBetIndex", 0)));
				}
				BalanceTiersDefinitionsList = tiers;
			}
			if (settings.hasFieldOfType("balanceTierUpRewards", JSONObject.Type.ARRAY))
			{
				List<KeyValuePair<int, long>> rewards = new List<KeyValuePair<int, long>>();
				foreach (JSONObject reward in settings.GetField("balanceTierUpRewards").list)
				{
					rewards.Add(new KeyValuePair<int, long>(readInt(reward, "tier", 0), readLong(reward, "reward", 0)));
				}
				BalanceTierUpDefinitionsList = rewards;
			}

			if (settings.hasFieldOfType("tierSystem", JSONObject.Type.OBJECT) && player != null)
			{
				JSONObject tierSystem = settings.GetField("tierSystem");
				if (tierSystem.hasFieldOfType("enabled", JSONObject.Type.BOOL))
				{
					bool enabled = tierSystem.GetField("enabled").b;
					if (setTierForNextSession)
						player.setTierStateForNextSession(enabled);
					else
						player.setBalanceTierSystemState(enabled);
				}
				if (tierSystem.hasFieldOfType("premiumPercentage", JSONObject.Type.NUMBER))
				{
					float percentage = tierSystem.GetField("premiumPercentage").f;
					if (setTierForNextSession)
						player.setBalanceTierSystemPremiumPercentageNextSession(percentage);
					else
						player.setBalanceTierSystemPremiumPercentage(percentage);
				}
			}

			wereAppSettingsFetched = true;
		}

		private static int readInt(JSONObject json, string field, int fallback)
		{
			return json.hasFieldOfType(field, JSONObject.Type.NUMBER) ? (int)json.GetField(field).n : fallback;
		}

		private static long readLong(JSONObject json, string field, long fallback)
		{
			return json.hasFieldOfType(field, JSONObject.Type.NUMBER) ? (long)json.GetField(field).n : fallback;
		}

		/// <summary>
		/// Pairs of two number fields, sorted by the first (a stable sort, so equal levels keep the
		/// server's order).
		/// </summary>
		private static List<KeyValuePair<int, int>> readPairs(JSONObject array, string keyField, string valueField)
		{
			List<KeyValuePair<int, int>> pairs = new List<KeyValuePair<int, int>>();
			foreach (JSONObject entry in array.list)
			{
				if (entry.hasFieldOfType(keyField, JSONObject.Type.NUMBER) && entry.hasFieldOfType(valueField, JSONObject.Type.NUMBER))
				{
					pairs.Add(new KeyValuePair<int, int>((int)entry.GetField(keyField).n, (int)entry.GetField(valueField).n));
				}
			}
			List<KeyValuePair<int, int>> sorted = new List<KeyValuePair<int, int>>();
			foreach (KeyValuePair<int, int> pair in pairs)
			{
				int at = sorted.FindLastIndex(x => x.Key <= pair.Key) + 1;
				sorted.Insert(at, pair);
			}
			return sorted;
		}
	}
}
