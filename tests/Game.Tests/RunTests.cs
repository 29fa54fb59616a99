using UnityEngine;
using Xunit;

// J1, J18, J19: a run from the menu, as a player drives it.
public class RunTests
{
    [Fact]
    public void NewRunPlacesKeepsAndPlaysTheFirstWave()
    {
        Play.Boot();
        Play.Do("call UIMainController.StartGamegScene false", "wait 0.5");
        var gc = GemstoneController.gc;
        Assert.Equal(400, gc.goldCoin);
        for (int x = 0; x < 5; x++) Play.Do("tap " + x + " 0", "call UIController.CreateGem");
        Play.Do("tap 0 0", "call UIController.RetainGem", "wait 40");

        Assert.Single(gc.totalSumgemstone);
        Assert.True(gc.goldCoin > 400, "kills earn gold");
        Assert.Equal("", Play.Errors);
    }
}
