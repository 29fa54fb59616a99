using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The actions on a selected gem, the recipe book and its purchases, the run's economy and the
// battle settings, driven through the start as a player; then the rules they rest on (recipes, upgrade levels,
// evolve and swap without the gold, the probability lift's limit and roll). "seed n" fixes the gem rolls (seeds picked for the
// gems named in each comment; tile (x, z) is column x+16, row z+16).
[Collection("Play")]
public class GemActionTests
{
    static GemstoneController Gc => GemstoneController.gc;
    static UIController Uic => Gc.uic;

    /// <summary>A first launch and a new run, placing.</summary>
    static void NewRun(Action<UserData> save = null)
    {
        Play.Boot();
        if (save != null)
        {
            save(Play.Save);
            GlobalManager.saveUserData(Play.Save);
        }
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.5");
    }

    /// <summary>Five gems on row z, x = 0..4, rolled from the seed.</summary>
    static void PlaceRow(int seed, int z)
    {
        Play.Do("seed " + seed);
        for (int x = 0; x < 5; x++) Place(x, z);
        Play.Do("wait 0.1");
    }

    static Gemstone GemAt(int x, int z) => Tile(x, z).gem == null ? null : Tile(x, z).gem.GetComponent<Gemstone>();
    static int[] Buttons() => Enumerable.Range(0, Uic.buttonGroup.Count).Where(i => Uic.buttonGroup[i].gameObject.activeSelf).ToArray();

    /// <summary>Speed x8, then frames until the wave is over and the next placing starts.</summary>
    static void NextRound()
    {
        Fastest();
        WaitFor(() => Gc.gs == GemstoneController.GameState.放置, 30);
    }

    // R1 S1 Q1 T1 S1. The recipe button on R1 makes Bloodstone; in the wave it evolves for 50 gold, stops,
    // changes its attack mode and all gems' mode; a wall is removed; the gem swaps with a wall for 200 gold.
    [Fact]
    public void RecipeEvolveStopModesWallAndSwap()
    {
        NewRun();
        PlaceRow(11, 0);
        Play.Do("tap 0 0");
        Assert.Equal(new[] { 1, 2 }, Buttons());
        Assert.Equal("Bloodstone", Uic.ubprs.Single().nameText.text);
        Play.Do("call UpgradeBUtton.ButtonClick");
        Assert.Equal(41, GemAt(0, 0).ID);
        Assert.Equal(Floor.FloorCategory.Stone, Tile(1, 0).elementCategory);

        Play.Do("tap 0 0");
        Assert.Equal(new[] { 1, 8, 9, 10 }, Buttons());
        Play.Do("call UIController.EvolutionGem");
        Assert.Equal(42, GemAt(0, 0).ID);
        Assert.Equal(350, Gc.goldCoin);

        Play.Do("tap 0 0", "call UIController.StopGem");
        Assert.False(GemAt(0, 0).isAttackStopped); // false: not attacking
        Play.Do("call UIController.InformationGem", "call GemInforPanel.AttackModeModify", "call GemInforPanel.ClosePanel");
        Assert.Equal(GemAttackMode.攻击最后, GemAt(0, 0).gemAttackMode);
        Play.Do("call UIController.GemAttackModeAllPanel true", "call UIController.GemAttackModeAll 3");
        Assert.Equal(GemAttackMode.攻击血量最大, GemAt(0, 0).gemAttackMode);
        Assert.Equal(3, Play.Save.AllAttackMode);

        Play.Do("tap 1 0");
        Assert.Equal(new[] { 7 }, Buttons());
        Play.Do("call UIController.RemoveGem", "wait 0.1");
        Assert.Equal(Floor.FloorCategory.Nothing, Tile(1, 0).elementCategory);

        Play.Do("tap 0 0", "call UIController.ChangePosition", "tap 2 0");
        Assert.Equal(42, GemAt(2, 0).ID);
        Assert.Equal(Floor.FloorCategory.Stone, Tile(0, 0).elementCategory);
        Assert.Equal(150, Gc.goldCoin);
        Assert.Equal("", Play.Errors);
    }

