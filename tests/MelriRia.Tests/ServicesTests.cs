/*
 * Drives the game's lobby services through whole user flows in-process: the coin store, the inbox,
 * the ad networks, the social login, promotions, the news stand, the rate prompt, special gifts,
 * the contact form and the more-games screen. Each test builds its own scene with Setup, Prefab
 * and Add, then acts through simulated clicks and EngineLoop frames. Server answers reach the code
 * in one of two ways: they are fed straight into private handlers through CallPrivate with Answer
 * or Json, or they are served over HTTP by Serve, which swaps the HTTP manager's static client for
 * one backed by the in-process Server. Every Serve with an answer is undone by Serve(null) in a
 * finally block, so no canned server outlives its test.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>Coin store, inbox, ads, Facebook, rate us, contact us and special gifts.</summary>
    public class ServicesTests : EngineTest
    {
        /// <summary>
        /// Folder name for registered prefabs and the name passed to getCoinStore, LoadPrefab and
        /// ScreenLauncher; the registration path and the loading folder must agree.
        /// </summary>
        const string Lobby = "lobby";

        /// <summary>The platform store's paid answer, which only a test can give.</summary>
        class PaidItem : IPurchasableItem
        {
            /// <summary>
            /// Id is the pack tag that the store's purchase handler receives, and the receipt never
            /// changes, so a purchase here always reads as paid.
            /// </summary>
            public PaidItem(string id) { Id = id; }
            public string Id { get; private set; }
            public string receipt { get { return "test-receipt"; } }
        }

        /// <summary>The boot scene's GameConfig (the packs billing sells) and ResourceManager, and a player.</summary>
        static Player Setup(Action<GameConfig> change = null)
        {
            // Unity delays Awake for a component added to an inactive object until that object is
            // activated, so the pack list and the caller's changes are in place before GameConfig
            // first runs.
            GameObject go = new GameObject("GameConfig");
            go.SetActive(false);
            GameConfig config = go.AddComponent<GameConfig>();
            // Billing sells only these two tags, and the coin store test depends on that: the
            // server's coinpack9 is missing from this list, so the store drops it.
            config.billingConfig.AndroidSpecificPacks = new List<string> { "com.game.coinpack1", "com.game.coinpack2" };
            if (change != null) change(config);
            go.SetActive(true);
            // Created after the config is active, so prefab loads and ScreenLauncher calls made
            // later in each test find a ResourceManager.
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            Player player = new Player();
            // The analytics singleton gets the same player that Setup returns, so every service in
            // a test sees a single player.
            AnalyticsManager.sharedManager().setPlayer(player);
            return player;
        }

        /// <summary>
        /// Parenting under a prefab root makes the new object part of that prefab, so Instantiate
        /// copies it and the copied screen's fields point at the copies.
        /// </summary>
        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            return go.AddComponent<T>();
        }

        /// <summary>A prefab: kept under an inactive holder so only its copies run; registered under path.</summary>
        static GameObject Prefab(string name, string path = null)
        {
            // The root is inactive in the hierarchy because its holder is inactive, so the
            // prefab's own Awake and Start never run. Copies made by Instantiate take the root's
            // own active flag, which is still true, so the copies do run.
            GameObject holder = new GameObject("prefabs");
            holder.SetActive(false);
            GameObject root = new GameObject(name);
            root.transform.parent = holder.transform;
            // Paths are a folder and a name joined by a slash, such as "lobby/Inbox", the same
            // pair the tests later pass to LoadPrefab and ScreenLauncher. Prefabs without a path
            // are used only through fields such as messagePrefab.
            if (path != null) Resources.Registered[path] = root;
            return root;
        }

        /// <summary>
        /// Picks the first non-public instance method with this name and argument count whose first
        /// parameter accepts the first argument. With no arguments or a null first argument, only
        /// the count is compared. Invoke wraps any exception the method throws in a
        /// TargetInvocationException.
        /// </summary>
        static object CallPrivate(object target, string method, params object[] args)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (m.Name == method && m.GetParameters().Length == args.Length &&
                    (args.Length == 0 || args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                {
                    return m.Invoke(target, args);
                }
            }
            // A renamed or retyped handler fails here with its name, not later through an
            // unexplained assertion.
            throw new MissingMethodException(method);
        }

        /// <summary>
        /// Looks up a non-public instance field by name on the target's runtime type. If no such
        /// field exists, GetField returns null and the SetValue call throws.
        /// </summary>
        internal static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Tests write JSON with single quotes, and each one becomes a double quote, so "{'a':1}"
        /// turns into {"a":1}. A value can therefore never hold an apostrophe.
        /// </summary>
        static JSONObject Json(string text) { return new JSONObject(text.Replace('\'', '"')); }

        /// <summary>A server answer as ServerRequest hands it to its caller.</summary>
        static ServerResponse Answer(string text)
        {
            // The request only gives the response something to wrap; handlers read nothing but
            // text, which gets the same quote swap as Json.
            ServerResponse response = new ServerResponse(new BestHTTP.HTTPRequest(new Uri("https://localhost/")));
            response.text = text.Replace('\'', '"');
            return response;
        }

        /// <summary>Runs frames until the condition holds (a request to the absent server ends in failure).</summary>
        static void RunUntil(Func<bool> done)
        {
            // At most 500 frames with a 10 ms sleep after each, so about five seconds of waiting
            // plus frame time. The sleep gives background HTTP tasks time to finish. RunUntil
            // returns quietly when time runs out, and the assertions that follow then report the
            // failure.
            for (int i = 0; i < 500 && !done(); i++)
            {
                EngineLoop.Step();
                Thread.Sleep(10);
            }
        }

        /// <summary>The game server and the image host, answered in-process: the HTTP stand-in's client sends here.</summary>
        sealed class Server : HttpMessageHandler
        {
            /// <summary>
            /// Maps a page name to a response body; a null answer becomes an unsuccessful reply.
            /// </summary>
            readonly Func<string, string> m_Answer;

            public Server(Func<string, string> answer) { m_Answer = answer; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string page = request.RequestUri.AbsolutePath.TrimStart('/');
                // Every image is a 400x200 PNG (its header is all the texture stand-in reads).
                HttpContent content = page.EndsWith(".png") ? new ByteArrayContent(Png(400, 200))
                    : new StringContent((m_Answer(page) ?? "{'success':false}").Replace('\'', '"'));
                // The status is always 200, so a failure can only show up in the body, as success
                // false.
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = content });
            }

            /// <summary>
            /// A 24-byte array: a fixed 16-byte prefix, then width and height as big-endian 32-bit
            /// integers at offsets 16 and 20. Png(400, 200) writes 00 00 01 90 and then 00 00 00
            /// C8.
            /// </summary>
            static byte[] Png(int width, int height)
            {
                byte[] png = new byte[24];
                new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52 }.CopyTo(png, 0);
                BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
                BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
                return png;
            }
        }

        /// <summary>
        /// Reflection handle to the HTTP manager's private static client field, looked up once for
        /// every Serve call.
        /// </summary>
        static readonly FieldInfo s_HttpClient = typeof(BestHTTP.HTTPManager).GetField("s_Client", BindingFlags.Static | BindingFlags.NonPublic);

        internal static void Serve(Func<string, string> answer)
        {
            // The field is static, so the client answers every request in the process until
            // Serve(null) clears the field again.
            s_HttpClient.SetValue(null, answer == null ? null : new HttpClient(new Server(answer)));
        }

        [Fact]
        public void TheStoreListsTheServersPacksAndOnlyAPaidPurchaseAddsThePacksCoins()
        {
            Player player = Setup();
            // Read before anything is bought, so each later check compares only what this test
            // added.
            long start = player.getBalance();
            // getcoinstore.php: a pack that billing does not sell is dropped.
            CallPrivate(CoinStoreManager.instance, "onCoinStoreResponse", Answer("{'success':true,'defaultPack':'coinpack2','packs':[" +
                "{'coinPackTag':'com.game.coinpack1','dollars':1.99,'coins':1000,'freeCoins':200}," +
                "{'coinPackTag':'com.game.coinpack2','dollars':4.99,'coins':5000,'freeCoins':1000}," +
                "{'coinPackTag':'com.game.coinpack9','dollars':9.99,'coins':9000,'freeCoins':0}]}"), null);

            // Registered as "lobby/CoinStoreScreen" so that getCoinStore can load it; the test
            // works with the copy that comes back, not with this prefab.
            GameObject prefab = Prefab("CoinStoreScreen", Lobby + "/CoinStoreScreen");
            prefab.AddComponent<Screen>();
            CoinStoreScreen screen = prefab.AddComponent<CoinStoreScreen>();
            screen.buyButton = Add<tk2dUIItem>("buy", prefab.transform);
            screen.closeButton = Add<tk2dUIItem>("close", prefab.transform);
            // Two buttons, one for each pack left after the unsold coinpack9 is dropped.
            screen.coinPackButtons = new tk2dUIItem[2];
            for (int i = 0; i < 2; i++)
            {
                screen.coinPackButtons[i] = Add<tk2dUIItem>("pack" + i, prefab.transform);
                CoinPackButton button = screen.coinPackButtons[i].gameObject.AddComponent<CoinPackButton>();
                button.selectedIndication = new GameObject("selected");
                button.selectedIndication.transform.parent = button.transform;
                button.selectedIndication.SetActive(false);
            }

            // As the lobby opens it: a bought pack's total coins go to the balance.
            ICoinStoreScreen store = null;
            CoinStoreManager.instance.getCoinStore(Lobby, new GameObject("lobby"), StoreCurrencyType.COINS, s => store = s);
            // This line relies on getCoinStore having called its callback before returning;
            // otherwise store would still be null here.
            store.onStorePurchase = (pack, reciept) => player.addBalance(pack.totalCoins);
            // One frame passes before the buttons' pack IDs and selection marks are checked.
            EngineLoop.Step();

            CoinStoreScreen opened = (CoinStoreScreen)store;
            CoinPackButton first = opened.coinPackButtons[0].GetComponent<CoinPackButton>();
            CoinPackButton second = opened.coinPackButtons[1].GetComponent<CoinPackButton>();
            // The button order follows the server's order with coinpack9 removed, so the second
            // button carries the default pack, coinpack2.
            Assert.Equal("com.game.coinpack2", second.coinPackID);
            Assert.True(second.selectedIndication.activeSelf); // the server's default pack
            Assert.False(first.selectedIndication.activeSelf);

            // Selects the first pack and presses buy; the purchase flow gets three frames and
            // billing answers unpaid, so the balance is unchanged.
            opened.coinPackButtons[0].SimulateClick();
            opened.buyButton.SimulateClick();
            EngineLoop.Run(3);
            Assert.Equal(start, player.getBalance()); // billing answers unpaid

            // A paid answer for coinpack1 reaches onStorePurchase, which adds totalCoins: 1000
            // coins plus 200 free coins gives start + 1200.
            CallPrivate(opened, "onItemPurchased", new PaidItem("com.game.coinpack1"), "test-receipt", Vector3.zero);
            Assert.Equal(start + 1200, player.getBalance());
        }

        static InboxService InboxWith(Player player, string messages)
        {
            // Setup ties the shared service to this player, and the messages then go straight into
            // loadMessages, wrapped in a successful reply, with no network involved.
            InboxService service = InboxService.instance;
            service.Setup(player);
            // getinbox.php's answer, as PollInbox hands it on.
            CallPrivate(service, "loadMessages", Json("{'success':true,'messages':[" + messages + "]}"));
            return service;
        }

        /// <summary>The inbox popup as the machine opens it, its rows made from the row prefab.</summary>
        static InboxServiceUser OpenInbox(InboxService service)
        {
            // The row prefab is not registered; the popup reaches it only through messagePrefab.
            // Its claim button is a child, so every row copy gets its own.
            GameObject row = Prefab("row");
            row.AddComponent<InboxMessageDisplay>().claimButton = Add<tk2dUIItem>("claim", row.transform);
            GameObject popup = Prefab("Inbox", Lobby + "/Inbox");
            popup.AddComponent<Screen>();
            popup.AddComponent<InboxServiceUser>().messagePrefab = row;

            // Loaded by name and folder and then instantiated. The copy's messagePrefab still
            // points at the row prefab, because Unity keeps references to objects outside the
            // copied hierarchy.
            InboxServiceUser inbox = UnityEngine.Object.Instantiate(ResourceManager.sharedManager.LoadPrefab("Inbox", Lobby)).GetComponent<InboxServiceUser>();
            inbox.Setup(service, InboxServiceUser.INBOX_OPEN_CONTEXT.LOBBY);
            return inbox;
        }

        /// <summary>
        /// Clicks the row whose message has this id. GetComponentsInChildren skips inactive rows,
        /// and the method throws when the service has dropped the message or shows no row for it.
        /// </summary>
        static void Claim(InboxServiceUser inbox, string messageId)
        {
            foreach (InboxMessageDisplay row in inbox.GetComponentsInChildren<InboxMessageDisplay>())
            {
                if (row.message.id == messageId)
                {
                    row.claimButton.SimulateClick();
                    return;
                }
            }
            throw new InvalidOperationException("no row for " + messageId);
        }

        [Fact]
        public void InboxMessagesBecomeActionsAndClaimingAGiftAddsItsCoins()
        {
            Player player = Setup();
            long start = player.getBalance();
            // Four messages arrive; m4 has an unknown type, so only three become actions, in their
            // original order.
            InboxService service = InboxWith(player,
                "{'type':'gift_action','message_id':'m1','coins':500}," +
                "{'type':'inbox_info','message_id':'m2'}," +
                "{'type':'single_pack','message_id':'m3','pack':{'coinPackTag':'com.game.coinpack1','dollars':1.99,'coins':1000,'freeCoins':200}}," +
                "{'type':'no_such_action','message_id':'m4'}");
            // As the lobby and the machine join it: the inbox's coins go to the balance.
            service.onBalanceAdd += (amount, position) => player.addBalance(amount);
            // Stays false unless the inbox reports a purchase; the unpaid single pack must not set
            // it.
            bool bought = false;
            service.onPurchase += (pack, receipt, saleId, position) => bought = true;

            Assert.Equal(new[] { InboxActionType.INBOX_GIFT, InboxActionType.INBOX_INFO_MESSAGE, InboxActionType.INBOX_SINGLE_PACK },
                service.messages.ConvertAll(m => m.action.type).ToArray());
            InboxServiceUser inbox = OpenInbox(service);

            // Claiming the gift passes 500 through onBalanceAdd and removes m1, so the count goes
            // from 3 to 2.
            Claim(inbox, "m1");
            Assert.Equal(start + 500, player.getBalance());
            Assert.Equal(2, service.messageCount);

            // An info message is kept once claimed; an unpaid single pack stays and gives nothing.
            Claim(inbox, "m2");
            Claim(inbox, "m3");
            // Still 2: the info message and the unpaid single pack both stay after being claimed.
            Assert.Equal(2, service.messageCount);
            Assert.False(bought);
            Assert.Equal(start + 500, player.getBalance());
        }

        [Fact]
        public void AnInboxDiscountRaisesTheStorePacksAndOpensTheRightStore()
        {
            Player player = Setup();
            // Base values are 1000 coins, 200 free coins and 10 for the last argument, which the
            // later 20% diamond discount raises to 12.
            CoinPackData pack = new CoinPackData("com.game.coinpack1", 1.99, 1000, 200, 10);
            List<CoinPackData> packs = CoinStoreManager.instance.getCoinPacks();
            // The manager's pack list is emptied and refilled with this one pack, and the discount
            // then changes the pack object itself, which the asserts read.
            packs.Clear();
            packs.Add(pack);
            InboxService inbox = InboxWith(player,
                "{'type':'discount','discount_id':'d1','item1':'coinpack1','coin_increase_percent':'50'}," +
                "{'type':'discount','discount_id':'d2','item1':'coinpack1','coin_increase_percent':'0','diamond_increase_percent':'20'}");
            string opened = null;
            inbox.OnOpenStore += () => opened = "coins";
            inbox.OnOpenPremiumStore += () => opened = "premium";

            // The 50% coin discount adds half of 1000 + 200, which is 600, for a total of 1800.
            // The coin store event fires and the sale id becomes d1.
            inbox.ClaimMessage(inbox.messages[0]);
            Assert.Equal("coins", opened);
            Assert.Equal(1000 + 200 + 600, pack.totalCoins); // half of the 1200 the pack gave
            Assert.Equal("d1", CoinStoreManager.instance.coinStoreSaleId);

            // A discount of diamonds alone opens the premium store and replaces the coin discount.
            inbox.ClaimMessage(inbox.messages[0]);
            Assert.Equal("premium", opened);
            // Claiming d1 removed it, so the second claim of messages[0] was d2. Its 0% coin
            // increase puts the total back to 1200, and 20% of 10 diamonds gives 12.
            Assert.Equal(1200, pack.totalCoins);
            Assert.Equal(12, pack.totalDiamonds);
        }

        [Fact]
        public void WithNoAdReadyEachNetworkIsAskedInTurnAndTheGameGoesOn()
        {
            // Only an app id and a lobby placement are configured, so each network's load fails.
            Player player = Setup(c =>
            {
                c.android_chartboost_app_id = "cb-app";
                c.FBAudienceAndroid_Configuration = new List<FBAudienceAndroidPlacementConfiguration>
                {
                    new FBAudienceAndroidPlacementConfiguration { placement = AdManager.OPENED_LOBBY_PLACEMENT, adPlacementId = "fb-placement" }
                };
            });
            AdManager ads = AdManager.instance;
            ads.setPlayer(player); // as the application's start does
            // Listed in the order AdManager asks them; the assertions below depend on that order.
            AdNetwork[] networks = { ads.GetComponent<ChartboostAdNetwork>(), ads.GetComponent<AppLovinAdNetwork>(), ads.GetComponent<FacebookAudienceAdNetwork>(), ads.GetComponent<MelriRiaAdNetwork>() };
            bool shown = false;
            ads.onInterstitialShow += () => shown = true;

            // The first two networks fail at once, the third is still loading, and the fourth has
            // not been asked. The fourth is asked only after the third fails, and its request to
            // the unreachable server fails within the RunUntil frames.
            ads.ShowInterstitial(AdManager.OPENED_LOBBY_PLACEMENT);
            Assert.True(networks[0].IsInterstitialLoadFailed(AdManager.OPENED_LOBBY_PLACEMENT));
            Assert.True(networks[1].IsInterstitialLoadFailed(AdManager.OPENED_LOBBY_PLACEMENT));
            Assert.True(networks[2].IsInterstitialBeingProcessed(AdManager.OPENED_LOBBY_PLACEMENT));
            Assert.False(networks[3].IsInterstitialBeingProcessed(AdManager.OPENED_LOBBY_PLACEMENT)); // not asked yet
            RunUntil(() => networks[3].IsInterstitialLoadFailed(AdManager.OPENED_LOBBY_PLACEMENT));
            Assert.True(networks[2].IsInterstitialLoadFailed(AdManager.OPENED_LOBBY_PLACEMENT));
            Assert.True(networks[3].IsInterstitialLoadFailed(AdManager.OPENED_LOBBY_PLACEMENT));
            Assert.False(shown);

            // A video asked of Facebook Audience fails to load, and the game goes on without one.
            List<string> exceptions = new List<string>();
            // Collects only exception-level log entries while the video is cached. The handler is
            // removed before the asserts so it cannot catch logs from later tests.
            Application.LogCallback onLog = (condition, stackTrace, type) => { if (type == LogType.Exception) exceptions.Add(condition); };
            Application.logMessageReceived += onLog;
            bool ready = false;
            ads.cacheVideoAd(() => ready = true);
            EngineLoop.Run(3);
            Application.logMessageReceived -= onLog;
            Assert.Empty(exceptions);
            Assert.False(ready);

            // A rewarded video with none ready is skipped at once, and nothing is rewarded.
            bool finished = false, skipped = false;
            // With no video ready, the skip callback runs before showVideoAd returns, which is why
            // no frame passes before the checks.
            ads.showVideoAd(new AdManager.VideoAdRequest(1000, 2, r => finished = true, r => skipped = true));
            Assert.True(skipped);
            Assert.False(finished);
        }

        [Fact]
        public void WithNobodyLoggedInToFacebookTheLoginStageStaysAndAGiftRequestFails()
        {
            Player player = Setup();
            // Inactive so the four button and text fields are set before the stage's Awake runs.
            GameObject stageObject = new GameObject("facebookloginstage");
            stageObject.SetActive(false);
            FacebookLoginStage stage = stageObject.AddComponent<FacebookLoginStage>();
            stage.m_ConnectRibbonButtonObj = Add<tk2dUIItem>("ribbon", stageObject.transform).gameObject;
            stage.m_ConnectCleanButtonObj = Add<tk2dUIItem>("clean", stageObject.transform).gameObject;
            stage.m_LaterButtonObj = Add<tk2dUIItem>("later", stageObject.transform).gameObject;
            stage.m_ConnectTextObj = Add<TMPro.TextMeshPro>("text", stageObject.transform).gameObject;
            stageObject.SetActive(true);
            stage.setPlayer(player);
            EngineLoop.Step();

            // A player who never connected is offered the gift ribbon; the login answers cancelled.
            Assert.True(stage.m_ConnectRibbonButtonObj.activeSelf);
            Assert.False(stage.m_ConnectCleanButtonObj.activeSelf);
            // The login comes back cancelled within the three frames, so the player is still not
            // connected and the game is not paused.
            stage.m_ConnectRibbonButtonObj.GetComponent<tk2dUIItem>().SimulateClick();
            EngineLoop.Run(3);
            // Unity's == reports a destroyed object as null, so this checks that the stage
            // survived the cancelled login.
            Assert.True(stage != null);
            Assert.False(player.didConnectToFB());
            Assert.False(PauseManager.sharedManager().isPaused);

            // A friend's request for coins, claimed in the inbox, is sent as the machine sends it.
            InboxService inbox = InboxWith(player,
                "{'type':'fb_gift','message_id':'g1','gift_type':'REQUEST_COINS','fb_sender_id':'friend1'}");
            bool failed = false, sent = false;
            // Forwarded the way the machine forwards it. With nobody logged in, the failure
            // callback runs during the Claim click itself, since no frame runs before the asserts.
            inbox.onSendGift += (recipients, giftType) =>
                FBGiftsService.instance.SendGift(recipients, giftType, type => sent = true, () => failed = true, () => { });
            Claim(OpenInbox(inbox), "g1");
            Assert.True(failed);
            Assert.False(sent);
        }

        [Fact]
        public void WithNobodyLoggedInTheFacebookPromotionPaysNothingAndTheFacebookBarAsksForLogin()
        {
            Player player = Setup();
            long start = player.getBalance();
            // Registered under the lobby folder for the ScreenLauncher that the promotion handler
            // creates.
            GameObject prefab = Prefab("FBConnectionPromotionScreen", Lobby + "/FBConnectionPromotionScreen");
            prefab.AddComponent<Screen>();
            FacebookPromotionScreen promo = prefab.AddComponent<FacebookPromotionScreen>();
            promo.backgroundObject = Add<SpriteRenderer>("background", prefab.transform).gameObject;
            promo.button = Add<tk2dUIItem>("connect", prefab.transform);
            promo.button.gameObject.AddComponent<BoxCollider>();
            promo.closeButtonObject = Add<tk2dUIItem>("close", prefab.transform).gameObject;
            promo.closeColliderObject = Add<tk2dUIItem>("outside", prefab.transform).gameObject;
            // Only getpromotion.php gets an answer. The promotion image comes back as the 400x200
            // PNG, and every other page gets an unsuccessful reply.
            Serve(page => page == "getpromotion.php" ? "{'success':true,'promotion_type':'fb_connection_promotion'," +
                "'pack':{'coins':5000,'premiumCoins':0},'image':'https://images.localhost/fbpromo.png'}" : null);
            try
            {
                // As the lobby opens it: the promotion the server picks, with the reward going to the balance.
                AdManager.instance.setPlayer(player);
                FacebookPromotionScreen screen = null;
                // Builds the screen the way the lobby does: load the texture, then Construct the
                // screen, or close it if the load fails; a finished connect pays its coins to the
                // balance.
                AdManager.instance.onShowPromotion += (data, placement) => new ScreenLauncher(data.prefabName, Lobby, s =>
                {
                    screen = s.GetComponent<FacebookPromotionScreen>();
                    data.loadPromotionTexture(texture => screen.Construct(texture, data, placement, player), () => screen.Close());
                    screen.onFacebookConnectDone = (coins, premiumCoins) => player.addBalance(coins);
                }).Launch(() => { });
                AdManager.instance.showPromotion(AdManager.OPENED_LOBBY_PLACEMENT);
                // Waits for the launcher's callback, then one more frame before pressing connect.
                RunUntil(() => screen != null);
                EngineLoop.Step();

                screen.button.SimulateClick(); // the login answers cancelled
                EngineLoop.Step();
                // The screen is not destroyed after the cancelled login, and the reward of 5000
                // coins is never paid.
                Assert.True(screen != null);
                Assert.Equal(start, player.getBalance());
            }
            finally
            {
                Serve(null);
            }

            // The Facebook bar of a player who never connected offers the ribbon and asks the owner to log in.
            GameObject barObject = new GameObject("FBBar");
            barObject.SetActive(false);
            HollywoodFBGuiComponent bar = barObject.AddComponent<HollywoodFBGuiComponent>();
            GameObject[] states = { new GameObject("connected"), new GameObject("notConnected"), new GameObject("ribbon") };
            tk2dUIItem login = Add<tk2dUIItem>("login", barObject.transform);
            Set(bar, "m_ConnectedStateObj", states[0]);
            Set(bar, "m_NotConnectedStateObj", states[1]);
            Set(bar, "m_FBRewardRibbon", states[2]);
            Set(bar, "m_UserNameTextObj", new GameObject("name"));
            Set(bar, "m_LogInBtn", login);
            barObject.SetActive(true);
            bool asked = false;
            bar.Create(() => asked = true);
            bar.UpdateState(FacebookManager.instance.isLoggedIn(), player);
            // In state order, connected, not connected and ribbon: a player who never connected
            // sees the not-connected state and the reward ribbon.
            Assert.Equal(new[] { false, true, true }, Array.ConvertAll(states, o => o.activeSelf));
            // The login button calls the callback given to Create, so the bar leaves the login
            // itself to its owner.
            login.SimulateClick();
            Assert.True(asked);
        }

        // ---- the Panda lobby's news stand ----

        [Fact]
        public void TheNewsStandPagesTheServersPromotionsAndEachPressDoesItsPromotionsAction()
        {
            Player player = Setup();
            // The item and download-layer prefabs are not registered; the stand reaches them only
            // through its private fields.
            GameObject itemPrefab = Prefab("NewsStandItem");
            PandaNewsStandItem itemCode = itemPrefab.AddComponent<PandaNewsStandItem>();
            itemCode.image = Add<SpriteRenderer>("image", itemPrefab.transform);
            itemCode.button = itemPrefab.AddComponent<tk2dUIItem>();
            GameObject layerPrefab = Prefab("DownloadLayer");
            layerPrefab.AddComponent<PandaSlotsLobbyStageDownloadLayer>();
            // The Panda lobby's GUI, whose machine press and download reports the stand hears.
            GameObject lobbyObject = new GameObject("PandaLobby");
            // The GUI stays inactive; the stand only uses its press event and its download
            // reports.
            lobbyObject.SetActive(false);
            PandaSlotsLobbyGUI gui = lobbyObject.AddComponent<PandaSlotsLobbyGUI>();
            string pressed = null;
            gui.OnMachinePress += machine => pressed = machine;
            PandaNewsStand stand = Add<PandaNewsStand>("NewsStand");
            SwipeAnimationComponent pages = Add<SwipeAnimationComponent>("pages", stand.transform);
            Set(stand, "m_GUI", gui);
            Set(stand, "m_ItemsContainer", pages);
            Set(stand, "m_ItemPrefab", itemPrefab);
            Set(stand, "m_DownloadLayerPrefab", layerPrefab);
            // With 400 between pages, three pages sit at x 0, 400 and 800.
            stand.itemSpacing = 400;
            // An unknown type and a promotion without an image get no page.
            Serve(page => page == "getpromotion.php" ? "{'success':true,'promotions':[" +
                "{'promotion_type':'pns_open_url','imgurl':'https://images.localhost/sale.png','url':'https://sale.localhost/','promoid':'p1'}," +
                "{'promotion_type':'poster','imgurl':'https://images.localhost/poster.png'}," +
                "{'promotion_type':'pns_open_machine','imgurl':'https://images.localhost/reefs.png','machine':'reefs','promoid':'p2'}," +
                "{'promotion_type':'pns_open_url','url':'https://none.localhost/','promoid':'p3'}," +
                "{'promotion_type':'panda_newsstand_nocta_promotion','imgurl':'https://images.localhost/news.png','promoid':'p4'}]}" : null);
            try
            {
                stand.Create(player); // as PandaLobby.Create does
                RunUntil(() => pages.GetComponentsInChildren<PandaNewsStandItem>().Length == 3);
            }
            finally
            {
                Serve(null);
            }

            PandaNewsStandItem[] shown = pages.GetComponentsInChildren<PandaNewsStandItem>();
            // Sorted by x so that index 0, 1 and 2 match the page order p1, p2 and p4.
            Array.Sort(shown, (a, b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
            Assert.Equal(new[] { 0f, 400f, 800f }, Array.ConvertAll(shown, i => i.transform.localPosition.x));
            // The width of 400 comes from the served PNG's header, which shows that each page
            // loaded its image.
            Assert.All(shown, i => Assert.Equal(400, i.image.sprite.texture.width));
            // p1 opens its URL, the last entry in the opened-URL list; p4 has no action; p2
            // reports its machine through the GUI's press event.
            shown[0].button.SimulateClick();
            Assert.Equal("https://sale.localhost/", Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
            shown[2].button.SimulateClick(); // no call to action
            Assert.Null(pressed);
            shown[1].button.SimulateClick();
            Assert.Equal("reefs", pressed);

            // The machine's download shows on its page, which holds the stand until it ends.
            gui.setStageDownloadProgress("reefs", 0.5f);
            // A progress report for reefs puts a download layer on p2's page and locks swiping.
            PandaSlotsLobbyStageDownloadLayer layer = shown[1].GetComponentInChildren<PandaSlotsLobbyStageDownloadLayer>();
            Assert.True(layer != null && shown[1].lockOnSwipe);
            // A successful completion hides the layer and releases the swipe lock.
            gui.onStageDownloadCompleted("reefs", true, null);
            Assert.False(layer.gameObject.activeSelf || shown[1].lockOnSwipe);
        }

        [Fact]
        public void RateUsAnswersThePromptAndASpecialGiftIsPaidWhenItsScreenCloses()
        {
            Player player = Setup();
            // Active from the start, so the window runs on the first frame.
            GameObject rateObject = new GameObject("RateWindow");
            rateObject.AddComponent<Screen>();
            RateWindow rate = rateObject.AddComponent<RateWindow>();
            rate.closeBtn = Add<tk2dUIItem>("close", rateObject.transform);
            rate.rateBtn = Add<tk2dUIItem>("rate", rateObject.transform);
            bool rated = false, declined = false;
            UniRate.Instance.OnUserAttemptToRate += () => rated = true;
            UniRate.Instance.OnUserDeclinedToRate += () => declined = true;
            EngineLoop.Step();

            // Pressing rate raises only the attempt event, and after one frame the window is
            // destroyed, which Unity's == shows as null.
            rate.rateBtn.SimulateClick();
            EngineLoop.Step();
            Assert.True(rated);
            Assert.False(declined);
            Assert.True(rate == null); // the window closed

            // Inactive so every display field is set before the screen's Awake.
            GameObject giftObject = new GameObject("SpecialGiftScreen");
            giftObject.SetActive(false);
            giftObject.AddComponent<Screen>();
            SpecialGiftScreen giftScreen = giftObject.AddComponent<SpecialGiftScreen>();
            giftScreen.background = Add<SpriteRenderer>("background", giftObject.transform).gameObject;
            giftScreen.currencyImageObj = Add<SpriteRenderer>("currency", giftObject.transform).gameObject;
            giftScreen.claimButtonObj = Add<tk2dUIItem>("claim", giftObject.transform).gameObject;
            giftScreen.messageTextObj = Add<tk2dTextMesh>("message", giftObject.transform).gameObject;
            giftScreen.giftAmountTextObj = Add<tk2dTextMesh>("amount", giftObject.transform).gameObject;
            giftObject.SetActive(true);
            EngineLoop.Step();

            // Coins 500 and a second amount of 20; the screen shows their sum, 520. Textures are
            // set on the gift ahead of Show.
            SpecialGift gift = new SpecialGift(500, 20, 0, "A gift", "bg.png", "coins.png");
            gift.singlePackTexture = new Texture2D(4, 4);
            gift.coinGraphicsTexture = new Texture2D(4, 4);
            long start = player.getBalance();
            // As the lobby pays it: the coins go to the balance once the screen has closed.
            giftScreen.Show(gift, () => player.addBalance(gift.Coins));
            // Showing the gift changes only the text; the balance stays the same until the screen
            // closes.
            Assert.Equal(Tools.getNumericFormatString(520), giftScreen.giftAmountTextObj.GetComponent<tk2dTextMesh>().text);
            Assert.Equal(start, player.getBalance());

            // The claim button closes the screen, and after one frame the close callback adds
            // gift.Coins, 500, not the 520 shown.
            giftScreen.claimButtonObj.GetComponent<tk2dUIItem>().SimulateClick();
            EngineLoop.Step();
            Assert.Equal(start + 500, player.getBalance());
        }

        [Fact]
        public void TheContactFormRejectsABadEmailAndClearsItWithoutSending()
        {
            Setup();
            GameObject screenObject = new GameObject("ContactUsScreen");
            screenObject.AddComponent<Screen>();
            ContactUsScreen form = screenObject.AddComponent<ContactUsScreen>();
            form.supportButton = Add<tk2dUIItem>("send", screenObject.transform);
            form.closeButton = Add<tk2dUIItem>("close", screenObject.transform);
            form.characterCounter = Add<tk2dTextMesh>("counter", screenObject.transform);
            form.textinputName = Add<tk2dUITextInput>("name", screenObject.transform);
            form.textinputEmail = Add<tk2dUITextInput>("email", screenObject.transform);
            form.textinputContent = Add<tk2dUITextInput>("content", screenObject.transform);
            form.nameInstructions = Add<tk2dTextMesh>("nameHint", screenObject.transform).gameObject;
            form.emailInsturctions = Add<tk2dTextMesh>("emailHint", screenObject.transform).gameObject;
            form.messageInstructions = Add<tk2dTextMesh>("messageHint", screenObject.transform).gameObject;
            form.graphicsLayer = new GameObject("graphics");
            // The email and message hints start hidden, so the asserts can tell which hint the
            // send turned on.
            form.emailInsturctions.SetActive(false);
            form.messageInstructions.SetActive(false);
            EngineLoop.Step();

            form.textinputName.Text = "Ann";
            // The email has no @, while the name and message are filled in.
            form.textinputEmail.Text = "ann.example.com";
            form.textinputContent.Text = "Hello";
            // Send shows the email hint, leaves the message hint off and empties the email field.
            form.supportButton.SimulateClick();

            Assert.True(form.emailInsturctions.activeSelf);
            Assert.False(form.messageInstructions.activeSelf);
            Assert.Equal(string.Empty, form.textinputEmail.Text);
        }
            [Fact]
        public void MoreGamesPlacesTheServersTilesTwoSmallOrOneWideALineInThreeLinesAndAPressOpensTheGame()
        {
            Player player = Setup();
            // Small and wide tiles share one setup: a background sprite child and a press item on
            // the root.
            GameObject small = Prefab("small"), wide = Prefab("wide");
            foreach (GameObject tilePrefab in new[] { small, wide })
            {
                MoreGamesTile tile = tilePrefab.AddComponent<MoreGamesTile>();
                tile.backgroundSprite = Add<SpriteRenderer>("image", tilePrefab.transform).gameObject;
                tile.onPressed = tilePrefab.AddComponent<tk2dUIItem>();
            }
            GameObject prefab = Prefab("MoreGamesScreen", Lobby + "/MoreGamesScreen");
            prefab.AddComponent<Screen>();
            MoreGamesScreen moreGames = prefab.AddComponent<MoreGamesScreen>();
            moreGames.moreGamesTileSmall = small;
            moreGames.moreGamesTileWide = wide;
            moreGames.closeButton = Add<tk2dUIItem>("close", prefab.transform);
            moreGames.backgroundSprite = Add<SpriteRenderer>("background", prefab.transform).gameObject;
            moreGames.graphicsLayer = new GameObject("graphics");
            moreGames.graphicsLayer.transform.parent = prefab.transform;
            // getmoregames.php: small, wide, small, small, wide; a lone small before a wide ends its line.
            string[] kinds = { "false", "true", "false", "false", "true" };
            string[] games = new string[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                games[i] = "{'image_url':'https://images.localhost/game" + i + ".png','game_url':'https://games.localhost/" + i + "','app_id':'app" + i + "','is_wide':" + kinds[i] + "}";
            }
            // Only getmoregames.php gets an answer; the background and tile images come back as
            // PNGs.
            Serve(page => page == "getmoregames.php" ? "{'success':true,'background':'https://images.localhost/more.png','games':[" + string.Join(",", games) + "]}" : null);
            MoreGamesScreen screen = null;
            try
            {
                AdManager.instance.preFetchMoreGames(player); // as the application's start does
                // Waits until all five tile entries from the server have arrived.
                RunUntil(() => AdManager.instance.getMoreGamesTilesList().Count == 5);
                // As the lobby opens it, once the images are loaded.
                AdManager.instance.showMoreGames((background, textures) => new ScreenLauncher("MoreGamesScreen", Lobby, s =>
                {
                    // The launcher's object may be a child of the screen, so the search goes up
                    // the hierarchy.
                    screen = s.GetComponentInParent<MoreGamesScreen>();
                    screen.loadMoreGames(AdManager.instance.getMoreGamesTilesList(), textures, background);
                }).Launch(() => { }));
                RunUntil(() => screen != null);
            }
            finally
            {
                Serve(null);
            }
            // One frame passes after loading before the tiles are read.
            EngineLoop.Step();

            MoreGamesTile[] tiles = screen.graphicsLayer.GetComponentsInChildren<MoreGamesTile>();
            Assert.Equal(new[] { "app0", "app1", "app2", "app3" }, Array.ConvertAll(tiles, t => t.tileData.app_id)); // a fourth line is dropped
            // The lines step down by 137: app0 at y 116, x -200; app1, which is wide, centred at
            // -21; app2 and app3 at -158, x -200 and 200. Each tile sits at z -1.
            Assert.Equal(new[] { new Vector3(-200, 116, -1), new Vector3(0, -21, -1), new Vector3(-200, -158, -1), new Vector3(200, -158, -1) },
                Array.ConvertAll(tiles, t => t.transform.localPosition));

            // app3's tile opens its game_url, ".../3".
            tiles[3].onPressed.SimulateClick();
            Assert.Equal("https://games.localhost/3", Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
        }
    }
}
