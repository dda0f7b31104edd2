using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using MelriRia.Bonuses;
using UnityEngine;
using TMPro;
using Xunit;

namespace MelriRia.Tests
{
    public class BonusTests : EngineTest
    {
        private static int SumOfValues(List<BonusResultEntry> strip)
        {
            return strip.Where(e => e.EntryType == BonusEntryType.DecimalValue).Sum(e => (int)e.EntryValue);
        }

        // A pick bonus (cat, discus, balloons, lucky rainbows...) asks the factory for the limited
        // length generator and gets its win split into at most maxStripLength picks of whole
        // denominations that add up to the win.
        [Fact]
        public void LimitedLengthGeneratorFromTheFactorySplitsTheWinIntoWholeDenominations()
        {
            for (int i = 0; i < 30; i++)
            {
                var generator = (LimitedLengthBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                    BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLength);
                List<BonusResultEntry> strip = generator.GenerateBonusResults(500, 5, 25);
                Assert.InRange(strip.Count, 1, 5);
                Assert.All(strip, e => Assert.True((int)e.EntryValue >= 25 && (int)e.EntryValue % 25 == 0));
                Assert.Equal(500, SumOfValues(strip));
            }
        }

        // Mythology (4 cloud rows) and money jar (3 jars) read the strip front to back: fewer
        // entries than picks means a losing pick, a full run is followed by the completion reward.
        [Fact]
        public void CompletionRewardStripIsShortOrFullPlusTheReward()
        {
            for (int i = 0; i < 40; i++)
            {
                List<BonusResultEntry> strip = new LimitedLengthBonusResultsGeneratorWithCompletionReward().GenerateBonusResults(400, 4, 25);
                Assert.Contains(strip.Count, new[] { 1, 2, 3, 5 });
                Assert.Equal(400, SumOfValues(strip));
            }
            // A win of two units cannot fill every pick plus the reward.
            List<BonusResultEntry> small = new LimitedLengthBonusResultsGeneratorWithCompletionReward().GenerateBonusResults(50, 4, 25);
            Assert.InRange(small.Count, 1, 2);
            Assert.Equal(50, SumOfValues(small));
        }

        // Treasure hunt and Robinson Crusoe: items are drawn at most once per round and an AGAIN
        // marker (read back as UnlimitedLengthEnum) starts the next round.
        [Fact]
        public void InventoryStripUsesEachItemOncePerRoundUntilTheWinIsReached()
        {
            var generator = (UnlimitedLengthWithInventoryBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                BonusResultsGeneratorFactory.BonusResultsGeneratorType.UnlimitedLengthWithInventory);
            for (int i = 0; i < 20; i++)
            {
                List<BonusResultEntry> strip = generator.GenerateBonusResult(325, new List<int> { 25, 50, 100 });
                Assert.Equal(325, SumOfValues(strip));
                var round = new List<int>();
                foreach (BonusResultEntry entry in strip)
                {
                    if (entry.EntryType == BonusEntryType.EnumValue)
                    {
                        Assert.Equal(UnlimitedLengthEnum.AGAIN, (UnlimitedLengthEnum)entry.EntryValue);
                        round.Clear();
                        continue;
                    }
                    Assert.DoesNotContain((int)entry.EntryValue, round);
                    round.Add((int)entry.EntryValue);
                }
            }
        }

        // Bucket filling (rings in boxes): the bucket the score falls in is filled to its
        // capacity, every other bucket stays short of it.
        [Fact]
        public void BucketFillingFillsOnlyTheBucketOfTheScore()
        {
            var generator = (LimitedLengthBucketFillingBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithBucketFilling);
            var sizes = new List<int> { 3, 3, 3 };
            var ratios = new List<int> { 1, 1, 1 };
            foreach (var (score, bucket) in new[] { (100, 0), (300, 1), (600, 2) })
            {
                List<BonusResultEntry> strip = generator.GenerateBonusResults(score, 8, sizes, ratios);
                for (int b = 0; b < sizes.Count; b++)
                {
                    int count = strip.Count(e => (int)e.EntryValue == b);
                    if (b == bucket) Assert.Equal(3, count); else Assert.InRange(count, 0, 2);
                }
            }
            Assert.Equal(new List<int> { 3, 3, 3 }, sizes);
        }

        // Fortune cookies (levels generator, 11 picks of 25): with a LEVEL_UP the values are sorted
        // low before it and high after it, then each side is shuffled, its last entry included, so
        // the last cookie is not always the biggest.
        [Fact]
        public void LevelsStripShufflesEachSideOfTheLevelUpToItsLastEntry()
        {
            int withLevelUp = 0, lastNotBiggest = 0;
            for (int i = 0; i < 200; i++)
            {
                var generator = (LimitedLengthWithLevelsBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                    BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithLevels);
                List<BonusResultEntry> strip = generator.GenerateBonusResults(1000, 11, 25);
                int levelUp = strip.FindIndex(e => e.EntryType == BonusEntryType.EnumValue);
                if (levelUp < 0 || strip.Count - levelUp < 3) continue;
                withLevelUp++;
                List<int> high = strip.Skip(levelUp + 1).Select(e => (int)e.EntryValue).ToList();
                Assert.True(strip.Take(levelUp).All(e => (int)e.EntryValue <= high.Min()));
                if (high.Last() < high.Max()) lastNotBiggest++;
            }
            Assert.True(withLevelUp > 20);
            Assert.True(lastNotBiggest > 0);
        }

        // However long the strip, no more than m_LevelItemsAmount - 1 (5) values follow the LEVEL_UP.
        [Fact]
        public void LevelsStripOfAnyLengthLeavesAtMostFiveValuesAfterTheLevelUp()
        {
            var generator = (LimitedLengthWithLevelsBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithLevels);
            for (int i = 0; i < 300; i++)
            {
                List<BonusResultEntry> strip = generator.GenerateBonusResults(5000, 20, 25);
                int levelUp = strip.FindIndex(e => e.EntryType == BonusEntryType.EnumValue);
                Assert.True(levelUp < 0 || strip.Count - levelUp - 1 <= 5, string.Join(",", strip.Select(e => e.EntryValue)));
            }
        }

        // The levels generator trims rounded-up shares one denominator at a time until the values
        // sum to the win, so a fortune-cookie bonus shows as its score the win it pays.
        [Fact]
        public void LevelsStripValuesSumToTheWin()
        {
            var generator = (LimitedLengthWithLevelsBonusResultsGenerator)BonusResultsGeneratorFactory.GetResultsGenerator(
                BonusResultsGeneratorFactory.BonusResultsGeneratorType.LimitedLengthWithLevels);
            foreach (var (win, maxStripLength, denominator) in new[] { (250, 11, 25), (900, 11, 25), (1500, 8, 50) })
            {
                for (int i = 0; i < 3000; i++)
                {
                    List<BonusResultEntry> strip = generator.GenerateBonusResults(win, maxStripLength, denominator);
                    Assert.Equal(win, strip.Where(e => e.EntryType == BonusEntryType.DecimalValue).Sum(e => (int)e.EntryValue));
                }
            }
        }