    // R1 x2 (seed 51) -> +1 makes R2, which in the wave downgrades to R1; next round keeping an R1 (seed 3)
    // gives two R1, whose super-combine makes Star Ruby.
    [Fact]
    public void UpgradeDowngradeAndSuperCombine()
    {
        NewRun();
        PlaceRow(51, 0);
        Play.Do("tap 2 0");
        Assert.Equal(new[] { 1, 2, 4 }, Buttons());
        Play.Do("call UIController.SynthesisGem", "wait 0.1", "tap 2 0");
        Assert.Equal(9, GemAt(2, 0).ID);
        Assert.Contains(6, Buttons());
        Play.Do("call UIController.DowngradeGem");
        Assert.Equal(1, GemAt(2, 0).ID);

        NextRound();
        PlaceRow(3, 2);
        Play.Do("tap 4 2", "call UIController.RetainGem", "wait 0.1", "tap 4 2");
        Assert.Contains(12, Buttons());
        Play.Do("call UIController.SupersynthesisGem");
        Assert.Equal(104, GemAt(4, 2).ID);
        Assert.Equal(Floor.FloorCategory.Stone, Tile(2, 0).elementCategory);
        Assert.Single(Gc.totalSumgemstone);
        Assert.Equal("", Play.Errors);
    }

    // Four R1 (seed 35) offer +1 and +2; +2 makes R3 and the rest turn to walls.
    [Fact]
    public void FourOfAKindUpgradesByTwo()
    {
        NewRun();
        PlaceRow(35, 0);
        Play.Do("tap 0 0");
        Assert.Equal(new[] { 1, 2, 4, 5 }, Buttons());
        Play.Do("call UIController.HyperSynthesisGem");
        Assert.Equal(17, GemAt(0, 0).ID);
        Assert.Equal(4, Gc.stoneAggregate.Count);
        Assert.Equal("", Play.Errors);
    }

    // At quality 10, T5 x2 (seed 0: P4 S4 T5 E3 T5) upgrade into Topaz 6; next round four Q4
    // (seed 11847: Q4 Q4 Q4 E4 Q4) offer +2, which makes Aquamarine 6.
    [Fact]
    public void LevelFivePairAndFourLevelFoursReachLevelSix()
    {
        NewRun();
        Uic.GoldCoinDisPlay(1350);
        for (int i = 1; i < 10; i++) Play.Do("call UIController.GemGradeLevelDisplay");
        Assert.Equal(10, Uic.infor.gemGradeLevel);
        PlaceRow(0, 0);
        Play.Do("tap 2 0", "call UIController.SynthesisGem", "wait 0.1");
        Assert.Equal(52, GemAt(2, 0).ID);

        NextRound();
        PlaceRow(11847, 2);
        Play.Do("tap 0 2");
        Assert.Equal(new[] { 1, 2, 4, 5 }, Buttons());
        Play.Do("call UIController.HyperSynthesisGem");
        Assert.Equal(56, GemAt(0, 2).ID);
        Assert.Equal("", Play.Errors);
    }

