/*
 * Runs the game's online features end to end by scripting its own panels through Play.Do: naming,
 * leaderboards, notices, challenges, uploaded mazes and gift codes. After each step it checks save
 * fields, visible texts, tips and Play.Errors. Play.Boot starts a fresh player, and Play.Boot(dir:
 * ...) relaunches an earlier player's save directory, so one test can act as several players in
 * turn. The helpers bundle repeated sequences: Named and Created register players, OperatorCode
 * mints codes in the operator scene, Away sends a few commands to a closed port, and Under
 * collects list rows. Tests in one xunit collection never run in parallel with each other.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static Play;

// The online jobs through the game's own panels, against the server stand-in.
// The server keeps its state for the whole test run, so each test names its players and mazes uniquely.
[Collection("Play")]
public class OnlineTests
{
    /// <summary>
    /// Format "N" gives 32 hex digits with no hyphens, and the first six are kept, so Unique("Al")
    /// is "Al" followed by six hex characters, eight characters in all.
    /// </summary>
    static string Unique(string stem) => stem + Guid.NewGuid().ToString("N").Substring(0, 6);

    /// <summary>The T's on the active objects under t (a list's rows), in order.</summary>
    static T[] Under<T>(Component t) where T : Component =>
        t.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf)
            .SelectMany(c => new[] { c.GetComponent<T>() }.Where(x => x != null).Concat(Under<T>(c))).ToArray();

    /// <summary>
    /// Both overloads walk the hierarchy depth first. For each active child they take its own T, if
    /// it has one, and then the T's below it, so rows come out in hierarchy order. An inactive
    /// child is skipped together with everything under it, because the walk never descends into it.
    /// </summary>
    static T[] Under<T>(GameObject g) where T : Component => Under<T>(g.transform);

    /// <summary>A player named through the leaderboard's name panel.</summary>
    static void Named(string name)
    {
        // The 0.1 s wait gives the server's reply time to land before the panel is closed.
        Play.Do("call RecordPanel.OpenRecordPanel", "set CreateNamePanel.ifd " + name, "call CreateNamePanel.UploadName", "wait 0.1", "call RecordPanel.ClosePanel");
        // GemName is filled only once the upload has been accepted, as the refusals in the first
        // test show, so this line confirms the server took the name.
        Assert.Equal(name, Play.Save.GemName);
    }

    /// <summary>The operator tool makes a code (type 0 diamonds, 1 leaves); the menu is loaded again. The code is a roll
    /// (MathUtils.GetRandomNumber): a seed of its own keeps it apart from the other tests' codes on the same server.</summary>
    static string OperatorCode(int type, int count)
    {
        // The seed comes from a new GUID's hash, so each call rolls from a different starting
        // point. droDownType picks the reward kind and infCount its amount.
        Play.Do("call GlobalManager.loadScene ActivityScene", "wait 0.02", "seed " + Guid.NewGuid().GetHashCode(),
            "set ActivityController.droDownType " + type, "set ActivityController.infCount " + count, "call ActivityController.CreateActitviryCode");
        // The code is read here, while the activity scene is still loaded, before the menu scene
        // is loaded back.
        string code = Play.Find<ActivityController>().txtNumber.text;
        Play.Do("call GlobalManager.loadScene BattleScene2", "wait 0.02");
        // A valid code is exactly six digits: "012345" passes, while "12345" or "1234567" fails.
        Assert.Matches("^[0-9]{6}$", code);
        return code;
    }

    /// <summary>The commands with the server away (a closed port), then the server back.</summary>
    static void Away(params string[] lines)
    {
        // HOST is a private static field of ApiManager, so it can only be reached by reflection.
        // It holds the base address that every request is built on.
        FieldInfo host = typeof(ApiManager).GetField("HOST", BindingFlags.NonPublic | BindingFlags.Static);
        object online = host.GetValue(null);
        // Port 1 on loopback has no listener, so each request made while this address is set fails
        // to connect.
        host.SetValue(null, "http://127.0.0.1:1/gateway/api/");
        // The finally block puts the address back even when a command throws, so later steps and
        // later tests reach the server again.
        try { Play.Do(lines); } finally { host.SetValue(null, online); }
    }

    /// <summary>
    /// Opens the reward panel, types the code into secretOrder and redeems it. The panel stays open
    /// on a refusal, which ACodeRedeemsOnce relies on.
    /// </summary>
    static void Redeem(string code) =>
        Play.Do("call UIMainController.OpenRewardDiamondsPanel", "set RewardPanel.secretOrder " + code, "call RewardPanel.RewardDiamonds");

    /// <summary>One round placed and kept, the first wave under way, then the run ended: the game-over screen.</summary>
    static void PlayARoundAndEnd()
    {
        // Five stones go on row 0, tiles (0,0) through (4,0), using Play.Place.
        for (int x = 0; x < 5; x++) Place(x, 0);
        // RetainGem keeps the tapped round, and the 1 s wait lets the first wave start.
        // ForcedEndGame then ends the run, which starts its uploads.
        Play.Do("tap 0 0", "call UIController.RetainGem", "wait 1", "call BtattleSetPanel.ForcedEndGame", "wait 0.1");
        Assert.True(Play.Find<FailureInterface>().gameObject.activeSelf, "the game-over screen");
    }

    /// <summary>
    /// The name panel refuses three inputs in turn: empty, too long and offline. It then accepts a
    /// unique name, and a later player is refused that same name.
    /// </summary>
    [Fact]
    public void ANameIsMadeOnTheServerAndEachRefusalShowsItsTip()
    {
        Play.Boot();
        string name = Unique("Al");
        // Nothing has been typed yet, so the empty-name check answers first.
        Play.Do("call RecordPanel.OpenRecordPanel", "call CreateNamePanel.UploadName", "wait 0.6");
        Assert.Contains("Please enter a name", Tips());
        Play.Do("set CreateNamePanel.ifd ABCDEFGHIJKLMNOPQRST", "call CreateNamePanel.UploadName", "wait 0.6"); // 20: too long
        Assert.Contains("That name is too long", Tips());
        // Only the local reachability flag is changed, so the refusal comes from the game's own
        // check. The finally block restores it for every later step.
        Application.internetReachability = NetworkReachability.NotReachable;
        try { Play.Do("set CreateNamePanel.ifd " + name, "call CreateNamePanel.UploadName"); }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
        Assert.Contains("No network connection", Tips());
        // None of the three refusals stored a name.
        Assert.Equal("", Play.Save.GemName);

        // The same name now goes through with reachability restored, and the wait lets the reply
        // arrive.
        Play.Do("set CreateNamePanel.ifd " + name, "call CreateNamePanel.UploadName", "wait 0.1");
        Assert.Equal(name, Play.Save.GemName);
        // The server hands back a nonzero id for the new player.
        Assert.NotEqual(0, Play.Save.UserId);
        Assert.False(Play.Find<CreateNamePanel>().gameObject.activeSelf);
        Assert.Equal(name + ": not ranked", Play.Find<RecordPanel>().rankingInformation.text); // the board it was asked for
        Assert.Equal("", Play.Errors);

        Play.Boot(); // another player wants the same name
        Play.Do("call RecordPanel.OpenRecordPanel", "set CreateNamePanel.ifd " + name, "call CreateNamePanel.UploadName", "wait 0.6");
        Assert.Contains("That name is taken", Tips());
        // The refused second player keeps both defaults: an empty name and user id 0.
        Assert.Equal("", Play.Save.GemName);
        Assert.Equal(0, Play.Save.UserId);
        Assert.Equal("", Play.Errors);
    }

    /// <summary>
    /// Two players, a then b, each end one run that reaches neither a first wave nor any maze step.
    /// Player b then reads all six boards, where a tie in value puts the earlier upload first.
    /// </summary>
    [Fact]
    public void GameOverUploadsAndTheBoardsShowEachCycleTheOwnRowTheRankLineAndTheLocalTop3()
    {
        string a = Unique("Wa"), b = Unique("Wb");
        foreach (string name in new[] { a, b })
        {
            Play.Boot();
            Named(name);
            Play.Save.NoviceGemMode = 1; // novice mode done: normal runs go on the board
            // Mode 1 with StartGamegScene false starts a normal run from the menu.
            Play.Do("call UIMainController.gameModeChoice 1", "call UIMainController.StartGamegScene false", "wait 0.5");
            PlayARoundAndEnd(); // the uploads run in the background
        }
        // After the loop the current player is b, the one who uploaded last.
        Play.Do("call FailureInterface.StartAgain", "wait 0.5"); // back to the menu
        var rp = Play.Find<RecordPanel>();
        // Hints are looked up by board - 1: boards 3 and 6 show no hint line.
        string[] hints = { "Today", "This week", "", "Today", "This week", "" };
        for (int board = 1; board <= 6; board++)
        {
            // The board number itself is the argument. Boards 1 to 3 call WaveNumberRank with 1 to
            // 3, and boards 4 to 6 call LabyrinthStepRank with 4 to 6.
            Play.Do("call RecordPanel.OpenRecordPanel", (board <= 3 ? "call RecordPanel.WaveNumberRank " : "call RecordPanel.LabyrinthStepRank ") + board, "wait 0.1");
            var rows = Under<RecordsPrfbae>(rp.content);
            // Single fails unless each player's name appears on exactly one row of every board.
            var mine = rows.Single(r => r.textName.text == b);
            var theirs = rows.Single(r => r.textName.text == a);
            // Ranks count from 1, so the top row is rank 1.
            int rank = Array.IndexOf(rows, mine) + 1;
            Assert.Equal(rank.ToString(), mine.textSeri.text);
            // Player a sits above b exactly when a's value is at least b's. With both at 0, a must
            // come first.
            Assert.Equal(int.Parse(theirs.textNumb.text) >= int.Parse(mine.textNumb.text), Array.IndexOf(rows, theirs) < rank - 1); // equal: the earlier upload first
            // The player's own row uses this name colour, and the other player's row uses a
            // different one.
            Assert.Equal(new Color(1, 0.38431373f, 0.3137255f, 1), mine.textName.color);
            Assert.NotEqual(mine.textName.color, theirs.textName.color);
            // The summary line names b and the same rank as the row, followed by more text in
            // brackets.
            Assert.StartsWith(b + ": rank " + rank + " (", rp.rankingInformation.text);
            Assert.Equal(hints[board - 1], rp.messageHintText.text);
            var values = rows.Select(r => int.Parse(r.textNumb.text)).ToList();
            // Every board lists its values from highest to lowest.
            Assert.Equal(values.OrderByDescending(v => v), values);
            if (board <= 3) Assert.Equal("0", mine.textNumb.text); // the runs ended in the first wave
        }
        // Both are called directly rather than through Play.Do, so no frame passes between them
        // and the online reply arrives after the local board is already shown.
        rp.WaveNumberRank(1); rp.LocalWavenumberRanking(); // two taps in one frame: the board's reply comes after the second
        Play.Do("wait 0.1");
        var local = Under<RecordsPrfbae>(rp.content);
        // The local board always shows three rows, even though b has played only once.
        Assert.Equal(3, local.Length);
        // The first row carries today's date, and the two unused rows show the zero placeholder
        // date.
        Assert.Equal(DateTime.Now.ToString("yyyy:MM:dd") + "|0000.00.00|0000.00.00", string.Join("|", local.Select(r => r.textTime.text)));
        Assert.Equal("", Play.Errors);
    }

    /// <summary>
    /// A non-Chinese UI culture shows each unseen notice at launch, one after another, and counts
    /// them. A Chinese culture shows none and leaves the count at 0.
    /// </summary>
    [Fact]
    public void NoticesNewerThanNoticeCountShowInOrderOnlyForANonChineseSystem()
    {
        // The thread's UI culture is saved here and restored in finally, so other tests see it
        // unchanged.
        var ui = Thread.CurrentThread.CurrentUICulture;
        try
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-GB");
            // A fresh save has NoticeCount 0, so the first notice opens at launch.
            Play.Boot();
            var bb = Play.Find<BulletinBoardPanel>();
            Assert.True(bb.gameObject.activeSelf);
            Assert.Equal("Welcome", bb.nulletinName.text);
            // Closing one notice brings up the next one instead of hiding the board.
            Play.Do("call BulletinBoardPanel.ClosePanel");
            Assert.Equal("Challenges", bb.nulletinName.text);
            Play.Do("call BulletinBoardPanel.ClosePanel");
            Assert.False(bb.gameObject.activeSelf);
            // Both notices were seen, so the count now stands at 2.
            Assert.Equal(2, Play.Save.NoticeCount);
            Play.Do("call GlobalManager.loadScene BattleScene2", "wait 0.02"); // the menu again: nothing newer
            Assert.False(Play.Find<BulletinBoardPanel>().gameObject.activeSelf);

            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            Play.Boot();
            // Under zh-CN the board stays hidden at launch.
            Assert.False(Play.Find<BulletinBoardPanel>().gameObject.activeSelf);
            Assert.Equal(0, Play.Save.NoticeCount);
            Assert.Equal("", Play.Errors);
        }
        finally { Thread.CurrentThread.CurrentUICulture = ui; }
    }

    /// <summary>The player's challenge run: the round, the game over, the menu again with the challenge tip.</summary>
    static void PlayTheChallengeAndComeBack()
    {
        // The challenge run ends the same way as a board run.
        PlayARoundAndEnd();
        Assert.Equal(0, Play.Save.ChallengeID); // the score went up
        // Going back to the menu shows the challenge tip panel.
        Play.Do("call FailureInterface.StartAgain", "wait 0.5");
        Assert.True(Play.Find<ChallengeTipsPanel>().gameObject.activeSelf);
        Play.Do("call ChallengeTipsPanel.ClickPanel", "wait 0.1"); // my challenges: the joined ones
    }

    /// <summary>A challenge of one place made by a new player with 1000 leaves; its id.</summary>
    static int Created(string name, int stake, string password)
    {
        // Every challenge starts from a fresh player holding 1000 leaves.
        Play.Boot();
        Play.Save.CurrencyBone = 1000;
        // The challenge panel asks for a name before anything else, so one is uploaded here
        // without waiting.
        Play.Do("call ChallengePanel.OpenPanel", "set CreateNamePanel.ifd " + name, "call CreateNamePanel.UploadName");
        Play.Do("set Establish.people 20", "set Establish.ticket 100", "call Establish.RecordingChallenges");
        Assert.Contains("绿叶不足！", Tips()); // 20 x 100 > 1000
        // One place at 99 leaves is within budget, but the stake is below the minimum of 100.
        Play.Do("set Establish.people 1", "set Establish.ticket 99", "call Establish.RecordingChallenges");
        Assert.Contains("绿叶最少100！", Tips());
        Play.Do("set Establish.people 65536", "set Establish.ticket 65536", "call Establish.RecordingChallenges"); // 2^32 leaves, not 0
        // No challenge came out of the overflowing request either.
        Assert.Equal(0, Play.Save.ChallengeID);
        // The valid request is one place at the given stake and password, followed by a wait for
        // the server.
        Play.Do("set Establish.people 1", "set Establish.ticket " + stake, "set Establish.password " + password, "call Establish.RecordingChallenges", "wait 0.5");
        // The stake leaves the purse at once: with a stake of 200, 1000 becomes 800.
        Assert.Equal(1000 - stake, Play.Save.CurrencyBone);
        // Type 1 marks the creator; a joiner gets type 2.
        Assert.Equal(1, Play.Save.ChallengeType);
        return Play.Save.ChallengeID;
    }

    /// <summary>A new player with these leaves finds the challenge by its id in the join list.</summary>
    static ChallengePreset Listed(int id, int leaves)
    {
        // A new player with the given leaves names itself, opens join list 1, searches the id and
        // clicks, then the row found is returned.
        Play.Boot();
        Play.Save.CurrencyBone = leaves;
        Play.Do("call ChallengePanel.OpenPanel", "set CreateNamePanel.ifd " + Unique("Cb"), "call CreateNamePanel.UploadName",
            "call ChallengePanel.SwicthPanel 1", "wait 0.1", "set Participation.text " + id, "call Participation.CliskPanel", "wait 0.1");
        return Play.Find<ChallengePreset>();
    }

    /// <summary>
    /// One creator and one joiner, each with a 200-leaf stake. The joiner's result waits through an
    /// outage until the next launch. Each side settles only while the server answers, and the
    /// creator's relaunch shows the challenge as done.
    /// </summary>
    [Fact]
    public void AChallengeIsCreatedPlayedJoinedWithItsPasswordPlayedAndSettledByEachSide()
    {
        string a = Unique("Ca"), password = Unique("p");
        int id = Created(a, 200, password);
        // Play.Dir is kept so the creator's save can be relaunched later.
        string creator = Play.Dir;
        PlayTheChallengeAndComeBack();
        // Display 1 lists the challenges this player created.
        Play.Do("call Challenge.SwichDisplay 1", "wait 0.1");
        Assert.Equal("挑战编号：" + id + "|进行中", Play.Find<CreatePreset>().textA.text + "|" + Play.Find<CreatePreset>().textG.text);

        var row = Listed(id, 1000);
        // The join row shows the creator's name and the 200 stake.
        Assert.Equal("创建者ID：" + a + "|200", row.textB.text + "|" + row.textD.text);
        // No password has been typed yet, so the click is refused.
        Play.Do("call ChallengePreset.ClickPanel");
        Assert.Contains("密码不对！", Tips());
        Play.Do("set ChallengePreset.inputField " + password, "call ChallengePreset.ClickPanel", "wait 0.5");
        // Joining takes the stake: 1000 - 200 = 800.
        Assert.Equal(800, Play.Save.CurrencyBone);
        Assert.Equal(2, Play.Save.ChallengeType);
        for (int x = 0; x < 5; x++) Place(x, 0);
        Play.Do("tap 0 0", "call UIController.RetainGem", "wait 1");
        Away("call BtattleSetPanel.ForcedEndGame", "wait 0.1", "call FailureInterface.StartAgain", "wait 0.5"); // the server away at the game over
        Assert.Equal("", Play.Errors);
        Assert.NotEqual(0, Play.Save.MazeMax); // the records are saved; the score waits for the next launch
        Assert.NotEqual(0, Play.Save.ChallengeID);
        // Relaunching the same save uploads the pending score, which clears ChallengeID.
        Play.Boot(dir: Play.Dir);
        Assert.Equal(0, Play.Save.ChallengeID);
        // Panel 2 lists the challenges this player has joined.
        Play.Do("call ChallengePanel.OpenPanel", "call ChallengePanel.SwicthPanel 2", "wait 0.1");
        Assert.Equal("挑战编号：" + id, Play.Find<ParticipatePreset>().textA.text);
        // With the server unreachable, opening the result is refused with a tip.
        Away("call ParticipatePreset.ClickPanel");
        Assert.Contains("No network connection", Tips());
        Play.Do("call ParticipatePreset.ClickPanel");
        var csp = Play.Find<ChallengeSettlementPanel>();
        Assert.Equal("挑战失败|-200", csp.textA.text + "|" + csp.textD.text); // equal scores: the creator wins
        // Confirming the settlement is refused offline too, so nothing is paid twice.
        Away("call ChallengeSettlementPanel.ClickPanel");
        Assert.Contains("No network connection", Tips());
        Play.Do("call ChallengeSettlementPanel.ClickPanel", "wait 0.1");
        Assert.Equal(800, Play.Save.CurrencyBone); // 200 + (-200)
        // Once settled, the joined challenge drops out of the list.
        Assert.Empty(Under<ParticipatePreset>(Play.Find<Challenge>().content));
        Assert.Equal("", Play.Errors);

        Play.Boot(dir: creator); // the creator launches again: the challenge is done
        Play.Do("call ChallengePanel.OpenPanel");
        // Each of the three lists is opened with the server unreachable, one after another.
        foreach (string list in new[] { "ChallengePanel.SwicthPanel 1", "ChallengePanel.SwicthPanel 2", "Challenge.SwichDisplay 1" })
        {
            Away("call " + list, "wait 0.1"); // each list, the server away: the loading hides, the tip says why
            // The list's name is passed as the failure message, so a failing assert says which
            // list it was.
            Assert.False(Play.Find<ChallengePanel>().loding.activeSelf, list);
            Assert.Contains("No network connection", Tips());
        }
        Play.Find<ChallengePanel>().SwicthPanel(2); Play.Find<Challenge>().SwichDisplay(1); // in one frame: the joined list (empty) answers after the switch
        Play.Do("wait 0.1");
        Assert.False(Play.Find<Challenge>().textC.gameObject.activeSelf);
        // The creator's row reads done, with one win, no losses and no places left.
        Assert.Equal("已完成|赢/输/剩 1/0/0", Play.Find<CreatePreset>().textG.text + "|" + Play.Find<CreatePreset>().textJ.text);
        Play.Do("call CreatePreset.ClickPanel");
        // The settlement panel shows 200 to be paid.
        Assert.Equal("200", Play.Find<EndSettlementPanel>().textB.text);
        Play.Do("call EndSettlementPanel.ClickPanel", "wait 0.1");
        Assert.Equal(1200, Play.Save.CurrencyBone); // 800 + 200 x 1 + 200
        // After payment the created challenge leaves the list.
        Assert.Empty(Under<CreatePreset>(Play.Find<Challenge>().content));
        Assert.Equal("", Play.Errors);
    }

    /// <summary>
    /// One player builds a one-stone maze and uploads it twelve times, edits one upload to private
    /// and deletes the local copy. A second player pages, searches, downloads and plays it, and a
    /// third sees each list fail with the server down.
    /// </summary>
    [Fact]
    public void MazesAreUploadedModifiedListedPagedSearchedDownloadedAndDeleted()
    {
        string a = Unique("Ma"), tag = Unique("T");
        Play.Boot();
        // Tapping tile (0,0) in the editor places the single stone that the end of this test looks
        // for, saved as "Spiral".
        Play.Do("call SelfBuiltLabyrinthPanel.OpenPanel", "set CreateNamePanel.ifd " + a, "call CreateNamePanel.UploadName",
            "call SelfBuiltLabyrinthPanel.NewlyAdded", "wait 0.5", "tap 0 0", "call CanvasUI.CreatingStones",
            "call CanvasUI.PreservationLabyrinth", "set CanvasUI.mazeName Spiral", "call CanvasUI.PreservationLabyrinthData",
            "call CanvasUI.ReturnHomePage", "wait 0.5", "call SelfBuiltLabyrinthPanel.OpenPanel");
        var sblp = Play.Find<SelfBuiltLabyrinthPanel>();
        // The upload is tried first with no title, and is refused.
        Play.Do("call SelfBuiltMazeDataPreset.UploadMaze", "call UploadMaze.UploadMazeData");
        Assert.Contains("Enter a maze title", Tips());
        // Twelve uploads, tag-0 to tag-11. The descriptions contain '+' and '&' so the round trip
        // of those characters can be checked at the next assert.
        for (int i = 0; i <= 11; i++)
            Play.Do("call SelfBuiltMazeDataPreset.UploadMaze", "set UploadMaze.title " + tag + "-" + i, "set UploadMaze.describe d+" + i + "&x", "call UploadMaze.UploadMazeData");
        Assert.Contains("Uploaded", Tips());
        Assert.False(Play.Find<UploadMaze>().gameObject.activeSelf);

        // Both tabs are requested without a frame between them.
        Play.Do("call SelfBuiltLabyrinthPanel.UploadMaze", "call SelfBuiltLabyrinthPanel.DownloadMaze", "wait 0.1");
        Assert.Empty(Under<WebMapPreset>(sblp.contentM)); // the uploaded tab's late reply is not built into the downloads
        Play.Do("call SelfBuiltLabyrinthPanel.UploadMaze", "wait 0.1");
        var mine = Under<WebMapPreset>(sblp.contentM);
        // All twelve uploads are listed, with the oldest, tag-0, first.
        Assert.Equal(12, mine.Length);
        // The listed length matches the local maze it was uploaded from.
        Assert.Equal(Play.Save.LabyrinthDataS[0].leng.ToString(), mine[0].lengthText.text);
        Assert.Equal(tag + "-0|d+0&x", mine[0].titleText.text + "|" + mine[0].descriptionText.text);
        // The description is quoted because it contains spaces. onShelf false with ofShelf true
        // takes the maze off the public list.
        Play.Do("call WebMapPreset.ModifyMap", "set ModifyMaze.title " + tag + "-x", "set ModifyMaze.describe \"private & 1+1=2\"",
            "set ModifyMaze.onShelf false", "set ModifyMaze.ofShelf true", "call ModifyMaze.ModifyMazeData", "wait 0.1");
        Assert.Contains("Changes saved", Tips());
        var modified = Under<WebMapPreset>(sblp.contentM)[0];
        Assert.Equal(tag + "-x|private & 1+1=2", modified.titleText.text + "|" + modified.descriptionText.text);

        // The local copy is deleted, and a confirm box appears first.
        Play.Do("call SelfBuiltLabyrinthPanel.LocalMaze", "call SelfBuiltMazeDataPreset.DeleteMaze");
        Assert.True(Play.Find<DefinitionBoxPanel>().gameObject.activeSelf);
        Play.Do("call DefinitionBoxPanel.ImplementResult true", "call DefinitionBoxPanel.ClosePanel");
        // Confirming clears local slot 0 and removes its row.
        Assert.Null(Play.Save.LabyrinthDataS[0]);
        Assert.Empty(Under<SelfBuiltMazeDataPreset>(sblp.contentS));

        Play.Boot(); // another player: the online list, 10 a page, the private one left out
        Play.Do("call SelfBuiltLabyrinthPanel.OpenPanel", "set CreateNamePanel.ifd " + Unique("Mb"), "call CreateNamePanel.UploadName",
            "set SelfBuiltLabyrinthPanel.findContent " + tag, "call SelfBuiltLabyrinthPanel.NetworkMaze", "wait 0.1");
        sblp = Play.Find<SelfBuiltLabyrinthPanel>();
        // The first page holds ten mazes.
        Assert.Equal(10, Under<WebMapPreset>(sblp.contentW).Length);
        Play.Do("set SelfBuiltLabyrinthPanel.bar 0", "call SelfBuiltLabyrinthPanel.EndDrag", "call SelfBuiltLabyrinthPanel.EndDrag", "wait 0.1"); // twice before page 2 came
        var online = Under<WebMapPreset>(sblp.contentW);
        // The online list runs newest first and leaves out the private tag-0, so it shows tag-11
        // down to tag-1.
        Assert.Equal(Enumerable.Range(1, 11).Reverse().Select(i => tag + "-" + i), online.Select(r => r.titleText.text));
        Assert.Equal(2, sblp.mapListPageNumber);
        // Page 2 was the last page.
        Assert.False(sblp.IsHaveNextPage);
        Play.Do("call SelfBuiltLabyrinthPanel.FindMaze"); // the same text searched: page 1 again, rows 180 high, then page 2
        // Ten rows at 180 each give a height of 1800.
        Assert.Equal(10 * 180, sblp.contentW.GetComponent<RectTransform>().sizeDelta.y);
        Play.Do("set SelfBuiltLabyrinthPanel.bar 0", "call SelfBuiltLabyrinthPanel.EndDrag", "wait 0.1");
        // The second page adds the eleventh row.
        Assert.Equal(11, Under<WebMapPreset>(sblp.contentW).Length);
        // The private title is not found by search.
        Play.Do("set SelfBuiltLabyrinthPanel.findContent " + tag + "-x", "call SelfBuiltLabyrinthPanel.FindMaze");
        Assert.Contains("No maze found", Tips());
        Play.Do("set SelfBuiltLabyrinthPanel.findContent " + tag + "-3", "call SelfBuiltLabyrinthPanel.FindMaze");
        Assert.Contains("Search done", Tips());
        var found = Under<WebMapPreset>(sblp.contentW).Single();
        Assert.StartsWith(a + "  0", found.informationText.text); // author, downloads
        // Downloading puts the maze into the downloaded list of contentM.
        Play.Do("call WebMapPreset.DownloadMap", "wait 0.1");
        var downloaded = Under<WebMapPreset>(sblp.contentM).Single();
        Assert.Equal(tag + "-3", downloaded.titleText.text);
        Assert.StartsWith(a + "  ", downloaded.informationText.text);
        // The downloaded maze is used for a new game, then PD is called.
        Play.Do("call WebMapPreset.UseMap", "call SelfBuiltLabyrinthPanel.ClosePanel", "call UIMainController.StartGamegScene false", "wait 0.5", "call UIController.PD");
        // Only tiles holding a basePreset clone count as marked.
        var marked = GemstoneController.gc.gst.Where(f => f.transform.Cast<Transform>().Any(t => t.name == "basePreset(Clone)"));
        Assert.Equal(new[] { 545 }, marked.Select(f => f.ID)); // A's one stone, tile (0, 0)
        Assert.Equal("", Play.Errors);

        // A third, fresh player opens every list with the server unreachable.
        Play.Boot();
        foreach (var tab in new[] { "UploadMaze", "DownloadMaze", "NetworkMaze", "FindMaze" })
            Away("call SelfBuiltLabyrinthPanel." + tab, "wait 0.1"); // each list request fails
        Assert.False(Play.Find<SelfBuiltLabyrinthPanel>().lodingImage.activeSelf);
        // Tips appear to be joined by '|', and each of the four failures adds one "No maze found".
        Assert.Equal(4, Tips().Split('|').Count(t => t == "No maze found"));
        Assert.Equal("", Play.Errors);
    }

    /// <summary>
    /// Operator codes fund a player with 3000 of each currency. That player then converts 1000
    /// diamonds and 3000 leaves into codes, and a fresh player redeems both.
    /// </summary>
    [Fact]
    public void GiftCodesAreMadeByTheOperatorAndFromDiamondsOrLeavesAndRedeemedByAnotherPlayer()
    {
        Play.Boot();
        // An empty count makes nothing.
        Play.Do("call GlobalManager.loadScene ActivityScene", "wait 0.02", "set ActivityController.infCount \"\"", "call ActivityController.CreateActitviryCode");
        Assert.True(Play.Find<ActivityController>().btnCreate.enabled); // a cleared count: nothing made, the button back
        Redeem(OperatorCode(0, 3000));
        Redeem(OperatorCode(1, 3000));
        // Redeeming both operator codes gave 3000 diamonds and 3000 leaves.
        Assert.Equal(3000, Play.Save.CurrencyGem);
        Assert.Equal(3000, Play.Save.CurrencyBone);
        // Generate with no name opens the name panel first.
        Play.Do("call GeneratePanel.OpenPanel", "call GeneratePanel.Generate");
        Assert.True(Play.Find<CreateNamePanel>().gameObject.activeSelf);
        Play.Do("set CreateNamePanel.ifd " + Unique("Ga"), "call CreateNamePanel.UploadName",
            "set GeneratePanel.inputField 999", "call GeneratePanel.Generate");
        // 999 is below the 1000-diamond minimum, so a confirm panel explains it.
        Assert.Equal("At least 1000 diamonds or 3000 leaves", ConfirmPanel.current.content.text);
        Play.Do("call ConfirmPanel.Confirm", "set GeneratePanel.inputField 1000", "call GeneratePanel.Generate");
        var gp = Play.Find<GeneratePanel>();
        string gems = gp.Code;
        Assert.Equal("Code: " + gems, gp.display.text);
        // Making the code took 1000 diamonds: 3000 - 1000.
        Assert.Equal(2000, Play.Save.CurrencyGem);
        // SwitchReward 1 switches to leaves, and all 3000 are turned into a code.
        Play.Do("call GeneratePanel.ClosePanel", "call GeneratePanel.OpenPanel", "call GeneratePanel.SwitchReward 1",
            "set GeneratePanel.inputField 3000", "call GeneratePanel.Generate");
        string leaves = gp.Code;
        Assert.Equal(0, Play.Save.CurrencyBone);

        Play.Boot();
        Redeem(gems);
        Redeem(leaves);
        // The new player gets 1000 diamonds and 3000 leaves from the two codes.
        Assert.Contains("+1000 diamonds", Tips());
        Assert.Equal(1000, Play.Save.CurrencyGem);
        Assert.Equal(3000, Play.Save.CurrencyBone);
        Assert.Equal("", Play.Errors);
    }

    /// <summary>
    /// Each code pays only its first redeemer, whether it came from the operator tool or from a
    /// player.
    /// </summary>
    [Fact]
    public void ACodeRedeemsOnce()
    {
        Play.Boot();
        string code = OperatorCode(0, 100);
        Redeem(code);
        // The second redeem of the same code pays nothing.
        Redeem(code);
        Assert.Equal(100, Play.Save.CurrencyGem);
        Assert.Contains("Invalid code", Tips());
        // The reward panel stays open after the refusal.
        Assert.True(Play.Find<RewardPanel>().gameObject.activeSelf);

        // 100 + 1000 = 1100 diamonds; making a 1000-diamond code then leaves 100.
        Redeem(OperatorCode(0, 1000));
        Play.Do("call GeneratePanel.OpenPanel", "call GeneratePanel.Generate", "set CreateNamePanel.ifd " + Unique("Ra"),
            "call CreateNamePanel.UploadName", "set GeneratePanel.inputField 1000", "call GeneratePanel.Generate");
        string made = Play.Find<GeneratePanel>().Code;
        Redeem(made); // the first to redeem it (here its maker) is paid; nobody after
        // Redeeming its own code brings the maker back to 1100.
        Assert.Equal(1100, Play.Save.CurrencyGem);
        Play.Boot(); // another player
        Redeem(code);
        Redeem(made);
        // A fresh player gets nothing from either used code.
        Assert.Equal(0, Play.Save.CurrencyGem);
        Assert.Equal("", Play.Errors);
    }

    /// <summary>
    /// Settling pays nothing while the challenge's place is unplayed. Each side is paid once, and a
    /// second click only shows the settled tip.
    /// </summary>
    [Fact]
    public void SettlePaysEachSideOnceAndOnlyWhenTheChallengeIsDone()
    {
        string password = Unique("p");
        int id = Created(Unique("Sa"), 300, password);
        string creator = Play.Dir;
        PlayTheChallengeAndComeBack();
        // The creator asks to settle before anyone has joined.
        Play.Do("call Challenge.SwichDisplay 1", "wait 0.1", "call CreatePreset.ClickPanel", "call EndSettlementPanel.ClickPanel");
        Assert.Contains("the challenge is still running", Tips()); // its one place not played yet
        // Nothing was paid: 1000 - 300 = 700 still stands.
        Assert.Equal(700, Play.Save.CurrencyBone);

        Listed(id, 299);
        Play.Do("set ChallengePreset.inputField " + password, "call ChallengePreset.ClickPanel");
        Assert.Contains("绿叶不足！", Tips()); // 299 < 300: not joined
        Assert.Equal(0, Play.Save.ChallengeID);
        // The purse is topped up to exactly the stake, which is enough to join.
        Play.Save.CurrencyBone = 300;
        Play.Do("call ChallengePreset.ClickPanel", "wait 0.5");
        // Joining took the whole 300.
        Assert.Equal(0, Play.Save.CurrencyBone);
        PlayTheChallengeAndComeBack();
        // The second settle click comes after the first reply has arrived, and is refused.
        Play.Do("call ParticipatePreset.ClickPanel", "call ChallengeSettlementPanel.ClickPanel", "wait 0.1", "call ChallengeSettlementPanel.ClickPanel");
        Assert.Contains("the challenge has been settled", Tips());
        Assert.Equal(0, Play.Save.CurrencyBone); // lost: 300 - 300, once

        Play.Boot(dir: creator);
        // The creator settles after the joiner has played, then clicks again.
        Play.Do("call ChallengePanel.OpenPanel", "call ChallengePanel.SwicthPanel 2", "call Challenge.SwichDisplay 1", "wait 0.1",
            "call CreatePreset.ClickPanel", "call EndSettlementPanel.ClickPanel", "wait 0.1", "call EndSettlementPanel.ClickPanel");
        Assert.Contains("the challenge has been settled", Tips());
        Assert.Equal(1300, Play.Save.CurrencyBone); // 700 + 300 x 1 + 300, once
        Assert.Equal("", Play.Errors);
    }
}