        private static VideoPokerHand Hand(params (eCardsSuit, eCardValue)[] cards)
        {
            return new VideoPokerHand(cards.Select(c => new VideoPokerCard(c.Item1, c.Item2)).ToArray());
        }

        // Video poker scores deuces wild hands by the card values' numbers (ace 1 and 14 for
        // straights, jack to king 11 to 13) and marks the cards that win.
        [Fact]
        public void VideoPokerRanksDeucesWildHands()
        {
            var S = eCardsSuit.SPADES; var H = eCardsSuit.HEARTS;
            Assert.Equal(ePokerResult.POKER_RESULT_ROYALFLUSH,
                Hand((S, eCardValue.TEN), (S, eCardValue.JACK), (S, eCardValue.QUEEN), (S, eCardValue.KING), (S, eCardValue.ACE)).findPokerMatches());
            Assert.Equal(ePokerResult.POKER_RESULT_WILDROYALFLUSH,
                Hand((S, eCardValue.TEN), (H, eCardValue.TWO_WILD), (S, eCardValue.QUEEN), (S, eCardValue.KING), (S, eCardValue.ACE)).findPokerMatches());
            // The wild also fills the ace of a royal run rather than the nine of a lower straight.
            Assert.Equal(ePokerResult.POKER_RESULT_WILDROYALFLUSH,
                Hand((S, eCardValue.TEN), (S, eCardValue.JACK), (S, eCardValue.QUEEN), (S, eCardValue.KING), (H, eCardValue.TWO_WILD)).findPokerMatches());
            Assert.Equal(ePokerResult.POKER_RESULT_STRAIGHT,
                Hand((S, eCardValue.ACE), (H, eCardValue.TWO), (S, eCardValue.THREE), (H, eCardValue.FOUR), (S, eCardValue.FIVE)).findPokerMatches());
            Assert.Equal(ePokerResult.POKER_RESULT_FOURDUCES,
                Hand((S, eCardValue.TWO_WILD), (H, eCardValue.TWO_WILD), (S, eCardValue.TWO_WILD), (H, eCardValue.TWO_WILD), (S, eCardValue.NINE)).findPokerMatches());

            VideoPokerHand kings = Hand((S, eCardValue.KING), (H, eCardValue.THREE), (H, eCardValue.KING), (S, eCardValue.SEVEN), (H, eCardValue.NINE));
            Assert.Equal(ePokerResult.POKER_RESULT_JACKORHIGHER, kings.findPokerMatches());
            Assert.Equal(new[] { true, false, true, false, false }, kings.WininngCards);
            Assert.Equal(ePokerResult.POKER_RESULT_NONE,
                Hand((S, eCardValue.TEN), (H, eCardValue.TEN), (S, eCardValue.THREE), (H, eCardValue.SEVEN), (S, eCardValue.NINE)).findPokerMatches());
        }

        // A fixed-option machine draws its bonus from the roulette wheel: the score is the slice
        // the data tells the wheel to stop on, and Reset clears the draw before the next spin.
        [Fact]
        public void RouletteBonusScoreMatchesTheSliceItReports()
        {
            var generator = new FixedOptionBonusScoreGenerator(FixedOptionBonusType.Roullette);
            int score = generator.GenerateBonusScore();
            var data = (RoulletteScoreGenerator.RouletteResultData)generator.getBonusResultData();
            Assert.Equal(RoulletteScoreGenerator.SLICE_SCORES[data.sliceIndex], score);
            Assert.Equal(data.sliceIndex.ToString(), generator.getBonusReportParameters()["roulette_slice"]);
            generator.Reset();
            Assert.Null(generator.getBonusResultData());
        }
    }

    /// <summary>
    /// Each bonus game played through its own scripts: the game is built as its prefab would be
    /// (serialized fields filled with child objects), started as the machine starts it, and the
    /// player's input is given as the game's handlers receive it.
    /// </summary>
    public class BonusGameTests : EngineTest, IDisposable
    {
        readonly List<string> exceptions = new List<string>();
        int? award;

        public BonusGameTests()
        {
            Application.logMessageReceived += OnLog;
            new GameObject("GameConfig").AddComponent<GameConfig>();
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            GameObject sound = new GameObject("SoundManager");
            sound.AddComponent<AudioSource>();
            Wire(sound.AddComponent<SoundManager>());
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
        }

        void OnLog(string text, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) exceptions.Add(text + "\n" + stackTrace);
        }