    // Talents equipped: Independence Day (wave 1 places random gems), Quick Swap 25%, Cheap Evolution 6%.
    // Random gems transform (the first two choices are Ruby and Sapphire) and make Bloodstone, which evolves for 47;
    // in the next placing the swap costs 150.
    [Fact]
    public void TransformAndTalentCosts()
    {
        NewRun(u => { Equip(u, 0, 4, 1); Equip(u, 1, 22, 1); Equip(u, 2, 24, 2); });
        PlaceRow(1, 0);
        Assert.All(Gc.gemstone, g => Assert.Equal(44, g.ID));
        Play.Do("tap 0 0");
        Assert.Equal(new[] { 11 }, Buttons());
        Play.Do("call UIController.TransformationGem");
        var choices = UnityEngine.Object.FindObjectsOfType<ConversionPresupposition>();
        Assert.Equal(8, choices.Length);
        choices[0].ConversionGemstones();
        Play.Do("tap 1 0", "call UIController.TransformationGem");
        UnityEngine.Object.FindObjectsOfType<ConversionPresupposition>()[1].ConversionGemstones();
        Assert.Equal(1, GemAt(0, 0).ID);
        Assert.Equal(2, GemAt(1, 0).ID);

        Play.Do("tap 0 0", "call UpgradeBUtton.ButtonClick", "tap 0 0");
        Assert.Equal(47, GemAt(0, 0).levelGold);
        Play.Do("call UIController.EvolutionGem");
        Assert.Equal(42, GemAt(0, 0).ID);
        Assert.Equal(353, Gc.goldCoin);
        Play.Do("tap 0 0", "call UIController.ChangePosition", "call UIController.CancelExchange");
        Assert.Equal(200, GlobalManager.changePositionGold); // in a wave the talent does not count

        NextRound();
        int gold = Gc.goldCoin;
        Play.Do("tap 0 0", "call UIController.ChangePosition", "tap 1 0");
        Assert.Equal(42, GemAt(1, 0).ID);
        Assert.Equal(gold - 150, Gc.goldCoin);
        Assert.Equal("", Play.Errors);
    }

    static void Equip(UserData u, int slot, int talent, int level)
    {
        u.talents[talent] = level;
        u.talentsState[talent] = 2;
        u.EquiTalents[slot] = talent;
        u.EquiTalentsState[slot] = 2;
    }

    // The recipe book's pages; slates and series bought for 188 diamonds each; with slates the keep offers
    // the Jade Slab recipe for E1+T1 (seed 0: P1 S1 T1 E1 T1); the series panel lists the level-1 set.
    [Fact]
    public void RecipeBookSlatesAndSeries()
    {
        NewRun(u => u.CurrencyGem = 500);
        Play.Do("call SeriesGemstonesPanel.OpenPanel", "wait 0.1", "call SeriesGemstonesPanel.ClosePanel");
        Play.Do("call UIController.OpenInformationPanel", "wait 0.1");
        Assert.Equal("Recipes", Play.Find<InformationPanel>().bannerCon.text);
        Play.Do("call InformationPanel.RefreshDisplayPage 1", "call InformationPanel.BuyingSlates", "call ConfirmPanel.Confirm");
        Play.Do("call InformationPanel.RefreshDisplayPage 2", "call InformationPanel.BuyingSeries", "call ConfirmPanel.Confirm");
        Play.Do("call InformationPanel.ClossPanel");
        Assert.Equal(124, Play.Save.CurrencyGem);
        Assert.Equal(1, Play.Save.ISBuyingSlates);
        Assert.Equal(1, Play.Save.ISBuyingSeries);

        PlaceRow(0, 0);
        Play.Do("tap 3 0");
        Assert.Equal("Jade Slab", Uic.ubprs.Single().nameText.text);
        Play.Do("call UpgradeBUtton.ButtonClick");
        Assert.Equal(43, GemAt(3, 0).ID);

        Play.Do("call SeriesGemstonesPanel.OpenPanel", "wait 0.1");
        Assert.StartsWith("Level 1 set:", Play.Find<SeriesGemstonesPanel>().GetComponentInChildren<SerPres>().nameSer.text);
        Assert.Equal("", Play.Errors);
    }

    // The quality level costs QualityData gold (30, then 60) and changes the odds; base HP costs 10, then 13;
    // the lift row (Ruby level 2, 50%, 50 gold) makes the next roll an R2 (seed 11 rolls 48).
    [Fact]
    public void QualityBaseHpAndLift()
    {
        NewRun();
        Play.Do("call UIController.GemGradeLevelDisplay", "call UIController.GemGradeLevelDisplay");
        Assert.Equal(3, Uic.infor.gemGradeLevel);
        Assert.Equal("60%", Uic.infor.level1.text);
        Assert.Equal(310, Gc.goldCoin);

        Play.Do("call UIController.DisplayBuyBlood", "call UIController.BuyingBloodVolume", "call UIController.BuyingBloodVolume");
        Assert.Equal(50, Gc.baseBloodVolume);
        Assert.Equal(287, Gc.goldCoin);
        Assert.Equal("16", Uic.promotingConsumption.text);

        Play.Do("call UIController.OpenProbability LiftingPanel", "wait 0.1", "call Probability.PurchaseProbability");
        Assert.Equal(237, Gc.goldCoin);
        Assert.Equal(new Vector3(1, 2, 50), Gc.increaseProbability);
        Play.Do("seed 11", "tap 0 0", "call UIController.CreateGem");
        Assert.Equal(9, GemAt(0, 0).ID);
        Assert.Equal(Vector3.zero, Gc.increaseProbability);
        Assert.Equal("", Play.Errors);
    }

