using Xunit;

// The maze rule every wave and the editor rest on: A* over the grid walks only free cells.
public class PathfindingTests
{
    [Fact]
    public void PathGoesAroundStonesAndIsEmptyWhenCut()
    {
        Element[,] set = Element.initElement2(5, 5, 1, 1, 0, 0);
        for (int row = 0; row < 4; row++)
            set[row, 2].elementCategory = (ElementCategory)Floor.FloorCategory.Stone;

        var path = Navigate1.find(set[0, 0], set[0, 4], set);
        Assert.Equal(set[0, 0], path[0]);
        Assert.Equal(set[0, 4], path[path.Count - 1]);
        Assert.Contains(set[4, 2], path);
        Assert.DoesNotContain(path, e => e.elementCategory != ElementCategory.Nothing);

        set[4, 2].elementCategory = (ElementCategory)Floor.FloorCategory.Stone;
        Assert.Empty(Navigate1.find(set[0, 0], set[0, 4], set));
    }
}
