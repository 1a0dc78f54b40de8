using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>A new game from the menu at time 0, Random seeded, then the commands typed.</summary>
    static string Play(params string[] commands)
    {
        System.Console.SetError(System.IO.TextWriter.Null);
        Time.frameCount = 0;
        Random.InitState(1);
        Input.buttonHeld = false;
        Program.Register();
        SceneManager.LoadScene(0);
        return commands.Select(Program.Run).LastOrDefault() ?? Program.Status();
    }

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    static (float, float) At(GameObject o) => (o.transform.position.x, o.transform.position.y);

    [Fact]
    public void StartMenuLoadsTheGameWithItsGridAndResources()
    {
        Assert.Equal("t=0.00 scene=0", Play());
        Assert.StartsWith("t=0.10 scene=1 round=1 zombies=5 tiles=450 resources=11", Program.Run("start"));
        var rows = Enumerable.Range(0, 15).Select(row => 3.5f - 0.5f * row);
        var columns = Enumerable.Range(0, 30).Select(column => -7.25f + 0.5f * column);
        var tiles = Tagged("TileBuilder");
        Assert.All(tiles, tile => Assert.Equal("Grid", tile.transform.parent.gameObject.name));
        Assert.Equal(rows.SelectMany(y => columns.Select(x => (x, y))).ToHashSet(), tiles.Select(At).ToHashSet());
        var resources = Tagged("noPlace");
        Assert.Equal(11, resources.Length);
        Assert.Subset(tiles.Select(At).ToHashSet(), resources.Select(At).ToHashSet());
    }
}