    // Speed x2, x4, pause, resume, x8, x1; the display toggles, music and sound are saved and the restarted
    // run applies them (UpdateSettingsInformation); the language switch resets the label texts; back to the menu.
    [Fact]
    public void SpeedPauseSettingsLanguageRestartAndMenu()
    {
        NewRun();
        Play.Do("call UIController.GameSpeedControl", "call UIController.GameSpeedControl");
        Assert.Equal(4f, Time.timeScale);
        Play.Do("call UIController.GameStop false");
        Assert.Equal(0f, Time.timeScale);
        Play.Do("call UIController.GameStop true", "call UIController.GameSpeedControl");
        Assert.Equal(8f, Time.timeScale);
        Play.Do("call UIController.GameSpeedControl");
        Assert.Equal(1f, Time.timeScale);

        Play.Do("call UIController.DisPlaySetPanel", "call BtattleSetPanel.DisplayGemstoneName", "call BtattleSetPanel.GemInformationDisplay",
            "call BtattleSetPanel.DeathPauseDisplay", "call BtattleSetPanel.GemsTheWallDisPlay", "call BtattleSetPanel.MusicSwitch",
            "call BtattleSetPanel.SoundSwitch");
        var u = Play.Save;
        Assert.Equal(new[] { 0, 0, 1, 1, 1, 1 }, new[] { u.DoesGemstoneNameAppear, u.GemInformationDisplay, u.DeathPause, u.GemsTheWall, u.IsMusic, u.IsSound });

        Play.Do("call BtattleSetPanel.OpenLanguageSwicth", "call BtattleSetPanel.SwitchLanguage 1");
        Assert.Equal("合成配方", GameObject.Find("btn_Recipes").GetComponent<UnityEngine.UI.Text>().text);
        Play.Do("call UIController.DisPlaySetPanel", "call BtattleSetPanel.SwitchLanguage 0");
        Assert.Equal("Recipes", GameObject.Find("btn_Recipes").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(Gc.cm.prohibitZoomLens, "closed by the language pick, the panel no longer locks the zoom");
        Play.Do("call UIController.DisPlaySetPanel", "call BtattleSetPanel.WeChatShare");
        Assert.False(Gc.cm.prohibitZoomLens, "nor once it hides for the share panel");

        PlaceRow(11, 0);
        Play.Do("call UIController.DisPlaySetPanel", "call BtattleSetPanel.RestartStart", "wait 0.1");
        Assert.Empty(Gc.gemstone);
        Assert.Equal(GemstoneController.GameState.放置, Gc.gs);
        Assert.False(Gc.doesGemstoneNameAppear);
        Assert.False(Gc.gemInformationDisplay);
        Assert.Equal(1, GlobalManager.seathPause);
        Assert.Equal(1, GlobalManager.gemsTheWall);

        Play.Do("call UIController.DisPlaySetPanel", "call BtattleSetPanel.ReturnMenu");
        Assert.True(Play.Find<UIMainController>().gameObject.activeSelf);
        Assert.False(Uic.gameObject.activeSelf);
        Assert.Equal("", Play.Errors);
    }

    // A saved run continued at wave 11 (its attack boost ran out on the menu): the end button shows, restart asks first, 1000 quick restarts
    // lock restarting for 5 minutes, and ending settles the run.
    [Fact]
    public void RestartConfirmLimitAndForcedEnd()
    {
        NewRun(u => u.CurrencyGem = 10);
        Play.Do("call HeadlinesAds.OpenPanel 1", "call AdvertisingAllSkillsPanel.GemFinished", "call AdvertisingAllSkillsPanel.ClosePanel");
        PlaceRow(11, 0);
        Play.Do("tap 0 0", "call UIController.RetainGem");
        NextRound();
        Play.Save.progress.wave = 10;
        GlobalManager.saveUserData(Play.Save);
        Play.Do("call UIController.DisPlaySetPanel", "call BtattleSetPanel.ReturnMenu");
        Gc.allAttackFaceTime = Gc.globleUnit.Buffs.Single().SystemStartTime = DateTime.Now.AddMinutes(-20); // the boost ran out on the menu
        Play.Do("wait 0.1", "call UIMainController.StartGamegScene true", "wait 0.1");
        Assert.Equal(11, Gc.wave);
        Assert.Empty(Gc.globleUnit.Buffs);
        Assert.Equal(GemAt(0, 0).AttackForceBase + GemAt(0, 0).AttackForeAddKill, GemAt(0, 0).AttackForce); // rebuilt without the boost, it loses none
        Play.Do("call BtattleSetPanel.ClossPanel", "call UIController.DisPlaySetPanel"); // it was left open at the menu
        Assert.True(Play.Find<BtattleSetPanel>().endButton.gameObject.activeSelf);

        Play.Do("call BtattleSetPanel.RestartStart", "call ConfirmPanel.Cancel");
        Assert.Equal(11, Gc.wave);
        Play.Save.RefreshTimes = 1000;
        Play.Save.RefreshTime = DateTime.Now;
        Play.Do("call BtattleSetPanel.RestartStart", "wait 0.1");
        Assert.Null(ConfirmPanel.current);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Tips>(), t => t.tips.StartsWith("Too many restarts"));

        Play.Do("call BtattleSetPanel.ForcedEndGame", "call ConfirmPanel.Confirm", "wait 0.1");
        Assert.Null(Play.Save.progress);
        Assert.True(Play.Find<AdvertisingAwardsPanel>().gameObject.activeSelf);
        Assert.Equal("", Play.Errors);
    }

