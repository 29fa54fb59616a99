using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// A whole run from the menu, as a player drives it, then the rules it rests on.
[Collection("Play")]
public class RunTests
{
    static GemstoneController Gc => GemstoneController.gc;

    /// <summary>What the `screen` command prints.</summary>
    static string Screen() => Output("screen");

    /// <summary>Five gems on a row from x, then the one at x kept.</summary>
    static void Round(int x, int z)
    {
        for (int i = 0; i < 5; i++) Place(x + i, z);
        Play.Do("tap " + x + " " + z, "call UIController.RetainGem");
    }

    // New run, continue; place, refused placement, keep; the wave: one run.
    [Fact]
    public void NewRunPlacesKeepsPlaysAWaveAndContinues()
    {
        Play.Boot();
        UnityEngine.Random.InitState(5);
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.5");
        Assert.Equal(400, Gc.goldCoin);
        Assert.Equal(1, Play.Save.IsStart); // the first run marks the player as started

        // Turning point 1 is the tile at (-12, 16) on the top edge: the fifth stone around it is refused.
        Place(-13, 16); Place(-11, 16); Place(-13, 15); Place(-11, 15);
        Place(-12, 15);
        Assert.Contains("That would block the path", Screen());
        Assert.Equal(Floor.FloorCategory.Nothing, Tile(-12, 15).elementCategory);
        Assert.Equal(1, Gc.numberStones);
        Place(0, 0);
        Play.Do("wait 0.1");
        Assert.Equal(GemstoneController.GameState.保留, Gc.gs);

        Gemstone emerald = Gc.gemstone.First(g => g.Code == "E1"); // the poisoning gem of this roll
        Play.Do("tap " + (emerald.transform.position.x) + " " + (emerald.transform.position.z), "call UIController.RetainGem");
        Assert.Equal(new[] { emerald }, Gc.totalSumgemstone);
        Assert.Equal(4, Gc.stoneAggregate.Count);

        // The wave: ground enemies walk the A* route, the gem shoots them (each hit poisons), kills pay gold.
        var seen = new System.Collections.Generic.HashSet<Enemy>();
        Fastest();
        WaitFor(() =>
        {
            seen.UnionWith(Gc.enemySet);
            Assert.All(Gc.enemySet, e => Assert.Same(Gc.uic.lines[0], e.route));
            Assert.DoesNotContain(Gc.uic.lines[0], f => f.elementCategory == Floor.FloorCategory.Stone || f.elementCategory == Floor.FloorCategory.Body);
            return Gc.gs == GemstoneController.GameState.放置;
        }, 60);
        Assert.Contains(seen, e => e.Buffs.OfType<PoisonBuff>().Any(b => b.ParentUnit == emerald));
        Assert.InRange(emerald.TotalKill, 1, Gc.enmNumberRecord);
        Assert.Equal(400 + seen.First().gold * emerald.TotalKill, Gc.goldCoin); // each kill pays the wave's gold
        Assert.Equal(emerald.TotalKill < Gc.enmNumberRecord, Gc.baseBloodVolume < 30); // the rest got through
        Assert.Contains("Stones 0/5", Screen());
        Assert.Equal(1, Play.Save.progress.wave);
        int gold = Gc.goldCoin, hp = Gc.baseBloodVolume;

        // Back on the menu (the restart puts the speed back to x1) Continue shows, and it brings the saved run back.
        Play.Do("call BtattleSetPanel.ReStartGame", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("continueGame", Screen());
        Play.Do("call UIMainController.StartGamegScene true", "wait 0.5");
        Assert.Equal(2, Gc.wave);
        Assert.Equal(hp, Gc.baseBloodVolume);
        Assert.Equal(gold, Gc.goldCoin);
        Assert.Equal("E1", Gc.totalSumgemstone.Single().Code);
        Assert.Equal(emerald.TotalKill, Gc.totalSumgemstone.Single().TotalKill);
        Assert.Equal(4, Gc.stoneAggregate.Count);
        Assert.Equal(GemstoneController.GameState.放置, Gc.gs);
        GlobalManager.userData = null; // the save file itself
        Assert.Equal(1, Play.Save.progress.wave);
        Assert.Equal(gold, Play.Save.progress.goldNumber);
        Assert.Equal(1, Play.Save.IsStart);
        Assert.Equal("", Play.Errors);
    }

    // Normal mode is refused until novice mode is done; novice starts; normal starts once novice is done.
    [Fact]
    public void NormalModeWaitsForNovice()
    {
        Play.Boot();
        Play.Do("call UIMainController.gameModeChoice 1", "call UIMainController.StartGamegScene false");
        Assert.Contains("Reach wave 30 in novice mode first", Screen());
        Assert.False(Play.Find<UIController>().gameObject.activeSelf);
        Assert.Equal(1, Play.Save.GameMode);

        Play.Do("call UIMainController.gameModeChoice 2", "call UIMainController.StartGamegScene false", "wait 0.1");
        Assert.Equal(0, Play.Save.GameMode);
        Assert.Contains("txtGemMode: Novice", Screen());

        Play.Save.NoviceGemMode = 1; // a novice run reached wave 30 (see SettlementKeepsTopThreeAndUnlocks)
        Play.Do("call BtattleSetPanel.ReStartGame", "wait 0.1", "call UIMainController.gameModeChoice 1",
            "call UIMainController.StartGamegScene false", "wait 0.1");
        Assert.True(Play.Find<UIController>().gameObject.activeSelf);
        Assert.Contains("txtGemMode: Normal", Screen());
        Assert.Equal("", Play.Errors);
    }

    // A named player's challenge run in normal mode is lost three times: revived for 2 and 4
    // diamonds, then the 8 are missing and the run is settled.
    [Fact]
    public void LostRunRevivesThenSettlesAndUploads()
    {
        Play.Boot();
        Play.Save.CurrencyBone = 100; // leaves for the stake
        Play.Do("call WelfarePanel.SignInMethod", "call ChallengePanel.OpenPanel"); // +10 diamonds; asks for a name
        Play.Find<CreateNamePanel>().ifd.text = "Ann";
        Play.Do("call CreateNamePanel.UploadName");
        var est = Play.Find<Establish>();
        est.people.text = "1";
        est.ticket.text = "100";
        UnityEngine.Random.InitState(4);
        Play.Do("call Establish.RecordingChallenges", "wait 0.1"); // starts the run
        Assert.NotEqual(0, Play.Save.ChallengeID);
        Assert.Equal(1, Play.Save.GameMode);
        Assert.Equal(0, Play.Save.CurrencyBone);
        Fastest();

        // Gems in the far corner, out of reach of the path: every enemy gets through.
        var revival = Play.Find<RevivalPanel>();
        int z = -16;
        void LoseTheBase()
        {
            for (int i = 0; i < 400 && !revival.gameObject.activeSelf; i++)
            {
                if (Gc.gs == GemstoneController.GameState.放置) Round(-16, z++);
                Play.Do("wait 0.125");
            }
            Assert.True(revival.gameObject.activeSelf);
            Assert.Null(Play.Save.progress);
        }
        foreach (int price in new[] { 2, 4 })
        {
            LoseTheBase();
            Assert.Contains("price: X" + price, Screen());
            int lostAt = Gc.wave, diamonds = Play.Save.CurrencyGem;
            Play.Do("call RevivalPanel.GemResurrection", "wait 0.02");
            Assert.Equal(diamonds - price, Play.Save.CurrencyGem);
            Assert.Equal(30, Gc.baseBloodVolume);
            Assert.Equal(lostAt + 1, Gc.wave);
            Assert.Equal(lostAt, Play.Save.progress.wave);
        }
        LoseTheBase();
        Assert.Contains("price: X8", Screen());
        Play.Do("call RevivalPanel.GemResurrection");
        Assert.Contains("BuyGemPanel", Screen());
        Play.Do("call BuyGemPanel.ClosePanel", "call RevivalPanel.CancelResurrection", "wait 0.02");
        Assert.Contains("AdvertisingAwardsPanel", Screen());
        int wave = Gc.wave - 1; // waves cleared
        Play.Do("call AdvertisingAwardsPanel.RewardAdvertisement", "wait 0.02");
        Assert.Equal(wave / 2, Play.Save.CurrencyBone);
        string screen = Screen();
        Assert.Contains("FailureInterface", screen);
        Assert.Contains("waveNumber: " + wave + " waves", screen);
        Assert.Contains("gemName: Player: <color=#FD5B39>Ann</color>", screen);

        UserData save = Play.Save;
        Assert.Equal(wave, save.WaveMax);
        Assert.Equal(wave, save.RecordS.Single().rexordWave);
        Assert.Contains(1, save.Achievementfinishs); // "Reach wave 1"
        Assert.Equal(0, save.ChallengeID); // the score went up
        for (int i = 0; i < 50 && !Ranked(save.UserId, wave); i++) System.Threading.Thread.Sleep(100);
        Assert.True(Ranked(save.UserId, wave), "the wave went on the leaderboard");

        Play.Do("call FailureInterface.ReturnMenu", "wait 0.02");
        Assert.Contains("startGamel", Screen()); // the menu, with Start (the run is gone)
        GlobalManager.userData = null; // the save file itself
        Assert.Equal(wave, Play.Save.WaveMax);
        Assert.Equal(wave / 2, Play.Save.CurrencyBone);
        Assert.Equal("", Play.Errors);
    }

    static bool Ranked(int user, int wave) =>
        ApiManager.List(user, "gemtowerdefense3d", "RankWave", 0, 6).List.Any(r => r.UserName == "Ann" && r.RankValue == wave);

    // ---- the rules the run rests on ----

    // A gem picks among the enemies within its range (and of the kind it can hit) by the attack mode
    // the player sets for all gems. An imprisoning cast binds up to its release count of them.
    [Fact]
    public void GemTargetsByModeAndRange()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1");
        Round(0, 0);
        WaitFor(() => Gc.enemySet.Count >= 5, 20);
        Play.Do("call UIController.GameStop false"); // paused: nothing moves
        Gemstone gem = Gc.totalSumgemstone.Single();
        Assert.Equal(6, gem.AttackRange);
        Enemy[] e = Gc.enemySet.Take(5).ToArray();
        void Put(Enemy en, float distance, int step, long life)
        {
            en.transform.position = gem.transform.position + new Vector3(distance, 0, 0);
            en.Step = step;
            en.Life = life;
        }
        Put(e[0], 2, 5, 50);
        Put(e[1], 3, 9, 80);
        Put(e[2], 4, 2, 20);
        Put(e[3], 6.5f, 30, 5);   // out of range
        Put(e[4], 1, 40, 1);      // flying
        e[4].MoveCategory = MoveCategory.Fly;
        Enemy Target(int mode)
        {
            Play.Do("call UIController.GemAttackModeAll " + mode);
            gem.LastAttackTime = -100;
            gem.Attack();
            return gem.ab.tatrgets.Single();
        }
        gem.GemAttackCategory = (GemAttackCategory)MoveCategory.Land; // a ground-only gem
        Assert.Same(e[0], Target(0));  // as they came
        Assert.Same(e[1], Target(1));  // furthest along the route
        Assert.Same(e[2], Target(2));  // last
        Assert.Same(e[1], Target(3));  // most life
        Assert.Same(e[2], Target(4));  // least life
        gem.GemAttackCategory = GemAttackCategory.AttackAll;
        Assert.Same(e[4], Target(1));
        new Imprisonment { ReleaseUnit = gem, Params = new object[] { 0, 300, 5, 1, 2 } }.Executive(); // binds up to 2 in range 6
        Assert.Equal(2, Gc.enemySet.Count(x => x.Buffs.OfType<ImprisonmentBuff>().Any()));
        Assert.Contains("Attack mode: First", Screen());
        Assert.Equal("", Play.Errors);
    }

