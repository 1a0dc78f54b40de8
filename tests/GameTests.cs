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
        return Type(commands);
    }

    static string Type(params string[] commands)
    {
        string status = Program.Status();
        foreach (string command in commands)
            status = Program.Run(command);
        return status;
    }

    /// <summary>The command that puts the mouse over world point x, y.</summary>
    static string Mouse(float x, float y) => $"mouse {800 + 100 * x} {400 + 100 * y}";

    static GameObject TileAt(float x, float y) => Tagged("TileBuilder").Single(tile => At(tile) == (x, y));

    static bool Lit(float x, float y) => TileAt(x, y).transform.GetChild(0).GetComponent<SpriteRenderer>().enabled;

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

    [Fact]
    public void PlacesTheChosenBuildingOnEachFreeTileWithSmoke()
    {
        Play("start", "tower", Mouse(1.25f, 0.5f));
        Assert.True(Lit(1.25f, 0.5f));
        Type("press", "release");
        GameObject tower = Assert.Single(Tagged("building"));
        Assert.Equal(("Tower(Clone)", "Buildings", (1.25f, 0.5f)), (tower.name, tower.transform.parent.gameObject.name, At(tower)));
        Assert.True(TileAt(1.25f, 0.5f).GetComponent<tileObject>().hasBuilding);
        particlePlay smoke = tower.GetComponentInChildren<particlePlay>();
        Assert.True(smoke.pe.GetComponent<ParticleSystem>().isPlaying);
        Assert.Same(smoke.transform, smoke.pe.transform.parent);
        Type("wait 0.8");
        Assert.True(smoke != null);
        Type("wall", Mouse(2.25f, -1f), "press", Mouse(2.75f, -1f), Mouse(3.25f, -1f), "release", "mine", Mouse(-2.25f, -1f), "press", "release");
        Assert.True(smoke == null && tower != null);
        Assert.False(Lit(3.25f, -1f));
        Assert.Equal(new[] { "Tower(Clone) (1.25, 0.5)", "Wall(Clone) (2.25, -1)", "Wall(Clone) (2.75, -1)", "Wall(Clone) (3.25, -1)", "Mine(Clone) (-2.25, -1)" },
            Tagged("building").Select(building => $"{building.name} {At(building)}"));
    }

    [Fact]
    public void PlacesNothingOnAnOccupiedTileInCursorModeOrOverAResource()
    {
        Play("start", "wall", Mouse(1.25f, 0.5f), "press", "release", "press", "release");
        (float x, float y) = At(Tagged("noPlace")[0]);
        Type("cursor", Mouse(2.25f, 0.5f), "press", "release", "wall", Mouse(x, y), "press", "release");
        Assert.Single(Tagged("building"));
    }
}