    // ---- the rules ----

    /// <summary>Gems made on free tiles of row 10 as kept gems (what the game's test helper TestCreateGems does).</summary>
    static List<Gemstone> Kept(params int[] ids)
    {
        var gems = new List<Gemstone>();
        for (int i = 0; i < ids.Length; i++)
        {
            var g = Gc.LocationGeneratesGemstones(ids[i], Tile(i - 8, 10));
            Gc.totalSumgemstone.Add(g);
            gems.Add(g);
        }
        return gems;
    }

    static void Clear()
    {
        foreach (var g in Gc.totalSumgemstone)
        {
            Gc.RemoveGemName(g);
            g.floor.gem = null;
            g.floor.StateChange(0);
            UnityEngine.Object.Destroy(g.gameObject);
        }
        Gc.totalSumgemstone.Clear();
    }

    // Basic recipes need one of each part, shape class 0 only; each part gets the combine with the first of each
    // other part; assisted recipes (slates) only through SyntheticSlate; the keep state reads them only when bought.
    [Fact]
    public void RecipeMatching()
    {
        NewRun();
        var g = Kept(1, 2);
        Gc.GemRefreshInformation();
        Assert.All(g, x => Assert.Equal(41, x.symthesisGrout.Single().CombineGemID));
        Assert.Equal(new[] { g[0], g[1] }, g[0].symthesisGrout[0].CombineNeedGems);
        Assert.Equal(new[] { g[1], g[0] }, g[1].symthesisGrout[0].CombineNeedGems);

        Clear();
        g = Kept(1, 1, 2);
        Gc.GemRefreshInformation();
        Assert.Equal(new[] { g[1], g[2] }, g[1].symthesisGrout.Single().CombineNeedGems);
        Assert.Equal(new[] { g[2], g[0] }, g[2].symthesisGrout.Single().CombineNeedGems);

        Clear();
        g = Kept(104, 2); // Star Ruby is not a Ruby for a recipe
        Gc.GemRefreshInformation();
        Assert.All(g, x => Assert.False(x.isSynthesis));

        Clear();
        g = Kept(3, 4);
        Gc.GemRefreshInformation();
        Assert.All(g, x => Assert.False(x.isSynthesis));
        Gc.SyntheticSlate(g);
        Assert.All(g, x => Assert.Equal(43, x.symthesisGrout.Single().CombineGemID));

        Clear();
        PlaceRow(0, 0); // P1 S1 T1 E1 T1: keeping reads slates only when bought
        Assert.False(GemAt(3, 0).isSynthesis);
        Play.Save.ISBuyingSlates = 1;
        Gc.RefreshGemstoneStatus(Play.Save.ISBuyingSlates);
        Assert.Equal(43, GemAt(3, 0).symthesisGrout.Single().CombineGemID);
        Assert.Equal("", Play.Errors);
    }

