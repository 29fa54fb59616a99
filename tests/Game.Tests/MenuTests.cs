/*
 * Boots the game through Play, drives the main menu's panels by calls and taps, and checks the
 * save, on-screen texts and the next run's state. Currency is written into the save with Has
 * before the actions that spend it, and each test ends by requiring Play.Errors to be empty. The
 * first tests play whole menu jobs (settings, shop, talents, permanent upgrades, achievements,
 * welfare, quitting); the tests under the rules heading pin prices, refunds and limits with worked
 * numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

// The main menu's own jobs, as a player drives them; then the rules they rest on.
[Collection("Play")]
public class MenuTests
{
    /// <summary>Currency the player has: set in the save before the action.</summary>
    static void Has(int diamonds, int leaves)
    {
        // Diamonds are CurrencyGem and leaves are CurrencyBone; the save is written so the amounts
        // are in place before the next action.
        UserData u = Play.Save;
        u.CurrencyGem = diamonds;
        u.CurrencyBone = leaves;
        GlobalManager.saveUserData(u);
    }

    [Fact]
    public void SettingsAreSavedAndTheLanguageSwitchReloadsInChinese()
    {
        Play.Boot();
        // Quality 2 is picked, and the efficiency, music and sound switches are each called once,
        // leaving 0, 1 and 1 in the save.
        Play.Do("call UIMainController.OpenPanel SetupPanel", "call SetupPanel.PictureQuality 2", "call SetupPanel.LuminousEfficiency",
            "call SetupPanel.MusicSwitch", "call SetupPanel.SoundSwitch");
        Assert.Equal(new[] { 2, 0, 1, 1 }, new[] { Play.Save.GemPictureQuality, Play.Save.ISLuminousEfficiency, Play.Save.IsMusic, Play.Save.IsSound });
        // This is kept to show that the language switch reloads the menu: a different
        // UIMainController is found afterwards.
        var before = Play.Find<UIMainController>();

        Play.Do("call SetupPanel.OpenLanguageSwicth", "call SetupPanel.SwitchLanguage 1", "wait 0.1", "call TalentPanel.OpenPanel");

        Assert.NotSame(before, Play.Find<UIMainController>());
        Assert.Equal(1, Play.Save.Language);
        Assert.Equal("新手模式：怪物血量减半", Play.Find<UIMainController>().gemModeTips.text);
        Assert.Equal("富足开局", Play.Find<Talent>().talentName.text);
        Assert.True(Play.Find<SetupPanel>().icons[6].gameObject.activeSelf, "quality 2 kept after the reload");
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void ShopSellsLeavesAndSkinsAndTheBoardShowsTheChosenGround()
    {
        Play.Boot(u => u.CurrencyGem = 500);
        Play.Do("call ShopPanel.OpenTheStone 4"); // the first page opened shows the stones its first Start builds
        // Every StoneData row has one visible entry on the stone page.
        Assert.Equal(GameData.getAllData<StoneData>().Count, Play.Find<ShopPanel>().content.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Play.Do("call ShopPanel.OpenTheStone 7", "call GreenLeaf.ConfirmCost",
            "call ShopPanel.OpenTheStone 4", "call StoneSkin[1].ConfirmCost", "call StoneSkin[1].ConfirmCost",
            "call ShopPanel.OpenTheStone 5", "call MazeSkin[1].ConfirmCost", "call MazeSkin[1].ConfirmCost",
            "call ShopPanel.OpenTheStone 6", "call GroundSkin[2].ConfirmCost", "call GroundSkin[2].ConfirmCost",
            "call ShopPanel.OpenTheStone 3", "call Commodity[2].ConfirmCost"); // the diamond page: a pack for money is not sold
        // The diamond page shows three entries, and the pack sold for money only raises a notice.
        Assert.Equal(3, Play.Find<ShopPanel>().content.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.Equal("Purchases are not available", ConfirmPanel.current.content.text);

        UserData u = Play.Save;
        Assert.Equal(30, u.CurrencyBone);
        // Each skin's ConfirmCost is called twice but paid for once: 10 for the leaf pack, 50 for
        // the stone, 50 for the maze and 100 for the ground, 210 in all.
        Assert.Equal(500 - 10 - 50 - 50 - 100, u.CurrencyGem);
        // Index 1 on the stone and maze pages is choice 2, and index 2 on the ground page is
        // ground 3, so the battle board shows only its third ground.
        Assert.Equal(new[] { 2, 2, 3 }, new[] { u.ChooseStone, u.ChooseMazePurchase, u.ChooseGround });
        Assert.Contains(3, u.PurchaseGroud);
        var grounds = Play.Find<GemstoneController>().groundS;
        Assert.Equal(new[] { false, false, true }, grounds.Select(g => g.activeSelf));
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void TalentsUnlockUpgradeEquipAndChangeTheNextRun()
    {
        Play.Boot();
        Has(0, 100);
        Play.Do("call TalentPanel.OpenPanel", "call Talent[0].UnlockTalent", "call ConfirmPanel.Confirm",
            "call Talent[0].UpgradeTalent", "call Talent[0].EquipTalent");
        // Unlocking for 10 and upgrading for 20 leaves 70 of the 100; slot 0 now holds the talent
        // with state 2.
        Assert.Equal(70, Play.Save.CurrencyBone);
        Assert.Equal(2, Play.Save.EquiTalentsState[0]);

        Play.Do("call TalentPanel.ClosePanel", "call UIMainController.StartGamegScene false", "wait 0.1");
        Assert.Equal(400 + 200, GemstoneController.gc.goldCoin); // Rich Start at level 2

        Play.Do("call BtattleSetPanel.ReturnMenu", "call TalentPanel.OpenPanel", "call Equipment[0].CloseEquipment",
            "call TalentPanel.ClosePanel", "call UIMainController.StartGamegScene false", "wait 0.1");
        // CloseEquipment empties slot 0, so the next run starts on the plain 400 gold.
        Assert.Equal(400, GemstoneController.gc.goldCoin);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void PermanentUpgradesCostMoreEachLevelAndAreSaved()
    {
        Play.Boot(u => u.CurrencyGem = 490);
        Play.Do("call WelfarePanel.OpenPanel", "call WelfarePanel.SignInMethod", "call WelfarePanel.ClosePanel"); // 10 earned in the menu count
        Play.Do("call PermanentLifting.OpenPanel", "call PermanentLifting.AttackPower", "call PermanentLifting.AttackPower",
            "call PermanentLifting.AttackSpeed", "call PermanentLifting.AttackRange", "call PermanentLifting.AttackRange");

        UserData u = Play.Save;
        Assert.Equal(new[] { 2, 1, 1 }, new[] { u.AttackPowerLevel, u.AttackSpeedLevel, u.AttackRangeLevel });
        Assert.Equal(0, u.CurrencyGem); // 100 + 200 + 100 + 100; the second range level (200) is refused
        Assert.Contains(GameData.getText("65"), Tips());
        Play.Do("call PermanentLifting.ClosePanel", "call PermanentLifting.OpenPanel");
        // After two levels, the attack power price reads 300: 100, then 200, then 300, so it rises
        // by 100 a level. Reopening the panel shows that the levels were kept.
        Assert.Equal("300", Play.Find<PermanentLifting>().attackPowerGold.text);
        Assert.Equal("", Play.Errors);

        Play.Boot(u => u.AttackPowerLevel = u.AttackSpeedLevel = u.AttackRangeLevel = 20); // the next run's gem, 20 levels of each bought
        // A gem is made on tile (0, 0) and its info panel is opened, so its stats can be read.
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.5", "tap 0 0", "call UIController.CreateGem", "tap 0 0", "call UIController.InformationGem");
        var info = Play.Find<GemInforPanel>();
        Assert.Equal("Attack: 12(12)|Speed: 1.20|Range: 350", info.attackForce.text + "|" + info.attackSpeed.text + "|" + info.attackRange.text); // 10, 1.00, 300 unbought
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void AchievementIsCompletedByTheWaveReachedAndClaimedOnce()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1");
        for (int x = 0; x < 5; x++) Place(x, 0);
        Play.Do("tap 0 0", "call UIController.RetainGem");
        Fastest();
        WaitFor(() => GemstoneController.gc.wave >= 2, 10); // until wave 1 is over
        // Completion is not recorded while the run goes on; it is written when the forced end
        // settles the run.
        Assert.Empty(Play.Save.Achievementfinishs);
        Play.Do("call BtattleSetPanel.ForcedEndGame", "wait 0.5");
        Assert.Equal(new[] { 1 }, Play.Save.Achievementfinishs); // "Reach wave 1"

        // Back at the menu, the reminder and the claim button show for the achievement that is
        // finished but not yet claimed.
        Play.Do("call FailureInterface.StartAgain", "wait 0.1", "call AchievementPanel.OpenPanel");
        Assert.True(Play.Find<UIMainController>().reminderAchievement.gameObject.activeSelf);
        Assert.True(Play.Find<Achievement>().diamonds.gameObject.activeSelf, "the claim button shows");
        Play.Do("call Achievement.RewardAch", "call AchievementPanel.ClosePanel", "call AchievementPanel.OpenPanel");

        // Claiming pays 10 diamonds once and records the achievement in AchievementReceives; when
        // the panel is reopened, the claim button and the reminder are hidden.
        Assert.Equal(10, Play.Save.CurrencyGem);
        Assert.Equal(new[] { 1 }, Play.Save.AchievementReceives);
        Assert.False(Play.Find<Achievement>().diamonds.gameObject.activeSelf, "no claim button once claimed");
        Assert.True(Play.Find<Achievement>().unlockText.gameObject.activeSelf);
        Assert.False(Play.Find<UIMainController>().reminderAchievement.gameObject.activeSelf);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void WelfareAdSignInAdSlotDrawAndEntryReward()
    {
        Play.Boot(u => { u.WelfareTime = int.Parse(DateTime.Now.ToString("yyyyMMdd")); u.CustomsCount = 35; u.NumberPassesAds = 1; }); // today's best wave 35
        Play.Do("call WelfarePanel.OpenPanel", "call WelfarePanel.WelfareClick 1");
        Assert.Contains(GameData.getText("330"), Tips()); // no ad is ready
        Assert.Equal(0, Play.Save.CurrencyGem);
        Play.Find<Example>().FinishRewardAdForTest(); // the sign-in ad played to the end
        // The finished sign-in ad pays 20 diamonds.
        Assert.Equal(20, Play.Save.CurrencyGem);
        Play.Find<Example>().LoadRewardAdForTest();
        Play.Do("call WelfarePanel.WelfareClick 4");
        Play.Find<Example>().FinishRewardAdForTest();
        // The ad on entry 4 adds 2 more and takes NumberPassesAds from 1 to 0.
        Assert.Equal(22, Play.Save.CurrencyGem);
        Assert.Equal(0, Play.Save.NumberPassesAds);

        Play.Do("call WelfarePanel.FreeLuckDrawMethod", "call WelfarePanel.OpenDraw", "call WelfarePanel.CloseDraw");
        // The draw's prize is read from its counter text, so the sums hold whichever currency it
        // was paid in.
        int won = int.Parse(Play.Find<WelfarePanel>().drawCountText.text);
        Assert.Equal(22, Play.Save.CurrencyGem + Play.Save.CurrencyBone - won); // the prize is paid in diamonds or leaves
        Assert.False(Play.Find<WelfarePanel>().wefareMasks[0].activeSelf, "the wave-30 entry reward is open");
        Play.Do("call WelfarePanel.CustomsReward 0");
        Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, Play.Save.WelfareReceives);
        // The entry reward adds Consts.ENTRY_AWARD[0] on top of the 22 counted before the draw.
        Assert.Equal(22 + Consts.ENTRY_AWARD[0], Play.Save.CurrencyGem + Play.Save.CurrencyBone - won);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void EscapeAsksToQuitAndTheForumLinkOpens()
    {
        Play.Boot();
        // JumpForum is checked through the OpenURL line it writes to the output.
        Assert.Contains("OpenURL https://www.taptap.com/topic/9659862", Output("call UIMainController.JumpForum"));
        Play.Do("key Escape");
        // Escape opens the quit confirmation with text 365; Cancel leaves quitRequested false, and
        // Confirm sets it.
        Assert.Equal(GameData.getText("365"), ConfirmPanel.current.content.text);
        Play.Do("call ConfirmPanel.Cancel");
        Assert.False(Application.quitRequested);
        Play.Do("key Escape", "call ConfirmPanel.Confirm");
        Assert.True(Application.quitRequested);
        Assert.Equal("", Play.Errors);
    }

    // ---- the rules ----

    [Fact]
    public void TalentRefundIsEightyPercentOfUnlockAndUpgrades()
    {
        Play.Boot();
        Has(0, 100);
        // Talent 2 is unlocked for 10 and equipped, so 30 + 10 + 10 = 50 of the 100 leaves are
        // spent before any refund.
        Play.Do("call TalentPanel.OpenPanel",
            "call Talent[0].UnlockTalent", "call ConfirmPanel.Confirm", "call Talent[0].UpgradeTalent", // paid 10 + 20
            "call Talent[1].UnlockTalent", "call ConfirmPanel.Confirm",                                   // paid 10
            "call Talent[2].UnlockTalent", "call ConfirmPanel.Confirm", "call Talent[2].EquipTalent",
            "call TalentPanel.TalentRecovery");
        Assert.Equal(50, Play.Save.CurrencyBone);
        // The third entry in the list is the equipped talent.
        Talent equipped = Play.Find<TalentPanel>().content.transform.Cast<Transform>().ElementAt(2).GetComponent<Talent>();
        Assert.False(equipped.talentRecoveryButton.gameObject.activeSelf, "an equipped talent offers no refund");

        Play.Do("call Talent[0].TalentRecovery", "call ConfirmPanel.Confirm");
        // Refunds are 80%: talent 0 returns 0.8 * (10 + 20) = 24, and talent 1 returns 0.8 * 10 =
        // 8.
        Assert.Equal(50 + 24, Play.Save.CurrencyBone);
        Play.Do("call Talent[1].TalentRecovery", "call ConfirmPanel.Confirm");
        Assert.Equal(50 + 24 + 8, Play.Save.CurrencyBone);
        // Refunded talents go back to level 0 and state 0; the equipped talent stays at level 1
        // with state 2.
        Assert.Equal(new[] { 0, 0, 1 }, Play.Save.talents.Take(3));
        Assert.Equal(new[] { 0, 0, 2 }, Play.Save.talentsState.Take(3));
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void SlotNPricesAtIndexNMinusOne()
    {
        Play.Boot();
        Has(500, 0);
        Play.Do("call TalentPanel.OpenPanel", "call Equipment[1].UnlockEquipment");
        // The confirmation for slot 1 names a price of 188 diamonds.
        Assert.Contains("188", ConfirmPanel.current.content.text);
        Play.Do("call ConfirmPanel.Confirm");
        Assert.Equal(500 - 188, Play.Save.CurrencyGem);

        Play.Do("call Equipment[5].UnlockEquipment", "call ConfirmPanel.Confirm"); // 1088: too dear
        Assert.Contains(GameData.getText("65"), Tips());
        Play.Do("call Equipment[2].UnlockEquipment", "call ConfirmPanel.Confirm");
        // Slot 2 costs 288. Slot 0 was already open, so slots 0 to 2 show state 1 and the refused
        // slot 5 stays shut with 3 and 4.
        Assert.Equal(500 - 188 - 288, Play.Save.CurrencyGem);
        Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, Play.Save.EquiTalentsState);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void WelfareResetsOnALaterServerDayOnly()
    {
        string today = DateTime.Now.ToString("yyyyMMdd"), yesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd"); // the server stand-in's clock
        // Builds the edit made to the save at boot: a welfare day, three received entries and a
        // best wave of 35, so that any reset shows.
        Action<UserData> claimed(string day) => u =>
        {
            u.WelfareTime = int.Parse(day);
            u.WelfareReceives = new[] { 1, 1, 1, 0, 0, 0 };
            u.CustomsCount = 35;
        };

        Play.Boot(claimed(today)); // the same day: kept
        Play.Do("call WelfarePanel.OpenPanel");
        Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, Play.Save.WelfareReceives);
        Assert.Equal(35, Play.Save.CustomsCount);

        // HOST is a private static field of ApiManager, so it is reached through reflection to be
        // restored after the offline boot.
        FieldInfo host = typeof(ApiManager).GetField("HOST", BindingFlags.NonPublic | BindingFlags.Static);
        string online = Environment.GetEnvironmentVariable("GAME_API_HOST");
        Environment.SetEnvironmentVariable("GAME_API_HOST", "http://127.0.0.1:1/gateway/api/"); // the server is away
        // Both the variable and HOST are set back, so the unreachable host used by the offline
        // boot does not carry into later calls.
        try { Play.Boot(claimed(yesterday)); Play.Do("call WelfarePanel.OpenPanel"); }
        finally { Environment.SetEnvironmentVariable("GAME_API_HOST", online); host.SetValue(null, online); }
        // With the server unreachable, no server day is known, and GlobalManager.welfareTime stays
        // 0.
        Assert.Equal(0, GlobalManager.welfareTime);
        Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, Play.Save.WelfareReceives); // no reset on the device's own clock
        Assert.Equal(new[] { false, false, true }, Play.Find<WelfarePanel>().wefareImgs.Select(g => g.activeSelf)); // the offline layout

        Play.Do("call WelfarePanel.ClosePanel", "call WelfarePanel.OpenPanel"); // the server is back: a later day there
        // The server's day is later than the saved one, so the entries and the best wave are
        // cleared and today is stored.
        Assert.Equal(new int[6], Play.Save.WelfareReceives);
        Assert.Equal(0, Play.Save.CustomsCount);
        Assert.Equal(int.Parse(today), Play.Save.WelfareTime);
        Play.Do("call WelfarePanel.SignInMethod"); // the new day's sign-in
        // Signing in on the new day pays 10 diamonds and marks entry 0.
        Assert.Equal(10, Play.Save.CurrencyGem);
        Assert.Equal(1, Play.Save.WelfareReceives[0]);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void GoldBoughtWithDiamondsIsCappedAtTenThousandARun()
    {
        Play.Boot(u => u.CurrencyGem = 500);
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1", "call ShopPanel[1].PageInformationDisplay 1");
        // The run has already bought 9800 gold with diamonds.
        Play.Save.PurchaseGoldCoins = 9800;
        GlobalManager.saveUserData(Play.Save);
        Play.Do("call Commodity[0].ConfirmCost", "call Commodity[0].ConfirmCost"); // up to 10,000: sold
        // Each pack is 100 gold for 10 diamonds: 400 + 200 = 600 gold, 500 - 20 = 480 diamonds and
        // 9800 + 200 = 10000 bought.
        Assert.Equal(600, GemstoneController.gc.goldCoin);
        Assert.Equal(480, Play.Save.CurrencyGem);

        Play.Do("call Commodity[0].ConfirmCost"); // 10,100: refused
        Assert.Contains(GameData.getText("454"), Tips());
        Assert.Equal(600, GemstoneController.gc.goldCoin);
        Assert.Equal(480, Play.Save.CurrencyGem);
        // The refused pack leaves gold, diamonds and the bought count unchanged at the cap.
        Assert.Equal(10000, Play.Save.PurchaseGoldCoins);

        Play.Do("call BtattleSetPanel.RestartStart", "call Commodity[0].ConfirmCost"); // a new run starts a new count
        // The restarted run counts from zero, so the pack is sold again: the count is 100 and 470
        // diamonds remain.
        Assert.Equal(100, Play.Save.PurchaseGoldCoins);
        Assert.Equal(470, Play.Save.CurrencyGem);
        Assert.Equal("", Play.Errors);
    }
}
