using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>Coin store, inbox, ads, Facebook gifts and the contact form.</summary>
    public class ServicesTests : EngineTest
    {
        /// <summary>The platform store's paid answer, which only a test can give.</summary>
        class PaidItem : IPurchasableItem
        {
            public PaidItem(string id) { Id = id; }
            public string Id { get; private set; }
            public string receipt { get { return "test-receipt"; } }
        }

        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            return go.AddComponent<T>();
        }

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
            throw new MissingMethodException(method);
        }

        [Fact]
        public void CoinStoreListsPacksAndOnlyAPaidPurchaseAddsThePacksCoins()
        {
            Player player = new Player();
            long start = player.getBalance();

            GameObject storeObject = new GameObject("CoinStoreScreen");
            storeObject.AddComponent<Screen>();
            CoinStoreScreen store = storeObject.AddComponent<CoinStoreScreen>();
            store.buyButton = Add<tk2dUIItem>("buy", storeObject.transform);
            store.closeButton = Add<tk2dUIItem>("close", storeObject.transform);
            store.coinPackButtons = new tk2dUIItem[2];
            for (int i = 0; i < 2; i++)
            {
                store.coinPackButtons[i] = Add<tk2dUIItem>("pack" + i, storeObject.transform);
                store.coinPackButtons[i].gameObject.AddComponent<CoinPackButton>();
            }
            store.coinPacks = new List<CoinPackData>
            {
                new CoinPackData("com.game.coinpack1", 1.99, 1000, 200, 0),
                new CoinPackData("com.game.coinpack2", 4.99, 5000, 1000, 5)
            };
            // As the lobby joins it: a bought pack's total coins go to the balance.
            store.onStorePurchase = (pack, reciept) => player.addBalance(pack.totalCoins);
            EngineLoop.Step();

            Assert.Equal("com.game.coinpack2", store.coinPackButtons[1].GetComponent<CoinPackButton>().coinPackID);

            store.coinPackButtons[1].SimulateClick();
            store.buyButton.SimulateClick();
            EngineLoop.Run(3);
            Assert.Equal(start, player.getBalance());

            CallPrivate(store, "onItemPurchased", new PaidItem("com.game.coinpack2"), "test-receipt", Vector3.zero);
            Assert.Equal(start + 6000, player.getBalance());
        }

        static JSONObject Json(string text) { return new JSONObject(text.Replace('\'', '"')); }

        static InboxService InboxWith(Player player, string messages)
        {
            InboxService service = InboxService.instance;
            service.Setup(player);
            CallPrivate(service, "loadMessages", Json("{'success':true,'messages':[" + messages + "]}"));
            return service;
        }

        static InboxMessageDisplay Row(InboxMessage message)
        {
            InboxMessageDisplay row = Add<InboxMessageDisplay>("row");
            row.claimButton = Add<tk2dUIItem>("claim", row.transform);
            row.DisplayMessage(message);
            return row;
        }

        [Fact]
        public void InboxMessagesBecomeActionsAndAClaimedGiftAddsItsCoins()
        {
            Player player = new Player();
            long start = player.getBalance();
            InboxService inbox = InboxWith(player,
                "{'type':'gift_action','message_id':'m1','coins':'500'}," +
                "{'type':'inbox_info','message_id':'m2'}," +
                "{'type':'no_such_action','message_id':'m3'}");
            inbox.onBalanceAdd += (amount, position) => player.addBalance(amount);

            Assert.Equal(2, inbox.messageCount);
            Assert.Equal(InboxActionType.INBOX_GIFT, inbox.messages[0].action.type);
            Assert.Equal(InboxActionType.INBOX_INFO_MESSAGE, inbox.messages[1].action.type);

            InboxMessage gift = inbox.messages[0];
            Row(gift);
            inbox.ClaimMessage(gift);
            Assert.Equal(start + 500, player.getBalance());
            Assert.Equal(1, inbox.messageCount);

            // An info message reports that it is kept: claiming it leaves it in the inbox.
            InboxMessage info = inbox.messages[0];
            Row(info);
            inbox.ClaimMessage(info);
            Assert.Equal(1, inbox.messageCount);
        }

        [Fact]
        public void InboxDiscountRaisesTheStorePacksAndOpensTheRightStore()
        {
            CoinPackData pack = new CoinPackData("com.game.coinpack1", 1.99, 1000, 200, 10);
            List<CoinPackData> packs = CoinStoreManager.instance.getCoinPacks();
            packs.Clear();
            packs.Add(pack);
            InboxService inbox = InboxWith(new Player(),
                "{'type':'discount','discount_id':'d1','item1':'coinpack1','coin_increase_percent':'50'}," +
                "{'type':'discount','discount_id':'d2','item1':'coinpack1','coin_increase_percent':'0','diamond_increase_percent':'20'}");
            string opened = null;
            inbox.OnOpenStore += () => opened = "coins";
            inbox.OnOpenPremiumStore += () => opened = "premium";

            inbox.ClaimMessage(inbox.messages[0]);
            Assert.Equal("coins", opened);
            Assert.Equal(1200, pack.coinsBeforeDiscount);
            Assert.Equal(1000 + 200 + 600, pack.totalCoins);
            Assert.Equal("d1", CoinStoreManager.instance.coinStoreSaleId);

            // A discount of diamonds alone opens the premium store and replaces the coin discount.
            inbox.ClaimMessage(inbox.messages[0]);
            Assert.Equal("premium", opened);
            Assert.Equal(1200, pack.totalCoins);
            Assert.Equal(12, pack.totalDiamonds);
            packs.Clear();
        }

        [Fact]
        public void WithNoVideoReadyTheVideoRequestIsSkippedAndNothingIsRewarded()
        {
            bool finished = false, skipped = false;
            AdManager.VideoAdRequest request = new AdManager.VideoAdRequest(1000, 2,
                (r) => finished = true, (r) => skipped = true);

            AdManager.instance.showVideoAd(request);

            Assert.True(skipped);
            Assert.False(finished);
        }

        [Fact]
        public void ARequestedFacebookGiftFailsWhenNobodyIsLoggedIn()
        {
            InboxService inbox = InboxWith(new Player(),
                "{'type':'fb_gift','message_id':'g1','gift_type':'REQUEST_COINS','fb_sender_id':'friend1'}");
            bool failed = false, sent = false;
            // As the machine joins it: a gift request from the inbox is sent through FBGiftsService.
            inbox.onSendGift += (recipients, giftType) =>
                FBGiftsService.instance.SendGift(recipients, giftType, (type) => sent = true, () => failed = true, () => { });

            Row(inbox.messages[0]);
            inbox.ClaimMessage(inbox.messages[0]);

            Assert.False(FacebookManager.instance.isLoggedIn());
            Assert.True(failed);
            Assert.False(sent);
        }

        [Fact]
        public void ContactFormRejectsABadEmailAndClearsItWithoutSending()
        {
            GameObject screenObject = new GameObject("ContactUsScreen");
            screenObject.AddComponent<Screen>();
            ContactUsScreen form = screenObject.AddComponent<ContactUsScreen>();
            form.supportButton = Add<tk2dUIItem>("send", screenObject.transform);
            form.closeButton = Add<tk2dUIItem>("close", screenObject.transform);
            form.textinputName = Add<tk2dUITextInput>("name", screenObject.transform);
            form.textinputEmail = Add<tk2dUITextInput>("email", screenObject.transform);
            form.textinputContent = Add<tk2dUITextInput>("content", screenObject.transform);
            form.nameInstructions = Add<tk2dTextMesh>("nameHint", screenObject.transform).gameObject;
            form.emailInsturctions = Add<tk2dTextMesh>("emailHint", screenObject.transform).gameObject;
            form.messageInstructions = Add<tk2dTextMesh>("messageHint", screenObject.transform).gameObject;
            form.graphicsLayer = new GameObject("graphics");
            form.emailInsturctions.SetActive(false);
            form.messageInstructions.SetActive(false);
            EngineLoop.Step();

            form.textinputName.Text = "Ann";
            form.textinputEmail.Text = "ann.example.com";
            form.textinputContent.Text = "Hello";
            form.supportButton.SimulateClick();

            Assert.True(form.emailInsturctions.activeSelf);
            Assert.False(form.messageInstructions.activeSelf);
            Assert.Equal(string.Empty, form.textinputEmail.Text);
        }
    }
}