    // 2 or 3 equal gems upgrade to the next level of their category, 4 or more also by two levels; random gems never.
    [Fact]
    public void UpgradeLevelLookup()
    {
        NewRun();
        var g = Kept(1, 1, 1);
        GemstoneController.CalculateLevelUp(g);
        Assert.All(g, x => Assert.True(x.isUpgrade && !x.isSuperUpgrade && x.upgradeID == 9));

        Clear();
        g = Kept(1, 1, 1, 1);
        GemstoneController.CalculateLevelUp(g);
        Assert.All(g, x => Assert.True(x.isSuperUpgrade && x.upgradeID == 9 && x.superUpgradeID == 17));

        Clear();
        g = Kept(18, 18, 5);
        GemstoneController.CalculateLevelUp(g);
        Assert.Equal(26, g[0].upgradeID); // Sapphire 3 -> Sapphire 4
        Assert.False(g[2].isUpgrade);

        Clear();
        g = Kept(44, 44, 44, 44);
        GemstoneController.CalculateLevelUp(g);
        Assert.All(g, x => Assert.False(x.isUpgrade));
        Assert.Equal("", Play.Errors);
    }

    // Without the gold an evolve does nothing, and a swap is cancelled.
    [Fact]
    public void EvolveAndSwapWithoutTheGold()
    {
        NewRun();
        Kept(41);
        Uic.GoldCoinDisPlay(49 - Gc.goldCoin);
        Play.Do("tap -8 10", "call UIController.EvolutionGem");
        Assert.Equal(41, GemAt(-8, 10).ID);
        Assert.Equal(49, Gc.goldCoin);
        Clear();

        Kept(1);
        Gc.LocationGeneratesGemstones(0, Tile(5, 5));
        Uic.GoldCoinDisPlay(99 - Gc.goldCoin);
        Play.Do("tap -8 10", "call UIController.ChangePosition", "tap 5 5");
        Assert.Equal(1, GemAt(-8, 10).ID);
        Assert.Equal(Floor.FloorCategory.Stone, Tile(5, 5).elementCategory);
        Assert.Equal(99, Gc.goldCoin);
        Assert.False(Play.Find<ClickMethod>().changePositionStat);
        Assert.Equal("", Play.Errors);
    }

    // A lift row is bought once a round; when the 1..100 roll is above its chance (seed 13 rolls 52) the gem is an
    // ordinary roll (O1) and the lift is used up all the same.
    [Fact]
    public void ProbabilityLiftOnceARoundAndARollAboveItsChance()
    {
        NewRun();
        Play.Do("call UIController.OpenProbability LiftingPanel", "wait 0.1", "call Probability.PurchaseProbability");
        Play.Do("call UIController.OpenProbability LiftingPanel", "call Probability.PurchaseProbability");
        Assert.Equal(350, Gc.goldCoin);
        Play.Do("seed 13", "tap 0 0", "call UIController.CreateGem");
        Assert.Equal(6, GemAt(0, 0).ID);
        Assert.Equal(Vector3.zero, Gc.increaseProbability);
        Assert.Equal("", Play.Errors);
    }
}