        public new void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            base.Dispose();
        }

        // ---- building as a prefab would be ----

        static readonly Type[] Drawn = { typeof(tk2dBaseSprite), typeof(tk2dTextMesh), typeof(TMPro.TextMeshPro) };

        static GameObject Obj(Component parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A child object carrying T (and the renderer a drawn thing has).</summary>
        static T Child<T>(Component parent, string name) where T : Component
        {
            return (T)Child(parent.transform, name, typeof(T));
        }

        static Component Child(Transform parent, string name, Type type)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            if (Array.Exists(Drawn, d => d.IsAssignableFrom(type)) && go.GetComponent<Renderer>() == null) go.AddComponent<MeshRenderer>();
            Component made = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
            Renderer renderer = made as Renderer;
            if (renderer != null) renderer.sharedMaterial = new Material((Material)null);
            return made;
        }

        /// <summary>
        /// Fills the script's empty object fields as the prefab's author did: a GameObject field gets
        /// a child of that name, a component field a child carrying that component.
        /// </summary>
        static T Wire<T>(T script) where T : Component
        {
            for (Type t = script.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (!serialized || field.GetValue(script) as UnityEngine.Object) continue;
                    Type type = field.FieldType;
                    if (type == typeof(GameObject)) field.SetValue(script, Obj(script, field.Name));
                    else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component)) field.SetValue(script, Child(script.transform, field.Name, type));
                    else if (type == typeof(Renderer)) field.SetValue(script, Child(script.transform, field.Name, typeof(MeshRenderer)));
                }
            }
            return script;
        }

        /// <summary>The bonus's scene part, wired but not yet woken (Open wakes it).</summary>
        static T Scene<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return Wire(go.AddComponent<T>());
        }

        GameObject assets;

        /// <summary>A prefab carrying T, wired: kept under an inactive holder so it never runs, while its clones wake.</summary>
        T Prefab<T>(string name) where T : Component
        {
            if (assets == null)
            {
                assets = new GameObject("assets");
                assets.SetActive(false);
            }
            GameObject go = new GameObject(name);
            go.transform.SetParent(assets.transform, false);
            if (Array.Exists(Drawn, d => d.IsAssignableFrom(typeof(T)))) go.AddComponent<MeshRenderer>();
            return Wire(go.AddComponent<T>());
        }

        /// <summary>A private serialized field, set as in the prefab.</summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>A message the engine would send (a collision or trigger: physics is not simulated).</summary>
        static void Send(Component to, string message, object value)
        {
            to.gameObject.SendMessage(message, value, SendMessageOptions.RequireReceiver);
        }

        /// <summary>Starts the bonus as the machine does once its prefab is in the scene.</summary>
        T Open<T>(T bonus, int score, int denominator = 25) where T : AbstractBonus
        {
            bonus.gameObject.SetActive(true);
            bonus.SetResourceRequestTag("testslots");
            bonus.SetBonusDenominator(denominator);
            bonus.SetupBonus(null);
            bonus.StartBonus(score, win => award = win);
            return bonus;
        }

        /// <summary>The player's input, given in the frame's Update as the game's own input handlers take it.</summary>
        class Player : MonoBehaviour
        {
            public Action act;

            void Update()
            {
                if (act != null) act();
            }
        }

        /// <summary>Runs frames (a tenth of a second each, the player acting in each) until the bonus pays or the limit is reached.</summary>
        void RunToAward(int seconds = 60, Action eachFrame = null)
        {
            Player player = new GameObject("player").AddComponent<Player>();
            player.act = () => { if (award == null && eachFrame != null) eachFrame(); };
            for (int i = 0; i < seconds * 10 && award == null; i++)
            {
                EngineLoop.Step(0.1f);
            }
        }

        void AssertAward(int expected)
        {
            Assert.True(exceptions.Count == 0, string.Join("\n", exceptions.Distinct().Take(2)));
            Assert.Equal(expected, award);
        }

        // Cat (limited length, up to 5 prizes): each tapped cat reveals the next prize until the
        // prizes run out; the shown score adds up to the win the machine is paid.
        [Fact]
        public void CatBonusPaysThePrizesOfTheTappedCats()
        {
            CatBonus bonus = Scene<CatBonus>("bonus");
            var cats = new List<Cat>();
            for (int i = 0; i < 5; i++) cats.Add(Wire(Child<Cat>(bonus, "cat" + i)));
            Open(bonus, 500);
            EngineLoop.Step();
            foreach (Cat cat in cats)
            {
                if (award == null) cat.catItem.SimulateClick();
                EngineLoop.Run(3, 0.1f);
            }
            RunToAward(10);
            AssertAward(500);
            Assert.Equal(Tools.getNumericFormatString(500), bonus.scoreText.text);
        }

        // Balloons (limited length, at least 15 parts): every tapped balloon pays a part until the
        // parts run out; the next tap is the bomb that ends the round with the win.
        [Fact]
        public void BalloonBonusPaysThePartsUntilTheBomb()
        {
            BalloonBonus bonus = Scene<BalloonBonus>("bonus");
            Balloon balloon = Prefab<Balloon>("balloon");
            balloon.gameObject.AddComponent<MeshRenderer>();
            balloon.gameObject.AddComponent<Rigidbody2D>();
            balloon.gameObject.AddComponent<tk2dSpriteAnimator>();
            bonus.BalloonPrefab = balloon.gameObject;
            bonus.PrizePrefab = Prefab<Prize>("prize").gameObject;
            bonus.PrizePrefab.AddComponent<tk2dSpriteAnimator>();
            GiantBalloon giant = Prefab<GiantBalloon>("giant");
            giant.gameObject.AddComponent<MeshRenderer>();
            giant.gameObject.AddComponent<Rigidbody2D>();
            giant.gameObject.AddComponent<tk2dSpriteAnimator>();
            bonus.GiantBalloonPrefab = giant.gameObject;
            Open(bonus, 400, 5);
            RunToAward(120, () =>
            {
                foreach (Balloon b in bonus.Balloons.ToArray()) if (b) b.PressBalloon();
            });
            AssertAward(400);
            Assert.Equal(Tools.getNumericFormatString(400), bonus.scoreText.text);
        }

        // Cauldron filling (limited length, at least 14 parts): after GO the ingredients fall and
        // each one the cauldron catches (its trigger message) pays the next part; the last part
        // ends the round with the win.
        [Fact]
        public void CauldronBonusPaysTheCaughtIngredients()
        {
            CauldronFillingBonus bonus = Scene<CauldronFillingBonus>("bonus");
            bonus.gameObject.AddComponent<Screen>();
            bonus.maxIngredientsToCollect = 20;
            bonus.ingredientPrefab = Prefab<tk2dSprite>("ingredient").gameObject;
            bonus.ingredientPrefab.AddComponent<CircleCollider2D>();
            bonus.pointsPrefab = Prefab<CauldronFillingPointsScript>("points").gameObject;
            bonus.cauldraonSwitchingLayer.AddComponent<tk2dSprite>();
            bonus.cauldronGlow.AddComponent<ParticleSystem>();
            bonus.cauldron.AddComponent<Dragging>();
            DragLimit limit = bonus.cauldron.AddComponent<DragLimit>();
            limit.leftBound = bonus.leftMostPos;
            limit.rightBound = bonus.rightMostPos;
            CauldronCollisionScript mouth = bonus.cauldron.AddComponent<CauldronCollisionScript>();
            mouth.bonusObject = bonus.gameObject;
            Open(bonus, 500);
            EngineLoop.Step();
            bonus.goButton.SimulateClick();
            RunToAward(60, () =>
            {
                foreach (CircleCollider2D ingredient in UnityEngine.Object.FindObjectsOfType<CircleCollider2D>())
                    Send(mouth, "OnTriggerEnter2D", ingredient);
            });
            AssertAward(500);
            Assert.Equal("500", bonus.scoreTextObject.text);
        }

        // Discus (limited length, at least 14 parts): GO opens the head's mouth, the discs fly out
        // and each one the player hits pays the next part; the last part ends the round.
        [Fact]
        public void DiscusBonusPaysTheHitDiscs()
        {
            DiscusBonus bonus = Scene<DiscusBonus>("bonus");
            bonus.gameObject.AddComponent<Screen>();
            bonus.maxDiscsToExplode = 20;
            Wire(bonus.headObject.AddComponent<HeadController>());
            Wire(bonus.discSpawnerprefab.AddComponent<DiscSpawner>());
            Discus disc = Prefab<Discus>("disc");
            disc.gameObject.AddComponent<Rigidbody>();
            Obj(disc, "mesh");
            bonus.discPrefabs.Add(disc.gameObject);
            bonus.powerBar.powerBarFill = Child<tk2dClippedSprite>(bonus.powerBar, "fill");
            Open(bonus, 500);
            EngineLoop.Step();
            bonus.goButton.Clicked();
            RunToAward(60, () =>
            {
                foreach (Discus flying in UnityEngine.Object.FindObjectsOfType<Discus>()) flying.Clicked();
            });
            AssertAward(500);
            Assert.Equal("500", bonus.scoreTextObject.text);
        }

        // Fortune cookies (limited length with levels): each cracked cookie pays its part, the VIP
        // cookie deals a new row, the END cookie closes the round with the win.
        [Fact]
        public void FortuneCookiesPayTheCrackedCookiesUntilTheEnd()
        {
            FortuneCookies bonus = Scene<FortuneCookies>("bonus");
            bonus.cookieCrunchSound = new AudioClip[1];
            bonus.background.AddComponent<SpriteRenderer>();
            var cookies = new List<Cookie>();
            for (int i = 0; i < 6; i++)
            {
                Cookie cookie = Wire(Child<Cookie>(bonus, "cookie" + i));
                cookie.ribbonSprite.AddComponent<MeshRenderer>();
                cookie.ribbonSprite.AddComponent<tk2dSprite>();
                cookie.cookieButtonImage.AddComponent<tk2dSprite>();
                cookies.Add(cookie);
            }
            Open(bonus, 500);
            RunToAward(60, () =>
            {
                Cookie next = cookies.Find(c => c.cookieButton.enabled);
                if (next != null) next.cookieButton.SimulateClick();
            });
            AssertAward(500);
            Assert.Equal(Tools.getNumericFormatString(500), bonus.scoreText.text);
        }

        // Lucky rainbows (limited length, up to 20 coins): the first rainbow chosen starts the
        // coins; each coin the pot catches pays the next part, the first coin past the parts ends
        // the round with the win.
        [Fact]
        public void LuckyRainbowsPayTheCoinsThePotCatches()
        {
            LuckyRainbowsController bonus = Scene<LuckyRainbowsController>("bonus");
            bonus.gameObject.AddComponent<Screen>();
            tk2dTextMesh scoreText = bonus._scoreAmountTextObject.AddComponent<tk2dTextMesh>();
            bonus._instructionsObject.AddComponent<tk2dTextMesh>();
            GameObject pot = bonus._potObject;
            pot.AddComponent<MeshRenderer>();
            pot.AddComponent<tk2dSprite>();
            BoxCollider2D potCollider = pot.AddComponent<BoxCollider2D>();
            pot.AddComponent<PotScript>();
            for (int i = 0; i < 4; i++)
            {
                bonus._potsPlaceholders.Add(Obj(bonus, "pot" + i));
                RainbowScript rainbow = Child<RainbowScript>(bonus, "rainbow" + i);
                rainbow._rainbowIndex = i;
                bonus._rainbows.Add(rainbow.gameObject);
            }
            GameObject coin = Prefab<Transform>("coin").gameObject;
            Transform coinSprite = Child<CoinScript>(coin.transform, "coinSprite").transform;
            coinSprite.gameObject.AddComponent<MeshRenderer>();
            bonus._slidingCoinPrefab = coin;
            bonus._coinScoreTextPrefab = Prefab<CoinScoreTextScript>("coinScore").gameObject;
            bonus._leprechaunPrefab = Prefab<Transform>("leprechaun").gameObject;
            GameObject ground = new GameObject("ground");
            ground.tag = CoinScript.GROUND_TAG;
            Collider2D groundCollider = ground.AddComponent<BoxCollider2D>();
            Open(bonus, 500);
            EngineLoop.Step();
            RainbowScript chosen = bonus._rainbows[1].GetComponent<RainbowScript>();
            chosen.RainbowSelected(chosen.gameObject, new RainbowSelectedEventArgs { RainbowIndex = 1 });
            RunToAward(60, () =>
            {
                // Each falling coin lands in the pot, then hits the ground, and the next one falls.
                foreach (CoinScript falling in UnityEngine.Object.FindObjectsOfType<CoinScript>())
                {
                    Send(falling, "OnTriggerEnter2D", potCollider);
                    Send(falling, "OnTriggerEnter2D", groundCollider);
                }
            });
            AssertAward(500);
            Assert.Equal("500", scoreText.text);
        }

        // Mythology (completion reward, 4 cloud rows): each row's pick pays the next part until a
        // losing cloud, or after the fourth row Zeus adds the completion reward to the shown score
        // (here a strip of four picks and the reward, to a total shown with a thousands separator).
        [Fact]
        public void MythologyBonusPaysTheCloudRowsAndTheCompletionReward()
        {
            MythologyBonus bonus = Scene<MythologyBonus>("bonus");
            Zeus zeus = Wire(bonus.zeusObject.AddComponent<Zeus>());
            bonus.electricityprefab = Prefab<ParticleSystem>("electricity").gameObject;
            bonus.sparksprefab = Prefab<ParticleSystem>("sparks").gameObject;
            var rows = new List<CloudRow>();
            foreach (GameObject rowObject in new[] { bonus.cloudRow1, bonus.cloudRow2, bonus.cloudRow3, bonus.cloudRow4 })
            {
                CloudRow row = rowObject.AddComponent<CloudRow>();
                for (int i = 0; i < 3; i++) Wire(Child<Cloud>(row, "cloud" + i));
                rows.Add(row);
            }
            Open(bonus, 1500);
            Set(bonus, "winResults", new[] { 250, 250, 250, 250, 500 }.Select(v => new BonusResultEntry(BonusEntryType.DecimalValue, v)).ToList());
            int next = 0;
            RunToAward(60, () =>
            {
                if (next < rows.Count && rows[next].GetSelectedCloud() != null) next++;
                if (next < rows.Count) rows[next].getAllClouds()[1].button.SimulateClick();
            });
            AssertAward(1500);
            Assert.Equal("1,500", bonus.scoreText.text);
        }

        // Treasure hunt (unlimited length with inventory): each opened coffin pays its treasure,
        // AGAIN closes them all for a new round, END closes the hunt with the win.
        [Fact]
        public void TreasureHuntPaysTheOpenedTreasuresOverItsRounds()
        {
            TreasureHunt bonus = Scene<TreasureHunt>("bonus");
            bonus.cardSprites.AddRange(new Sprite[6]);
            var cards = new List<EgyptCard>();
            for (int i = 0; i < 6; i++) cards.Add(Wire(Child<EgyptCard>(bonus, "coffin" + i)));
            Open(bonus, 500);
            RunToAward(120, () =>
            {
                EgyptCard next = cards.Find(c => c.cardButton.enabled);
                if (next != null) next.cardButton.SimulateClick();
            });
            AssertAward(500);
            Assert.Equal(Tools.getNumericFormatString(500), bonus.scoreText.text);
        }

        // Two buttons with the Robinson Crusoe logic (unlimited length with repetitions): the
        // player rubs the stick left and right, each rub pays the next piece, the fire ends the
        // round with the win.
        [Fact]
        public void TwoButtonsBonusPaysEachRubOfTheFireStick()
        {
            GameObject root = new GameObject("bonus");
            root.SetActive(false);
            TwoButtonsBonus bonus = Wire(root.AddComponent<TwoButtonsBonus>());
            RobinsonCrusoeBonusLogics logics = Wire(root.AddComponent<RobinsonCrusoeBonusLogics>());
            tk2dTextMesh scoreText = logics.scoreTextObject.AddComponent<tk2dTextMesh>();
            bonus.leftButton.gameObject.AddComponent<tk2dSprite>();
            bonus.rightButton.gameObject.AddComponent<tk2dSprite>();
            foreach (GameObject group in new[] { logics.playRandomOnPressParticleGroup, logics.changeStartSizeByScoreParticleGroup,
                logics.changeStartLifetimeByScoreParticleGroup, logics.winnigParticlesGroup })
                group.AddComponent<ParticleSystem>();
            logics.sparksSounds.Add(null);
            logics.stickSounds.Add(null);
            Open(bonus, 500, 5);
            EngineLoop.Step();
            logics.instructionsButton.SimulateClick();
            RunToAward(120, () =>
            {
                if (bonus.leftButton.enabled) bonus.leftButton.SimulateClick();
                else if (bonus.rightButton.enabled) bonus.rightButton.SimulateClick();
            });
            AssertAward(500);
            Assert.Equal("500", scoreText.text);
        }

        // Money jar (completion reward over 3 jars): the lion fills each jar, the player guesses
        // the count; a winning jar's coins count up into the total, a full run adds the mega jar.
        [Fact]
        public void MoneyJarPaysTheWinningJars()
        {
            MoneyJar bonus = Scene<MoneyJar>("bonus");
            foreach (GameObject jar in new[] { bonus.o_jar1, bonus.o_jar2, bonus.o_jar3, bonus.o_megaJar }) jar.AddComponent<Jar>();
            foreach (GameObject coin in new[] { bonus.o_BronzeCoinPref, bonus.o_SilverCoinPref, bonus.o_GoldCoinPref, bonus.o_DiamondPref,
                bonus.o_RubyPref, bonus.o_EmeraldPref, bonus.o_SaphirPref, bonus.o_AmethystPref })
            {
                coin.AddComponent<LionCoin>();
                coin.AddComponent<Rigidbody2D>();
                coin.AddComponent<ParticleSystem>();
            }
            foreach (GameObject drawn in new[] { bonus.o_questionBar, bonus.o_BG_1, bonus.o_BG_2, bonus.o_BG_3, bonus.o_BG_MEGA }) drawn.AddComponent<MeshRenderer>();
            bonus.o_LionHead.AddComponent<SpriteRenderer>();
            bonus.o_Vanim.AddComponent<tk2dSpriteAnimator>();
            bonus.o_Xanim.AddComponent<tk2dSpriteAnimator>();
            bonus.o_LeftEyeParticle.AddComponent<ParticleSystem>();
            bonus.o_rightEyeParticle.AddComponent<ParticleSystem>();
            bonus.o_TotalScoreText.text = bonus.o_RoundScoreText.text = "0";
            Open(bonus, 500);
            RunToAward(120, () => bonus.o_option_2_btn.SimulateClick());
            AssertAward(500);
            Assert.Equal("500", bonus.o_TotalScoreText.text);
        }

        // Vault (skill, 30 seconds): coins and bags fall, each one the treasure box catches (its
        // trigger message) adds the value on its sprite, the others fall past; the time's end
        // pays the caught sum.
        [Fact]
        public void VaultPaysTheCoinsTheBoxCatches()
        {
            VaultController bonus = Scene<VaultController>("bonus");
            tk2dTextMesh scoreText = bonus.scoreTextObject.AddComponent<tk2dTextMesh>();
            VaultCoinsAndSackSpwaner spawner = Wire(Child<VaultCoinsAndSackSpwaner>(bonus, "spawner"));
            spawner.coin = Prefab<tk2dSprite>("coin").gameObject;
            spawner.coin.AddComponent<CircleCollider2D>();
            spawner.coin.AddComponent<VaultCoinController>();
            Collider2D box = new GameObject("treasureBox").AddComponent<BoxCollider2D>();
            Collider2D floor = new GameObject("floor").AddComponent<BoxCollider2D>();
            Open(bonus, 0);
            int caught = 0, missed = 0;
            RunToAward(40, () =>
            {
                foreach (VaultCoinController coin in UnityEngine.Object.FindObjectsOfType<VaultCoinController>())
                {
                    if (coin.gameObject == spawner.coin) continue;
                    bool catchIt = (caught + missed) % 2 == 0;
                    int value = int.Parse(coin.GetComponent<tk2dSprite>().CurrentSprite.name.Split('-')[1]);
                    if (catchIt) caught += value; else missed += value;
                    Send(coin, "OnTriggerEnter2D", catchIt ? box : floor);
                }
            });
            Assert.True(missed > 0);
            AssertAward(caught);
            Assert.Equal(Tools.getNumericFormatString(caught), scoreText.text);
        }

        // Mega ball (skill, 3 balls): each tap fires the cannon, the chest the ball falls in (its
        // trigger message) adds its coins and balls; the last ball pays the chests' sum.
        [Fact]
        public void MegaBallPaysTheChestsTheBallsFallIn()
        {
            MegaBallBonus bonus = Scene<MegaBallBonus>("bonus");
            bonus.gameObject.AddComponent<Screen>();
            tk2dTextMesh scoreText = bonus.m_ScoreTextObject.AddComponent<tk2dTextMesh>();
            bonus.m_RoundsTextObject.AddComponent<tk2dTextMesh>();
            tk2dUIItem cannon = bonus.m_UIObject.AddComponent<tk2dUIItem>();
            bonus.m_BallObject.AddComponent<Rigidbody2D>();
            bonus.m_PegObject.AddComponent<MegaBallPeg>();
            var chests = new List<MegaBallChest>();
            foreach (var (coins, balls) in new[] { (100, 0), (40, 1), (10, 0) })
            {
                MegaBallChest chest = Child<MegaBallChest>(bonus, "chest" + coins);
                Child<ParticleSystem>(chest, "particles");
                chest.m_Bonus = bonus;
                chest.m_ScoreValue = coins;
                chest.m_RoundsValue = balls;
                chests.Add(chest);
            }
            Open(bonus, 0);
            EngineLoop.Step();
            // Four balls: the 40 chest gives one back.
            foreach (int c in new[] { 0, 1, 2, 0 })
            {
                cannon.SimulateClick();
                EngineLoop.Step();
                Send(chests[c], "OnTriggerEnter2D", null);
            }
            RunToAward(5);
            AssertAward(250);
            Assert.Equal("250", scoreText.text);
        }

        // Cut the rope (luck): the swipe that crosses a chest's rope (the start and end points the
        // touch handler passes on) drops that chest; its opening shows and pays the win.
        [Fact]
        public void CutTheRopePaysTheWinWhenARopeIsCut()
        {
            CutTheRopeBonusController bonus = Scene<CutTheRopeBonusController>("bonus");
            bonus.gameObject.AddComponent<Screen>();
            tk2dTextMesh winText = Child<tk2dTextMesh>(bonus.m_winScreen.transform, "winText");
            bonus.m_chests = new CutTheRopeChestItem[2];
            for (int i = 0; i < 2; i++)
            {
                CutTheRopeChestItem chest = Wire(Child<CutTheRopeChestItem>(bonus, "chest" + i));
                chest.m_Chest.gameObject.AddComponent<Rigidbody2D>();
                chest.m_Rope.AddComponent<HingeJoint2D>();
                chest.m_Rope.transform.position = new Vector3(100 * i, 50, 0);
                bonus.m_chests[i] = chest;
            }
            Open(bonus, 500);
            EngineLoop.Run(10, 0.1f);
            MethodInfo swipe = typeof(CutTheRopeBonusController).GetMethod("isRopeCut", BindingFlags.Instance | BindingFlags.NonPublic);
            swipe.Invoke(bonus, new object[] { new Vector3(90, 60, 0), new Vector3(110, 60, 0) });
            RunToAward(20);
            AssertAward(500);
            Assert.False(bonus.m_chests[1].m_Rope.activeSelf);
            Assert.True(bonus.m_chests[0].m_Rope.activeSelf);
            Assert.Equal(Tools.getNumericFormatString(500), winText.text);
        }

        // Bubbles (skill, 30 seconds): each tapped bubble pays its type's value and a new one
        // takes its place; the time's end pays the popped sum.
        [Fact]
        public void BubbleBonusPaysThePoppedBubbles()
        {
            BubbleBonusController bonus = Scene<BubbleBonusController>("bonus");
            TextMeshPro winText = bonus.winText.AddComponent<TextMeshPro>();
            bonus.timeText.AddComponent<TextMeshPro>();
            bonus.bubblePopParticle.AddComponent<ParticleSystem>();
            for (int i = 0; i < 3; i++) Child<tk2dTextMesh>(bonus.comboLabel.transform, "combo" + i);
            BubbleSpawner spawner = Wire(bonus.bubbleSpawner.AddComponent<BubbleSpawner>());
            BUBBLE_TYPE[] types = { BUBBLE_TYPE.BUBBLE_S, BUBBLE_TYPE.BUBBLE_S, BUBBLE_TYPE.BUBBLE_S, BUBBLE_TYPE.BUBBLE_S,
                BUBBLE_TYPE.BUBBLE_S, BUBBLE_TYPE.BUBBLE_S, BUBBLE_TYPE.GEM, BUBBLE_TYPE.FREEZE_TIME, BUBBLE_TYPE.BOMB };
            foreach (BUBBLE_TYPE type in types)
            {
                BubbleHandler bubble = Prefab<BubbleHandler>("bubble");
                bubble.gameObject.AddComponent<tk2dSprite>();
                bubble.gameObject.AddComponent<Rigidbody2D>();
                Child<tk2dUIItem>(bubble, "button");
                bubble.prefRisingScore.AddComponent<TextMeshPro>();
                bubble.bubbleType = type;
                bubble.bubbleLife = 1;
                spawner.prefList.Add(bubble.gameObject);
            }
            Open(bonus, 0);
            bonus.playButton.SimulateClick();
            int popped = 0;
            RunToAward(40, () =>
            {
                foreach (BubbleHandler bubble in bonus.bubbleList.ToArray())
                {
                    if (bubble.bubbleType != BUBBLE_TYPE.BUBBLE_S) continue;
                    popped += (int)bubble.bubbleType;
                    bubble.GetComponentInChildren<tk2dUIItem>().SimulateClick();
                }
            });
            Assert.True(popped > 0);
            AssertAward(popped);
            Assert.Equal(popped.ToString(), winText.text);
        }

        // Drum hero (skill): after the count-down the track plays, each drum tapped while its tap
        // mark shows pays 20 (a low score is topped up by the crowd); collect pays the shown total.
        [Fact]
        public void DrumHeroPaysTheDrumsHitInTime()
        {
            DrumHero bonus = Scene<DrumHero>("bonus");
            var drums = new Drum[8];
            for (int i = 0; i < 8; i++) drums[i] = Wire(Child<Drum>(bonus, "drum" + i));
            Set(bonus, "drumGameObjects", drums);
            Set(bonus, "drumPlayabackWithoutDrums", AudioClip.Create("track", 44100 * 30, 1, 44100, false));
            bonus.m_Points = Prefab<DrumHeroPointsScript>("points").gameObject;
            Wire(bonus.m_Points.GetComponent<DrumHeroPointsScript>());
            Open(bonus, 0);
            EngineLoop.Step();
            Get<tk2dUIItem>(bonus, "startBtn").SimulateClick();
            int hits = 0;
            tk2dUIItem collect = Get<tk2dUIItem>(bonus, "collectBtn");
            RunToAward(60, () =>
            {
                foreach (Drum drum in drums)
                {
                    if (!drum.wasDrumClickedInTime()) continue;
                    hits++;
                    drum.drumItem.SimulateClick();
                }
                collect.SimulateClick();
            });
            Assert.InRange(hits, 16, 40);
            AssertAward(Math.Max(20 * hits, 300));
            Assert.Equal(award.ToString(), Get<TextMeshPro>(bonus, "rewardText").text);
        }

        // Bamboo ball (skill, 3 balls): each shot rolls the ball along the track until it rests;
        // resting on a hole pays the hole's prize, and the finish button pays the sum.
        [Fact]
        public void BamboBallPaysTheHolesTheBallsRestIn()
        {
            BamboBallBonus bonus = Scene<BamboBallBonus>("bonus");
            bonus.gameObject.AddComponent<Screen>();
            Get<GameObject>(bonus, "m_WinTextObj").AddComponent<tk2dTextMesh>();
            Get<GameObject>(bonus, "m_BallsLeftTextObj").AddComponent<tk2dTextMesh>();
            tk2dTextMesh finishText = Get<GameObject>(bonus, "m_FinishScoreTextObj").AddComponent<tk2dTextMesh>();
            // A straight upright track below its centre: level ground, so a ball slows to rest
            // where its push takes it; this push brings it to the first hole (25).
            var track = new List<byte>();
            foreach (float y in new[] { 0f, -100f, -200f }) foreach (float c in new[] { 0f, y, 0f }) track.AddRange(BitConverter.GetBytes(c));
            Set(bonus, "m_PathBytes", Activator.CreateInstance(typeof(TextAsset), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { "track", track.ToArray() }, null));
            Set(bonus, "m_PowerBase", 0.0062f);
            Set(bonus, "m_Sounds", new AudioClip[9]);
            Transform[] holes = new Transform[6];
            for (int i = 0; i < 6; i++) holes[i] = Obj(bonus, "hole" + i).transform;
            Set(bonus, "m_HoleLocations", holes);
            Open(bonus, 0);
            EngineLoop.Step();
            Get<tk2dUIItem>(bonus, "m_StartBtn").SimulateClick();
            tk2dButton shoot = Get<tk2dButton>(bonus, "m_ShotBtn");
            tk2dUIItem finish = Get<tk2dUIItem>(bonus, "m_FinishBtn");
            RunToAward(90, () => { shoot.SimulateClick(); finish.SimulateClick(); });
            AssertAward(75);
            Assert.Equal(Tools.getNumericFormatString(75), finishText.text);
        }

        // Bow and arrow (skill, 3 arrows): a shot with the needle in the red pays the red score
        // when the bow's shot animation fires it (its animation event); the last shot ends the game.
        [Fact]
        public void BowAndArrowPaysTheAreasTheArrowsHit()
        {
            BowAndArrowBonus bonus = Scene<BowAndArrowBonus>("bonus");
            bonus.gameObject.AddComponent<Screen>();
            bonus.shootButton.gameObject.AddComponent<SpriteRenderer>();
            Wire(bonus.bowPowerBar);
            Wire(bonus.bowScript).hitAreas = new[] { new BowScript.TargetHitArea { hitArea = BowAndArrowBonus.HitArea.RED, radiousEnd = 10 } };
            bonus.hitAreaScores.Add(new BowAndArrowBonus.HitAreaScore { hitArea = BowAndArrowBonus.HitArea.RED, Score = 150 });
            Open(bonus, 0);
            EngineLoop.Step();
            for (int shot = 0; shot < 3; shot++)
            {
                bonus.shootButton.SimulateClick();
                EngineLoop.Run(5, 0.1f);
                bonus.bowScript.SendMessage("OnShotFired");
                EngineLoop.Run(5, 0.1f);
                bonus.bowScript.SendMessage("ShootComplete");
            }
            RunToAward(10);
            AssertAward(450);
            Assert.Equal(Tools.getNumericFormatString(450), bonus.scoreText.text);
        }

        // Emperor picker: on waking it loads one of its games (here both names give the fishing
        // game) and hands the start on. Fishing (fixed length, 5 fish of 15 to 240): each pick
        // catches the next fish when the pole's and the scale's animation events fire; the shown
        // win adds up to the score, which the last fish pays.
        [Fact]
        public void EmperorPickerOpensFishingWhichPaysTheCaughtFish()
        {
            ItemSelectionBonus fishing = Prefab<ItemSelectionBonus>("bonus_fishing");
            fishing.gameObject.AddComponent<Screen>();
            FixedLengthResultsGeneratorComponent generator = fishing.gameObject.AddComponent<FixedLengthResultsGeneratorComponent>();
            Set(generator, "stripLength", 5);
            Set(generator, "possibleItemResults", new List<int> { 15, 30, 60, 120, 240 });
            FishingBonusAnimator animator = Wire(fishing.gameObject.AddComponent<FishingBonusAnimator>());
            animator.winTextObject.AddComponent<tk2dTextMesh>();
            for (int i = 0; i < 5; i++)
            {
                animator.fishLeftBoard.fishSprites.Add(Obj(animator.fishLeftBoard, "fish" + i));
                Wire(Child<FishingPoleAnimator>(Wire(Child<ItemSelectionBonusItem>(fishing, "pole" + i)), "pole"));
            }
            CaughtFishScreen caught = Wire(animator.caughtFishScreen);
            caught.gameObject.SetActive(false);
            caught.scalesTextObject.AddComponent<tk2dTextMesh>();
            caught.fishObject.AddComponent<SpriteRenderer>();
            caught.fishSprites.AddRange(new Sprite[5]);
            caught.fishAudioClips.AddRange(new AudioClip[5]);
            Resources.Registered["bonus_fishing"] = Resources.Registered["bonus_gameshow"] = fishing.gameObject;

            EmperorBonusPicker picker = Scene<EmperorBonusPicker>("bonus");
            Open(picker, 300);
            EngineLoop.Step();
            Assert.False(picker);
            FishingBonusAnimator game = UnityEngine.Object.FindObjectOfType<FishingBonusAnimator>();
            tk2dTextMesh winText = game.winTextObject.GetComponent<tk2dTextMesh>();
            foreach (ItemSelectionBonusItem item in game.GetComponentsInChildren<ItemSelectionBonusItem>())
            {
                item.button.SimulateClick();
                EngineLoop.Run(10, 0.1f);
                item.GetComponentInChildren<FishingPoleAnimator>().SendMessage("OnCaughtFish");
                EngineLoop.Run(10, 0.1f);
                game.caughtFishScreen.SendMessage("OnScaleSettle");
                EngineLoop.Run(25, 0.1f);
            }
            RunToAward(10);
            AssertAward(300);
            Assert.Equal(Tools.getNumericFormatString(300f), winText.text);

            // A win of fewer 15s than the five poles gives fewer fish instead of merging forever.
            var small = System.Threading.Tasks.Task.Run(() => generator.generate(30));
            Assert.True(small.Wait(5000));
            Assert.Equal(30, small.Result.Sum(e => (int)e.EntryValue));
        }

        // Bucket filling (rings in boxes): after the instructions each opened box shoots its ring
        // to the bucket the strip names; the score's bucket fills and the round pays the score.
        [Fact]
        public void BucketFillingFillsTheScoresBucketAndPaysTheScore()
        {
            ItemSelectionBonus bonus = Scene<ItemSelectionBonus>("bonus");
            BucketFillingResultGeneratorComponet generator = bonus.gameObject.AddComponent<BucketFillingResultGeneratorComponet>();
            Set(generator, "maxStripLength", 8);
            Set(generator, "bucketsSizes", new List<int> { 3, 3, 3 });
            Set(generator, "bucketRangeRatios", new List<int> { 1, 1, 1 });
            BeverlyBucketFillingAnimatorScript animator = Wire(bonus.gameObject.AddComponent<BeverlyBucketFillingAnimatorScript>());
            animator.ITEM_SCALE_TWEEN_DURATION = animator.ITEM_SHOOTING_DURATION = animator.SCORE_RAISING_DURATION = 0.2f;
            tk2dTextMesh scoreText = animator.scoreTextObject.AddComponent<tk2dTextMesh>();
            animator.scoreTextObject.transform.SetParent(Obj(bonus, "winPanel").transform, false);
            Child<tk2dUIItem>(animator.instructions.transform, "close");
            for (int i = 0; i < 3; i++)
            {
                animator.buckets.Add(Child<ItemSelectionBucket>(bonus, "bucket" + i));
                animator.spriteNames.Add("ring" + i);
            }
            animator.ringInaBox = Wire(Prefab<ItemSelectionBonusItem>("ring")).gameObject;
            var boxes = new List<ItemSelectionBonusItem>();
            for (int i = 0; i < 9; i++) boxes.Add(Wire(Child<ItemSelectionBonusItem>(bonus, "box" + i)));
            Open(bonus, 300);
            EngineLoop.Step();
            animator.instructions.GetComponentInChildren<tk2dUIItem>().SimulateClick();
            RunToAward(60, () =>
            {
                ItemSelectionBonusItem next = boxes.Find(b => b.button.enabled);
                if (next != null) next.button.SimulateClick();
            });
            AssertAward(300);
            Assert.Equal(3, animator.buckets[1].itemsInBucket);
            Assert.Equal(Tools.getNumericFormatString(300), scoreText.text);
        }

        // Golden treasure (the side experience's picking bonus): after start, each row's picked
        // tile shows the row's reward, the row after the last reward shows the multiplier and
        // ends it; the summary pays rewards x multiplier x average bet on collect.
        [Fact]
        public void GoldenTreasurePaysTheRowRewardsTimesTheMultiplier()
        {
            GoldenTreasureBonus bonus = Scene<GoldenTreasureBonus>("bonus");
            bonus.lineSelector.AddComponent<MeshRenderer>();
            bonus.tilesArray = new GoldenTreasureBonusTile[30];
            for (int i = 0; i < 30; i++)
            {
                GoldenTreasureBonusTile tile = bonus.tilesArray[i] = Wire(Child<GoldenTreasureBonusTile>(bonus, "tile" + i));
                tile.content.AddComponent<tk2dSprite>();
                tile.holeBackground.SetActive(false);
                Child<TextMeshPro>(tile.pointsPrefab.transform, "points");
                Child<TextMeshPro>(tile.multiplierPrefab.transform, "multiplier");
            }
            NightOfTheWolfBonusSummary summaryPrefab = Wire(Prefab<NightOfTheWolfBonusSummary>("summary"));
            summaryPrefab.gameObject.AddComponent<Screen>();
            summaryPrefab.winTextObject.AddComponent<tk2dTextMesh>();
            bonus.summaryScreenPrefab = summaryPrefab.gameObject;
            bonus.gameObject.SetActive(true);
            bonus.setTitle(true);
            NightOfTheWolfBonusSummary summary = null;
            string shownWin = null;
            bonus.startBonus(true, () =>
            {
                award = (int)summary.totalWin;
                shownWin = summary.winTextObject.GetComponent<tk2dTextMesh>().text;
            }, new List<int> { 3, 5, 2 }, 2, 100);
            RunToAward(60, () =>
            {
                bonus.startButton.SimulateClick();
                GoldenTreasureBonusTile tile = Array.Find(bonus.tilesArray, t => t.tileButton.enabled);
                if (tile != null) tile.tileButton.SimulateClick();
                NightOfTheWolfBonusSummary shown = UnityEngine.Object.FindObjectOfType<NightOfTheWolfBonusSummary>();
                if (shown != null) (summary = shown).collect.SimulateClick();
            });
            AssertAward(2000);
            Assert.Equal(Tools.getNumericFormatString(2000), shownWin);
            Assert.Equal(4, bonus.tilesArray.Count(t => t.holeBackground.activeSelf));
        }

        // Puzzle bag: a tap opens it, collected pieces show in the frame and in its count, a full
        // frame shows its win and hands back; the screen tap closes the bag.
        [Fact]
        public void PuzzleBagCountsThePiecesAndShowsTheCompleteWin()
        {
            PuzzleBag bag = Scene<PuzzleBag>("bag");
            tk2dTextMesh countText = bag.puzzlePiecesLeftTextObject.AddComponent<tk2dTextMesh>();
            bag.screenButton.AddComponent<tk2dUIItem>();
            Wire(bag.puzzleFrame).winTextObject.AddComponent<tk2dTextMesh>();
            foreach (string piece in new[] { "shell", "pearl" }) bag.puzzleFrame.pieces.Add(Obj(bag.puzzleFrame, piece));
            bag.satchelAnimator.frameNames.AddRange(new[] { "open1", "open2" });
            bag.gameObject.SetActive(true);
            EngineLoop.Step();
            bag.Reset();
            bag.bagButton.SimulateClick();
            Assert.True(bag.screenButton.activeSelf);
            bag.AddItem("pearl");
            Assert.True(bag.puzzleFrame.pieces[1].activeSelf);
            Assert.False(bag.puzzleFrame.pieces[0].activeSelf);
            bag.AddItem("shell");
            Assert.Equal("<size=25><color=#FFCC00>2</color></size>/2", countText.text);
            bool ended = false;
            bag.ShowCompleteExperience(500, () => ended = true);
            EngineLoop.Run(30, 0.1f);
            Assert.True(ended);
            Assert.Equal(Tools.getNumericFormatString(500), bag.puzzleFrame.winTextObject.GetComponent<tk2dTextMesh>().text);
            bag.screenButton.GetComponent<tk2dUIItem>().SimulateClick();
            Assert.False(bag.screenButton.activeSelf);
        }

        // Video poker level-up: the screen counts the level up to the new one and shows the
        // reward; the close tap gives the bonus, then the screen closes and calls back.
        [Fact]
        public void VideoPokerLevelUpGivesTheRewardOnClose()
        {
            VideoPokerLevelUpController screen = Scene<VideoPokerLevelUpController>("levelUp");
            tk2dTextMesh levelText = screen.levelTextObject.AddComponent<tk2dTextMesh>();
            tk2dTextMesh rewardText = screen.rewardTextObject.AddComponent<tk2dTextMesh>();
            screen.betUnlockedTextObject.AddComponent<TextMeshPro>();
            screen.atmosphereParticleEffect.AddComponent<ParticleSystem>();
            screen.gameObject.SetActive(true);
            float? given = null;
            int gives = 0;
            bool closed = false;
            screen.registerGiveBonus(delay => { given = delay; gives++; });
            screen.Construct(5, 1000, () => closed = true);
            EngineLoop.Run(40, 0.1f);
            Assert.Equal(Tools.getNumericFormatString(5), levelText.text);
            Assert.Equal(Tools.getNumericFormatString(1000), rewardText.text);
            Assert.Null(given);
            screen.closeButton.SimulateClick();
            Assert.Equal(1.5f, given);
            // A tap on the screen while it closes pays nothing more.
            screen.screenButton.SimulateClick();
            EngineLoop.Run(40, 0.1f);
            Assert.True(closed);
            Assert.Equal(1, gives);
        }

        // Pay wheel (reward from symbol): the slices show bet x multiplier or free spins, the spin
        // stops with the drawn slice under the pointer, and only that slice glows.
        [Fact]
        public void PayWheelStopsOnTheDrawnSlice()
        {
            PayWheelAnimationController wheel = Scene<PayWheelAnimationController>("wheel");
            wheel.gameObject.AddComponent<Screen>();
            Wire(wheel.payWheelDisplay);
            PayWheelSlice slice = Wire(wheel.payWheelDisplay.m_Slice.AddComponent<PayWheelSlice>());
            slice.rewardTextObject.AddComponent<tk2dTextMesh>();
            var rewards = new RewardFromSymbolSideExperience.RewardProperty[12];
            for (int i = 0; i < 12; i++)
                rewards[i] = new RewardFromSymbolSideExperience.RewardProperty { Value = i + 1,
                    type = i == 4 ? RewardFromSymbolSideExperience.RewardType.FREE_SPINS : RewardFromSymbolSideExperience.RewardType.BET_MULTIPLIER };
            wheel.gameObject.SetActive(true);
            wheel.init(new RewardFromSymbolSideExperienceResultData(rewards[4], rewards, 0, 100));
            wheel.SpinWheel(3, 4);
            EngineLoop.Run(50, 0.1f);
            wheel.playWinAnimation(1);
            PayWheelSlice[] slices = wheel.payWheelDisplay.GetComponentsInChildren<PayWheelSlice>();
            PayWheelSlice top = slices.OrderBy(s => Math.Abs(Math.IEEERemainder(s.transform.eulerAngles.z, 360))).First();
            Assert.Equal("5 FREE SPINS", top.rewardTextObject.GetComponent<tk2dTextMesh>().text);
            Assert.Equal(new[] { top }, slices.Where(s => s.winGlow.activeSelf));
            Assert.Contains(slices, s => s.rewardTextObject.GetComponent<tk2dTextMesh>().text == Tools.getNumericFormatString(1200));
        }
    }
}
