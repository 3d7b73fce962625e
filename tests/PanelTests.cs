/*
 * xUnit facts that drive the built scenes through the Play helper and check what the player would
 * see. Play.Start boots the game, optionally with a channel string, a `before` callback run ahead
 * of boot, or `keepPrefs` to carry PlayerPrefs over, and returns the log text. Play.Do runs
 * scripted steps such as click, wait, drag and type, and also returns the log. Shown, Get and
 * Coins read the scene and the coin count. Child names and child indexes used here follow the
 * order in which Scenes.Build creates them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    [Fact]
    public void StartReachesLevel1StartPanelAndLunchDelay()
    {
        string boot = Play.Start();
        Assert.Contains("TJSDK: Setup", boot);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        // WatchAdBtn stays hidden at first; the rate test below shows it appearing only after a
        // rating is confirmed.
        Assert.Contains("StartPanel: SoundBtn MusicONImg ShopEnterBtn ExchangeBtn StartPanelGoldCoinText=\"0\"", Play.Do("show"));
        Assert.False(Play.Shown("WatchAdBtn"));
        // After four seconds the delayed message is logged, and Lunch is active while Main is not.
        Assert.Contains("延时执行", Play.Do("wait 4"));
        Assert.True(Play.Shown("Lunch"));
        Assert.False(Play.Shown("Main"));
    }

    [Fact]
    public void StartPanelIconBannerAndDragHint()
    {
        // The bottom banner is logged at boot. The drag hint's hand has already moved by 2.5 s.
        // The icon appears between 2.5 s and 3.5 s and is hidden once the shop is entered.
        Assert.Contains("TJAds: would show the bottom banner", Play.Start());
        float hand = Play.Get<Transform>("Hand").localPosition.x;
        Play.Do("wait 2.5");
        Assert.False(Play.Shown("IconImage"));
        Assert.NotEqual(hand, Play.Get<Transform>("Hand").localPosition.x);
        Play.Do("wait 1");
        Assert.True(Play.Shown("IconImage"));
        Assert.Contains("would open the icon's link", Play.Do("click IconImage"));
        Play.Do("click ShopEnterBtn", "wait 0.2");
        Assert.False(Play.Shown("IconImage"));

        // On this channel the icon never appears, even after the same wait.
        Play.Start("jiuyou");
        Play.Do("wait 4");
        Assert.False(Play.Shown("IconImage"));
    }

    [Fact]
    public void SoundSwitchStopsTheMusicAndIsRemembered()
    {
        Play.Start();
        Assert.True(Play.Get<AudioSource>("AudioManager").isPlaying);
        Play.Do("click SoundBtn");
        Assert.False(Play.Get<AudioSource>("AudioManager").isPlaying);
        Assert.True(Play.Shown("MusicOffImg"));
        Assert.False(Play.Shown("MusicONImg"));

        // A restart that keeps PlayerPrefs keeps the music off, so the switch is saved rather than
        // held in memory.
        Play.Start(keepPrefs: true);
        Assert.True(Play.Shown("MusicOffImg"));
        Assert.False(Play.Get<AudioSource>("AudioManager").isPlaying);
        Play.Do("click SoundBtn");
        Assert.True(Play.Get<AudioSource>("AudioManager").isPlaying);
    }

    /// <summary>
    /// Child indexes follow Scenes.Build: under a skin, 0 is the knife, 1 Locked, 2 Owned and 3
    /// Selected; under a card, 0 is Face.
    /// </summary>
    static bool Marker(string skin, int child) => Play.Get<Transform>(skin).GetChild(child).gameObject.activeSelf;

    [Fact]
    public void ShopSelectsOwnedSkinsAndSellsLockedOnesForHundredCoins()
    {
        Play.Start();
        Assert.Contains("TJGsa: event SkinPanel", Play.Do("click ShopEnterBtn"));
        Assert.False(Play.Shown("Products"));
        // Skin0 starts selected and Skin1 locked. With 0 coins, clicking Skin1 shows a toast and
        // leaves it locked.
        Assert.True(Marker("Skin0", 3));
        Assert.True(Marker("Skin1", 1));
        Assert.Contains("Toast: 金币不足", Play.Do("click Skin1"));
        Assert.True(Marker("Skin1", 1));

        // With 150 coins the buy costs 100, leaving 50. Skin1 becomes selected, Skin0 loses the
        // marker, and Trail1, at the same index, turns on.
        GameDataManage.GoldCoin = 150;
        Assert.Contains("TJGsa: event Skin1", Play.Do("click Skin1"));
        Assert.Equal(50, Play.Coins);
        Assert.True(Marker("Skin1", 3));
        Assert.False(Marker("Skin0", 3));
        Assert.True(Play.Shown("Trail1"));

        // Selecting an already owned skin costs nothing and swaps the trail back to Trail0.
        Play.Do("click Skin0");
        Assert.Equal(50, Play.Coins);
        Assert.True(Marker("Skin0", 3));
        Assert.True(Play.Shown("Trail0"));
        Assert.False(Play.Shown("Trail1"));
    }

    [Fact]
    public void CoinPacksShowOnHuaweiAndUnpaidPurchasesAddNothing()
    {
        Play.Start("huawei");
        Play.Do("click ShopEnterBtn");
        // On this channel the product buttons answer, but with no paid purchase each shows a
        // failure toast and adds no coins.
        Assert.Contains("Toast: 购买失败", Play.Do("click Product1Btn"));
        Assert.Contains("Toast: 购买失败", Play.Do("click Product2Btn"));
        Assert.Equal(0, Play.Coins);
    }

    [Fact]
    public void SkinsListSnapsToAPageAndBackShrinksTheShop()
    {
        Play.Start();
        Play.Do("click ShopEnterBtn", "drag SkinsList 0.45", "wait 0.5");
        // Pages are one unit wide, so resting on page 2 puts the content at x −2. The centred
        // knife grows to 1.5 while its neighbours stay below 1.
        Assert.Equal(-2f, Play.Get<RectTransform>("Skins").anchoredPosition.x, 3);
        Assert.Equal(1.5f, Play.Get<Transform>("Knife2").localScale.x, 3);
        Assert.True(Play.Get<Transform>("Knife1").localScale.x < 1f);
        // A short flick, short of halfway, still turns one page.
        Play.Do("drag SkinsList 0.45 -100", "wait 0.5");
        // From page 2 the flick moves to page 3, content x −3.
        Assert.Equal(-3f, Play.Get<RectTransform>("Skins").anchoredPosition.x, 3);

        Play.Do("click ShopPanelBackBtn", "wait 0.1");
        // The back button scales the shop down over a short animation: mid-way at 0.1 s, hidden by
        // 0.3 s with StartPanel shown again.
        Assert.True(Play.Get<Transform>("ShopPanel").localScale.x < 1f);
        Play.Do("wait 0.2");
        Assert.False(Play.Shown("ShopPanel"));
        Assert.True(Play.Shown("StartPanel"));
    }

    [Fact]
    public void GiftCodesPayOnceAndAnswerEachFault()
    {
        Play.Start();
        Assert.Contains("TJGsa: event GiftPanel", Play.Do("click ExchangeBtn"));
        // An empty field shows a toast. The first code pays 10 and is refused on reuse. A second
        // code brings the total to 30. Each malformed code shows the error toast and leaves the
        // total at 30.
        Assert.Contains("Toast: 请输入兑换码", Play.Do("click GiftPanelConfirmBtn"));
        Play.Do("type GiftPanelInputField ACQPZ00042", "click GiftPanelConfirmBtn");
        Assert.Equal(10, Play.Coins);
        Assert.Contains("Toast: 此兑换码已经解锁过", Play.Do("click GiftPanelConfirmBtn"));
        Play.Do("type GiftPanelInputField BCQPZ00001", "click GiftPanelConfirmBtn");
        Assert.Equal(30, Play.Coins);
        foreach (string wrong in new[] { "ACQPZ0004", "CCQPZ00001", "ACQPZ00000", "XCQPZ00001" })
        {
            Assert.Contains("Toast: 输入兑换码错误", Play.Do("type GiftPanelInputField " + wrong, "click GiftPanelConfirmBtn"));
        }
        Assert.Equal(30, Play.Coins);
        Play.Do("click GiftPanelBackBtn", "wait 0.3");
        Assert.True(Play.Shown("StartPanel"));
    }

    [Fact]
    public void RateConfirmOpensTheChannelStorePaysAndRecords()
    {
        Play.Start("huawei");
        // The 12.7 s wait must cover the first level ending plus GameComplete's 2 s timer, which
        // opens RatePanel while HasCommit is false.
        Play.Do("click StartPanel", "wait 12.7");
        Assert.True(Play.Shown("RatePanel"));
        string confirm = Play.Do("click ConfirmBtn");
        Assert.Contains("would open the huawei store", confirm);
        Assert.Contains("TJGsa: event RatePanel", confirm);
        Assert.Equal(10, Play.Coins);
        Assert.True(RatePanel.HasCommit);
        Assert.True(Play.Shown("WatchAdBtn"));

        // Once HasCommit is true, finishing a level no longer opens RatePanel.
        Play.Do("click StartPanel", "wait 12.7");
        Assert.False(Play.Shown("RatePanel"));
    }

    [Fact]
    public void RateCancelClosesAndLunchPaysAPendingRewardOnce()
    {
        Play.Start();
        Play.Do("click StartPanel", "wait 12.7", "click CancelBtn");
        Assert.False(Play.Shown("RatePanel"));
        Assert.True(Play.Shown("StartPanel"));
        Assert.Equal(0, Play.Coins);

        // With HasCommit preset before boot, Lunch pays the 10-coin reward and logs a message. The
        // restart that keeps prefs shows it is paid only once.
        Assert.Contains("恭喜您获得了评价奖励", Play.Start(before: () => PlayerPrefs.SetInt("HasCommit", 1)));
        Assert.Equal(10, Play.Coins);
        Play.Start(keepPrefs: true);
        Assert.Equal(10, Play.Coins);
    }

    [Fact]
    public void RewardCardsFlipThenShuffleThreeToNineRounds()
    {
        Play.Start();
        MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.RewardPanel);
        // Face of card 1 is shown by 1.5 s and hidden again by 4.3 s. By 6.8 s the shuffle has
        // finished.
        Play.Do("wait 1.5");
        Assert.True(Marker("CardImage1", 0));
        Play.Do("wait 2.8");
        Assert.False(Marker("CardImage1", 0));
        Play.Do("wait 2.5");
        // ShuffleCount is a private static field, so it is read by reflection.
        int rounds = (int)typeof(RewardPanel).GetField("ShuffleCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        Assert.InRange(rounds, 3, 9);
        // Each round moves card 1 one slot to the left, round the three slots.
        float[] slots = { -300f, 0f, 300f };
        // Card 1 starts in slot 0 (−300), and each round moves it one slot left, wrapping. For
        // example, 4 rounds give 4 % 3 = 1, then (3 − 1) % 3 = 2, which is x 300.
        Assert.Equal(slots[(3 - rounds % 3) % 3], Play.Get<RectTransform>("CardImage1").anchoredPosition.x, 1);
        // The layout group is switched off so the shuffled positions are not rearranged.
        Assert.False(Play.Get<HorizontalLayoutGroup>("Cards").enabled);
    }

    [Fact]
    public void HuaweiStartRestoresAndConsumesCoinPurchases()
    {
        // Two owned purchases are queued before boot. Restoring them adds 600 coins in total and
        // consumes both, leaving the owned list empty.
        Play.Start("huawei", before: () =>
        {
            TJIap.owned.Add(new TJIap.Param { product = { name = "一元金币" } });
            TJIap.owned.Add(new TJIap.Param { product = { name = "五元金币" } });
        });
        Assert.Equal(600, Play.Coins);
        Assert.Empty(TJIap.owned);
    }
}
