using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheHostReachesMainWithTheFirstRowOfBlocks()
    {
        Play.Start();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Counts only blocks with a BlockMB component as the row.
        var row = BlockCreator.instance.blocks.Where(b => b.GetComponent<BlockMB>() != null).ToList();
        Assert.InRange(row.Count, 3, 5);
        // Bounds are inclusive, so an x of 1 or 7 passes.
        Assert.All(row, b => Assert.InRange(b.transform.position.x, 1, 7));
        Assert.Equal("1/1", Play.Text("ScoreText"));
        string screen = Host.Screen();
        Assert.Contains("HPBar: width 500, colour (0, 1, 0)", screen);
        Assert.Contains("music: Music1", screen);
        // Any recorded engine error fails the test, even if all checks above passed.
        Assert.Empty(Engine.Errors);
    }
}