    // A monster that reaches the base costs its attack once, at any speed (at x8 a frame runs eight physics steps); it
    // walks the route to its last node before it turns to the base.
    [Fact]
    public void ALeakCostsItsAttackOnceAtHighSpeed()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1");
        Round(11, -12); // the row before turning point 8 at (16, -12) walled: the route comes into it from the side
        Play.Do("call UIController.StopGemAll");
        Fastest();
        Enemy[] before = { };
        for (int i = 0; i < 3000 && Gc.baseBloodVolume == 30; i++)
        {
            before = Gc.enemySet.ToArray();
            Play.Do("wait 0.02");
            Assert.All(Gc.enemySet, e => Assert.True(e.transform.position.x < 16.5f || Math.Abs(e.transform.position.z + 12) < 0.11f, "through turning point 8"));
        }
        Enemy[] leaked = before.Except(Gc.enemySet).ToArray();
        Assert.NotEmpty(leaked);
        Assert.Equal(30 - leaked.Sum(e => e.AttackForce), Gc.baseBloodVolume);
        Assert.Equal("", Play.Errors);
    }

    // The grade of a new gem follows the quality level's row of QualityData; the type is any of 1..8.
    [Fact]
    public void GemRollFollowsQualityLevel()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1");
        UnityEngine.Random.InitState(5);
        int[] Roll(int level)
        {
            Gc.uic.infor.gemGradeLevel = level;
            return Enumerable.Range(0, 400).Select(_ => { Gc.RandomGem(); Assert.InRange(Gc.gemType, 1, 8); return Gc.gemGrade; }).ToArray();
        }
        Assert.All(Roll(1), g => Assert.Equal(1, g));                          // [100, 0, 0, 0, 0]
        Assert.Equal(new[] { 1, 2 }, Roll(2).Distinct().OrderBy(g => g));      // [80, 20, 0, 0, 0]
        int[] top = Roll(10);                                                  // [0, 20, 30, 30, 20]
        Assert.Equal(new[] { 2, 3, 4, 5 }, top.Distinct().OrderBy(g => g));
        Assert.InRange(top.Count(g => g == 2), 50, 110);
        Assert.Equal(Enumerable.Range(1, 8), Enumerable.Range(0, 200).Select(_ => { Gc.RandomGem(); return Gc.gemType; }).Distinct().OrderBy(t => t));
    }

    // Physical damage is cut by armour as 1 - r*0.06/(1+|r|*0.06); negative armour raises it; a kill counts.
    [Fact]
    public void DamageAgainstArmour()
    {
        var target = new GameObject("target").AddComponent<Unit>();
        var gem = new GameObject("gem").AddComponent<Unit>();
        int Hit(int armour, int force)
        {
            target.Life = 1000;
            target.Defense = armour;
            target.physicsAttack(force, gem);
            return (int)(1000 - target.Life);
        }
        Assert.Equal(100, Hit(0, 100));
        Assert.Equal(62, Hit(10, 100));
        Assert.Equal(29, Hit(40, 100));
        Assert.Equal(137, Hit(-10, 100));
        target.Life = 50;
        target.Defense = 0;
        target.physicsAttack(60, gem);
        Assert.Equal(1, gem.TotalKill);
    }

    // Poison ticks on hit, then once a second until it ends, and comes off with its colour; a second
    // poison from the same gem does not stack.
    [Fact]
    public void PoisonTicksThenExpires()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1");
        Round(0, 0);
        WaitFor(() => Gc.enemySet.Count > 0, 10);
        Enemy enemy = Gc.enemySet[0];
        Gemstone gem = Gc.totalSumgemstone[0];
        gem.isAttackStopped = false; // only the poison hurts
        enemy.Life = enemy.LifeBase = 1000;
        var poison = (PoisonAttack)Ability.getSingle(3); // 20 % of attack a second for 3 s
        poison.ReleaseUnit = gem;
        poison.Executive(enemy);
        var weaker = (PoisonAttack)Ability.getSingle(3);
        weaker.Params[0] = 0.1f;
        weaker.ReleaseUnit = gem;
        weaker.Executive(enemy);
        Assert.Single(enemy.Buffs.OfType<PoisonBuff>());

        int tick = (int)(0.2f * gem.AttackForce);
        Play.Do("wait 0.1");
        Assert.Equal(1000 - tick, enemy.Life);
        Assert.Equal(Color.green, enemy.enemymodel.GetComponent<Renderer>().material.GetColor("_MainColor"));
        Play.Do("wait 1.1");
        Assert.Equal(1000 - 2 * tick, enemy.Life);
        Play.Do("wait 2.5");
        Assert.Empty(enemy.Buffs.OfType<PoisonBuff>());
        Assert.Equal(Color.white, enemy.enemymodel.GetComponent<Renderer>().material.GetColor("_MainColor"));
        long left = enemy.Life;
        Assert.InRange(left, 1000 - 4 * tick, 1000 - 3 * tick);
        Play.Do("wait 1.5");
        Assert.Equal(left, enemy.Life);
    }

    // After four revives the next loss offers none: the run goes to the ad offer of settlement and the count starts again.
    [Fact]
    public void AFifthLossOffersNoRevive()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1");
        Play.Save.ResurrectionsNumber = 4;
        Gc.wave = 25;
        Gc.baseBloodVolume = -3;
        Gc.gs = GemstoneController.GameState.提示复活;
        Play.Do("wait 0.05");
        Assert.False(Play.Find<RevivalPanel>().gameObject.activeSelf);
        Assert.True(Play.Find<AdvertisingAwardsPanel>().gameObject.activeSelf);
        Assert.Equal(0, Play.Save.ResurrectionsNumber);
        Assert.Equal("", Play.Errors);
    }

    // Settlement keeps the best three runs, raises WaveMax, marks novice done at 30 and unlocks grounds 2 and 3 at 30 and 50.
    [Fact]
    public void SettlementKeepsTopThreeAndUnlocks()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.1");
        var fi = Play.Find<FailureInterface>();
        fi.gameObject.SetActive(true);
        foreach (int wave in new[] { 12, 31, 7, 55, 20 })
        {
            fi.wave = wave;
            fi.InformationDisplay();
        }
        UserData save = Play.Save;
        Assert.Equal(new[] { 55, 31, 20 }, save.RecordS.Select(r => r.rexordWave));
        Assert.Equal(55, save.WaveMax);
        Assert.Equal(1, save.NoviceGemMode);
        Assert.Contains(2, save.PurchaseGroud);
        Assert.Contains(3, save.PurchaseGroud);
        Assert.Equal("", Play.Errors);
    }
}
