/*
 * Each test starts the game with Play.Boot, drives it through Play.Do command strings ("call
 * Type.Method args", "wait seconds", "tap x z") and Play's helpers, then checks the save, panel
 * visibility and GemstoneController state; every test ends by requiring Play.Errors to be empty.
 * The two ad tests check each reward twice: once while no ad is ready, then again after
 * LoadRewardAdForTest, with the grant expected only after FinishRewardAdForTest. All four tests
 * share the xUnit collection "Play", so they run one after another while reaching shared static
 * state such as GemstoneController.gc and HeadlinesAds.headlinesAds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Ad boosts and ad rewards, the share reward, the beginner guide.
// No ad ever loads in the ad SDK's stand-in; only these tests' own calls to it (LoadRewardAdForTest,
// FinishRewardAdForTest) make an ad ready or finished.
[Collection("Play")]
public class AdsGuideTests
{
    [Fact]
    public void BoostIsPaidWithDiamondsWithoutAnAdAndATestFinishedAdGrantsTheOther()
    {
        Play.Boot();
        // Sign-in and closing the welfare panel come first so that the game scene can start; boost
        // panel 1 is then opened with no ad loaded.
        Play.Do("call WelfarePanel.OpenPanel", "call WelfarePanel.SignInMethod", "call WelfarePanel.ClosePanel",
            "call UIMainController.StartGamegScene false", "wait 0.5", "call HeadlinesAds.OpenPanel 1");
        var gc = GemstoneController.gc;
        var ads = HeadlinesAds.headlinesAds;
        var panel = Play.Find<AdvertisingAllSkillsPanel>();
        Assert.False(panel.adsButtton.gameObject.activeSelf, "no ad is ready, so no ad button");
        // AdsFinished is called while no ad is ready, so the boost that the next asserts find must
        // come from GemFinished.
        Play.Do("call AdvertisingAllSkillsPanel.AdsFinished", "call AdvertisingAllSkillsPanel.GemFinished", "call AdvertisingAllSkillsPanel.ClosePanel");
        Assert.Equal(0, Play.Save.CurrencyGem);
        Assert.True(ads.isAttackAds);
        Assert.Contains(gc.globleUnit.Buffs, b => b.buffCategory == BuffCategory.全体攻击);
        Assert.Contains("Boost active", Tips());

        var example = Play.Find<Example>();
        // Only now is an ad ready, so the panel that opens next shows its ad button.
        example.LoadRewardAdForTest();
        Play.Do("call HeadlinesAds.OpenPanel 2");
        Assert.True(panel.adsButtton.gameObject.activeSelf);
        Play.Do("call AdvertisingAllSkillsPanel.AdsFinished");
        Assert.False(ads.isLuckAds, "showing the ad grants nothing until it finishes");
        example.FinishRewardAdForTest();
        Play.Do("wait 0.1");
        Assert.True(ads.isLuckAds);
        // The last argument is a precision of 3 decimal places, so a luck bonus such as 0.1000001
        // still counts as 0.1.
        Assert.Equal(0.1f, gc.allLuckBonus, 3);
        Assert.False(ads.isAds, "the finished ad is disposed");
        Assert.Equal(0, Play.Save.CurrencyGem);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void EachAdButtonShowsItsTipWithoutAnAdAndGrantsItsRewardWhenTheAdFinishes()
    {
        Play.Boot();
        var example = Play.Find<Example>();
        var save = Play.Save;
        Play.Do("call TalentPanel.OpenPanel", "call Talent.AdsUnlockTalent", "call ShopPanel.OpenTheStone 4");
        // The first StoneSkin in the shop's content whose paymentID the save has not bought yet,
        // so an ad purchase can be seen to add it.
        var stone = Play.Find<ShopPanel>().content.transform.Cast<Transform>().Select(t => t.GetComponent<StoneSkin>())
            .First(s => s != null && !save.PurchaseStone.Contains(s.paymentID));
        stone.AdsConfirmCost();
        // Each of the two ad calls made without a ready ad left one tip: the talent unlock and the
        // stone purchase.
        Assert.Equal("No ad available|No ad available", Tips());
        var talent = Play.Find<Talent>();
        // talentsState is indexed by ID - 1, so the talent with ID 1 sits at index 0; 0 means it
        // is still locked.
        Assert.Equal(0, save.talentsState[talent.talentData.ID - 1]);
        Assert.DoesNotContain(stone.paymentID, save.PurchaseStone);

        example.LoadRewardAdForTest();
        Play.Do("call Talent.AdsUnlockTalent");
        example.FinishRewardAdForTest();
        // This is checked straight after FinishRewardAdForTest, with no wait between.
        Assert.Equal(1, save.talentsState[talent.talentData.ID - 1]);
        example.LoadRewardAdForTest();
        stone.AdsConfirmCost();
        example.FinishRewardAdForTest();
        Assert.Contains(stone.paymentID, save.PurchaseStone);

        // The settlement at wave 25 (tier 1: 2 diamonds and 12 leaves, each +10%): x5 only after an ad.
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.5");
        var gc = GemstoneController.gc;
        gc.wave = 25;
        // The state and wave are set directly, and the 0.1 s wait lets frames run so the game can
        // act on the new state before the panel is called.
        gc.gs = GemstoneController.GameState.提示广告;
        Play.Do("wait 0.1", "call AdvertisingAwardsPanel.DoubleAdvertisement");
        Assert.Equal(GemstoneController.GameState.等待广告, gc.gs);
        Assert.Equal(0, save.CurrencyGem);
        example.LoadRewardAdForTest();
        // Leaves are read before the finished ad, so only the ad's grant is measured.
        int leaves = save.CurrencyBone;
        Play.Do("call AdvertisingAwardsPanel.DoubleAdvertisement");
        example.FinishRewardAdForTest();
        Assert.Equal(2 * 5, save.CurrencyGem);
        // Following the settlement comment above: 12 leaves + 10% is 13.2, counted as 13, and 2
        // diamonds + 10% as 2, so ×5 gives 65 leaves and 10 diamonds.
        Assert.Equal(leaves + 13 * 5, save.CurrencyBone);
        Assert.Equal(GemstoneController.GameState.提示失败, gc.gs);
        gc.wave = 15; // the panel again, below wave 20: leaves only, no diamonds
        gc.gs = GemstoneController.GameState.提示广告;
        Play.Do("wait 0.1", "call AdvertisingAwardsPanel.RewardAdvertisement");
        Assert.Equal(2 * 5, save.CurrencyGem);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void ShareRewardsTwentyDiamondsOnce()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.5", "call BtattleSetPanel.WeChatShare");
        Fastest();
        // The share from the battle settings panel grants no diamonds.
        Assert.Equal(0, Play.Save.CurrencyGem);
        // Five Place calls, with x running from -16 to -12 and -16 as the second argument.
        for (int x = -16; x < -11; x++) Place(x, -16);
        Play.Do("tap -16 -16", "call UIController.RetainGem", "call UIController.StopGemAll");
        GemstoneController.gc.baseBloodVolume = 1; // the base's last point: the first enemy through ends the run
        WaitFor(() => Play.Find<RevivalPanel>().gameObject.activeSelf, 20);
        Play.Do("call RevivalPanel.CancelResurrection", "wait 0.1");
        var failure = Play.Find<FailureInterface>();
        Assert.True(failure.gameObject.activeSelf, "the run is lost");
        Assert.Equal("Share for 20 diamonds", failure.wcsText.text);
        // Shared twice, yet the asserts below expect 20 diamonds and a share count of 1, so the
        // second share grants nothing.
        Play.Do("call FailureInterface.WeChatShare", "call FailureInterface.WeChatShare");
        Assert.Equal(20, Play.Save.CurrencyGem);
        Assert.Equal(1, Play.Save.WeChatShare);
        Assert.Equal("Share", failure.wcsText.text);
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void BeginnerGuideLeadsTheFirstRunsRoundsThenEndsForGood()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.5");
        Fastest();
        var guide = Play.Find<NewFingerGuidePanel>();
        Assert.True(guide.isNewFingerGuide, "a first launch gets the guide");
        Assert.Equal(1, Play.Save.IsStart);
        var gc = GemstoneController.gc;
        gc.baseBloodVolume = 1000; // ten waves held by a gem kept a round
        int free = -16; // gems off the guide's steps go on row 8
        // At most 12 waves, and the loop stops early as soon as the guide ends.
        for (int wave = 1; wave <= 12 && guide.isNewFingerGuide; wave++)
        {
            var tiles = new System.Collections.Generic.List<Floor>();
            for (int i = 0; i < 5; i++)
            {
                // While guide steps remain, each gem goes on the step's ground; after that, tiles
                // on row 8 are used, with x rising from -16.
                Floor f = guide.round < guide.guideGridID.Length ? gc.FindGround(guide.guideGridID[guide.round]) : Tile(free++, 8);
                Play.Do("tap " + f.transform.position.x + " " + f.transform.position.z, "call UIController.CreateGem");
                tiles.Add(f);
                if (guide.guideArrow.gameObject.activeSelf && guide.round < guide.guideGridID.Length) // the arrow follows the step
                    Assert.Equal(Camera.main.WorldToScreenPoint(gc.FindGround(guide.guideGridID[guide.round]).transform.position), guide.guideArrow.transform.position);
            }
            // The first of the wave's five gems is the one kept.
            Play.Do("tap " + tiles[0].transform.position.x + " " + tiles[0].transform.position.z, "call UIController.RetainGem");
            WaitFor(() => gc.wave > wave, 20);
            if (wave == 1)
            {
                // Five gems placed on steps 0 to 4 leave round at 5, so the arrow now points at
                // step 5's ground.
                Assert.Equal(5, guide.round);
                Assert.True(guide.guideArrow.gameObject.activeSelf, "the arrow shows from the first wave's end");
                Assert.Equal(Camera.main.WorldToScreenPoint(gc.FindGround(guide.guideGridID[5]).transform.position), guide.guideArrow.transform.position);
            }
        }
        Assert.False(guide.isNewFingerGuide, "the guide ended after its last step");
        Assert.False(guide.guideArrow.gameObject.activeSelf);
        Assert.False(guide.groundSelectionButton.gameObject.activeSelf);

        Play.Do("call BtattleSetPanel.ReturnMenu", "wait 0.5");
        // After the first run, the menu offers to continue it.
        Assert.True(Play.Find<UIMainController>().continueGame.gameObject.activeSelf);
        // A new start after the first launch; IsStart was already 1, as checked above.
        Play.Do("call BtattleSetPanel.ReStartGame", "wait 0.5", "call UIMainController.StartGamegScene false", "wait 0.5");
        Assert.False(Play.Find<NewFingerGuidePanel>().isNewFingerGuide, "a player who has started gets no guide");
        Assert.Equal("", Play.Errors);
    }
}
