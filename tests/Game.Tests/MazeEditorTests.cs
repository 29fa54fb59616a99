/*
 * Drives the maze editor through Play commands: stones are placed and deleted on tiles, the maze
 * is named and saved, and the stored LabyrinthDataS entry is then read back; for one maze, the
 * floors that a new battle marks are checked too. Tile (x, z) maps to floor ID (z + 16) * 33 + x +
 * 17, so (-13, 15) is 31 * 33 + 4 = 1027 and (-13, 16) is 32 * 33 + 4 = 1060.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The maze editor, as a player drives it. Tile (x, z) has floor ID (z + 16) * 33 + x + 17.
[Collection("Play")]
public class MazeEditorTests
{
    /// <summary>
    /// Each tile is given as "x z", tapped, then asked for a stone; a refused stone only raises a
    /// tip, so callers count the stones afterwards.
    /// </summary>
    static void Stones(params string[] tiles)
    {
        foreach (var t in tiles) Play.Do("tap " + t, "call CanvasUI.CreatingStones");
    }

    /// <summary>
    /// GlobalManager's held save is dropped before Play.Save is read, so the checks do not simply
    /// look at the object kept in memory.
    /// </summary>
    static UserData SaveOnDisk()
    {
        GlobalManager.userData = null;
        return Play.Save;
    }

    [Fact]
    public void BuiltMazeIsSavedListedAndDrawnInBattle()
    {
        Play.Boot();
        Play.Do("call SelfBuiltLabyrinthPanel.OpenPanel", "set CreateNamePanel.ifd Mazer", "call CreateNamePanel.UploadName",
            "call SelfBuiltLabyrinthPanel.NewlyAdded", "wait 0.1");
        Assert.Equal("EditingScenes", SceneManager.GetActiveScene().name);
        // three stones under turning point 1 (-12, 16); a fourth is placed and deleted; the view is switched
        Stones("-13 15", "-12 15", "-11 15", "-13 16");
        Play.Do("tap -13 16", "call CanvasUI.DeleteStones", "call CanvasUI.SwitchingPerspective");
        Play.Do("call CanvasUI.PreservationLabyrinth", "set CanvasUI.mazeName Corner", "call CanvasUI.PreservationLabyrinthData",
            "call CanvasUI.ReturnHomePage", "wait 0.1");

        var maze = SaveOnDisk().LabyrinthDataS.Single();
        // The fourth stone, at 1060, was deleted before saving, so only the three under the
        // turning point are stored.
        Assert.Equal(new[] { 1027, 1028, 1029 }, maze.mazeIDs.OrderBy(i => i));
        Assert.Equal(112, maze.leng); // 111 on the empty board
        Play.Do("call SelfBuiltLabyrinthPanel.OpenPanel");
        var row = Play.Find<SelfBuiltMazeDataPreset>();
        Assert.Equal("Corner", row.mazeName.text);
        Assert.Equal("112", row.mazeLeng.text);

        Play.Do("call SelfBuiltMazeDataPreset.ButtonUseMaze", "call SelfBuiltLabyrinthPanel.ClosePanel",
            "call UIMainController.StartGamegScene false", "wait 0.5", "call UIController.PD");
        // Battle floors with a basePreset(Clone) child are the ones drawn from the chosen maze.
        var marked = GemstoneController.gc.gst.Where(f => f.transform.Cast<Transform>().Any(t => t.name == "basePreset(Clone)"));
        Assert.Equal(new[] { 1027, 1028, 1029 }, marked.Select(f => f.ID).OrderBy(i => i));
        Assert.Equal("", Play.Errors);
    }

    [Fact]
    public void StoneThatCutsThePathIsRefusedAndNotSaved()
    {
        Play.Boot();
        Play.Do("call SelfBuiltLabyrinthPanel.NewlyAdded", "wait 0.1");
        var ec = Play.Find<EditingController>();
        Stones("-13 15", "-12 15", "-11 15", "-13 16");
        // The editor keeps its four stones and shows tip 56 instead of placing this one at 1062.
        Stones("-11 16"); // the last way out of turning point 1
        Assert.Equal(4, ec.stoneAggregates.Count);
        Assert.Equal(GameData.getText("56"), Play.Find<Tips>().tips);
        Play.Do("call CanvasUI.PreservationLabyrinth", "call CanvasUI.PreservationLabyrinthData");
        var maze = SaveOnDisk().LabyrinthDataS[0];
        Assert.Equal(new[] { 1027, 1028, 1029, 1060 }, maze.mazeIDs.OrderBy(i => i));
        Assert.Equal(112, maze.leng);

        // a deleted or cleared stone frees its tile for the route again
        Play.Do("tap -13 16", "call CanvasUI.DeleteStones");
        // Once 1060 is deleted, the same tile is accepted, and 1062 replaces it, so the count is
        // four again.
        Stones("-11 16");
        Assert.Equal(4, ec.stoneAggregates.Count);
        Play.Do("call CanvasUI.ClearStones", "call ConfirmPanel.Confirm", "call CanvasUI.PreservationLabyrinthData");
        maze = SaveOnDisk().LabyrinthDataS[0];
        Assert.Empty(maze.mazeIDs);
        Assert.Equal(111, maze.leng);
        Assert.Equal("", Play.Errors);
    }
}
