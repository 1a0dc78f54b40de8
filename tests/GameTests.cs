/*
 * Every test starts a fresh game through Play, then types console commands with Program.Run and
 * checks the status text or the objects it finds by tag. Play resets the shared static state
 * first: the frame count behind Time.time, the random seed, the held button and the scene
 * builders. Helpers put zombies down directly by copying the spawner's prefabs, so tests don't
 * wait for the random waves. Each expected time assumes 0.02 s frames, and each command other than
 * wait adds 0.1 s.
 */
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
        // Debug.Log writes to standard error, which is silenced here.
        System.Console.SetError(System.IO.TextWriter.Null);
        Time.frameCount = 0;
        Random.InitState(1);
        // A test that ends on press without release would otherwise leave the button held.
        Input.buttonHeld = false;
        Program.Register();
        SceneManager.LoadScene(0);
        return Type(commands);
    }

    static string Type(params string[] commands)
    {
        // The status is taken before any command, so Play() with no commands returns the menu
        // status.
        string status = Program.Status();
        foreach (string command in commands)
            status = Program.Run(command);
        return status;
    }

    /// <summary>The command that puts the mouse over world point x, y.</summary>
    static string Mouse(float x, float y) => $"mouse {800 + 100 * x} {400 + 100 * y}";

    /// <summary>
    /// Positions are compared exactly; Single throws if no tile or more than one sits there.
    /// </summary>
    static GameObject TileAt(float x, float y) => Tagged("TileBuilder").Single(tile => At(tile) == (x, y));

    /// <summary>Leaves one zombie, made from prefab 0 (minion) or 1 (tank), at x, y; the others go.</summary>
    static GameObject Alone(int prefab, float x, float y)
    {
        // Destroy takes effect at the end of the next frame, so the old zombies remain until the
        // next command runs.
        foreach (GameObject other in Tagged("Zombie"))
            Object.Destroy(other);
        return Spawn(prefab, x, y);
    }

    /// <summary>One more zombie, made from prefab 0 (minion) or 1 (tank), at x, y.</summary>
    static GameObject Spawn(int prefab, float x, float y)
    {
        GameObject zombieParent = Program.waves.zombieParent;
        // The copy goes under Zombies, and its fields that point into the prefab are remapped to
        // the copy.
        GameObject zombie = Object.Instantiate(zombieParent.GetComponent<SpawnBehaviour>().zombieSpawn[prefab], zombieParent.transform);
        zombie.transform.position = new Vector3(x, y, -0.1f);
        return zombie;
    }

    /// <summary>Units a second over the next 0.2 s.</summary>
    static float Speed(GameObject zombie)
    {
        Vector3 before = zombie.transform.position;
        Type("wait 0.2");
        // Only x and y count, e.g. 0.3 units in 0.2 s is 1.5 a second.
        Vector3 moved = zombie.transform.position - before;
        return System.MathF.Sqrt(moved.x * moved.x + moved.y * moved.y) / 0.2f;
    }

    /// <summary>
    /// Child 0 is the tile prefab's Highlight.
    /// </summary>
    static bool Lit(float x, float y) => TileAt(x, y).transform.GetChild(0).GetComponent<SpriteRenderer>().enabled;

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    static (float, float) At(GameObject o) => (o.transform.position.x, o.transform.position.y);

    [Fact]
    public void StartMenuLoadsTheGameWithItsGridAndResources()
    {
        Assert.Equal("t=0.00 scene=0", Play());
        Assert.StartsWith("t=0.10 scene=1 round=1 zombies=5 tiles=450 resources=11", Program.Run("start"));
        // 15 rows from 3.5 down to -3.5 and 30 columns from -7.25 to 7.25, 0.5 apart, give the 450
        // tiles.
        var rows = Enumerable.Range(0, 15).Select(row => 3.5f - 0.5f * row);
        var columns = Enumerable.Range(0, 30).Select(column => -7.25f + 0.5f * column);
        var tiles = Tagged("TileBuilder");
        Assert.All(tiles, tile => Assert.Equal("Grid", tile.transform.parent.gameObject.name));
        Assert.Equal(rows.SelectMany(y => columns.Select(x => (x, y))).ToHashSet(), tiles.Select(At).ToHashSet());
        var resources = Tagged("noPlace");
        Assert.Equal(11, resources.Length);
        // Every resource sits on a tile position.
        Assert.Subset(tiles.Select(At).ToHashSet(), resources.Select(At).ToHashSet());
    }

    [Fact]
    public void PlacesTheChosenBuildingOnEachFreeTileWithSmoke()
    {
        Play("start", "tower", Mouse(1.25f, 0.5f));
        Assert.True(Lit(1.25f, 0.5f));
        // Press and release each run 5 frames, and the tower is placed between them.
        Type("press", "release");
        GameObject tower = Assert.Single(Tagged("building"));
        Assert.Equal(("Tower(Clone)", "Buildings", (1.25f, 0.5f)), (tower.name, tower.transform.parent.gameObject.name, At(tower)));
        Assert.True(TileAt(1.25f, 0.5f).GetComponent<tileObject>().hasBuilding);
        particlePlay smoke = tower.GetComponentInChildren<particlePlay>();
        Assert.True(smoke.pe.GetComponent<ParticleSystem>().isPlaying);
        Assert.Same(smoke.transform, smoke.pe.transform.parent);
        Type("wait 0.8");
        Assert.True(smoke != null);
        // A drag with the button held over three tiles places a wall on each; after about 1 s more
        // the smoke has gone but the tower stands.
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
        // The cursor mode click and the click over the first resource both place nothing, so only
        // the first wall is left.
        Type("cursor", Mouse(2.25f, 0.5f), "press", "release", "wall", Mouse(x, y), "press", "release");
        Assert.Single(Tagged("building"));
    }

    [Fact]
    public void WavesComeFromTheEdgesAndGrowEachRound()
    {
        Play("start");
        Assert.All(Tagged("Zombie"), zombie =>
        {
            int x = (int)System.MathF.Round(zombie.transform.position.x), y = (int)System.MathF.Round(zombie.transform.position.y);
            // Rounded spawn points lie in the bands y 7, 8, -8 or -7 with x in -10..9, or x ±10
            // with y in -6..5.
            Assert.True((y is 7 or 8 or -8 or -7) && x >= -10 && x <= 9 || (x is -10 or 10) && y >= -6 && y <= 5, $"({x}, {y})");
        });
        foreach (GameObject zombie in Tagged("Zombie"))
            zombie.GetComponent<zombieHealth>().takeDamage(20);
        // No zombies appear within 4.9 s of round 2, and 10 have appeared by 5.1 s, twice the
        // first round's 5.
        Assert.Contains("round=2 zombies=0", Type("wait 4.9"));
        Assert.Contains("round=2 zombies=10", Type("wait 0.2"));
    }

    /// <summary>
    /// The wall covers x up to 0.5, so the minion's solid 0.2 circle touches it once its centre is
    /// under 0.7; the edge tile at 7.25 ends at 7.5, so the tank's 0.25 circle meets it under 7.75.
    /// </summary>
    [Theory]
    [InlineData(0, 3f, 1.5f, 0.65f, 0.7f)] // a minion stops while it touches the wall at the centre
    [InlineData(1, 10f, 0.75f, 7.72f, 7.75f)] // a tank stops on the first trigger, the grid's edge tile
    public void ZombieWalksTowardTheCentreAtItsSpeedAndStops(int prefab, float x, float speed, float stopsFrom, float stopsTo)
    {
        Play("start", "wall", Mouse(0.25f, 0), "press", "release");
        GameObject zombie = Alone(prefab, x, 0);
        Type("wait 0.5");
        Assert.Equal(speed, Speed(zombie), 2);
        Type("wait 3.5");
        Assert.Equal(0, Speed(zombie));
        Assert.InRange(zombie.transform.position.x, stopsFrom, stopsTo);
    }

    [Fact]
    public void TankWalksOnThroughAMinionsDetector()
    {
        Play("start");
        GameObject tank = Alone(1, 10, 0);
        // The minion is spawned on top of the tank, so the tank starts inside the minion's 0.3
        // detector.
        Spawn(0, 10, 0);
        Type("wait 0.5");
        Assert.Equal(0.75f, Speed(tank), 2);
    }

    [Fact]
    public void MinionHitsTheBuildingItTouchesEveryHalfSecondUntilItFalls()
    {
        Play("start", "wall", Mouse(0.25f, 0), "press", "release");
        GameObject minion = Alone(0, 2, 0);
        healthModifier health = Tagged("building")[0].GetComponentInChildren<healthModifier>();
        // The first hit falls between 3.95 s and 4.05 s, and the bar follows health over 100.
        Type("wait 3.95");
        Assert.Equal(100, health.healthAmount);
        Type("wait 0.1");
        Assert.Equal((90f, 0.9f), (health.healthAmount, health.healthBar.fillAmount));
        health.takeHealing(10);
        Assert.Equal((100f, 1f), (health.healthAmount, health.healthBar.fillAmount));
        Type("wait 0.4");
        Assert.Equal(100, health.healthAmount);
        Type("wait 0.1");
        Assert.Equal(90, health.healthAmount);
        // Nine more 10-point hits every 0.5 s take 90 to 0, and the minion walks on at 1.5.
        Type("wait 4.5");
        Assert.Empty(Tagged("building"));
        Assert.Equal(1.5f, Speed(minion), 2);
    }

    [Fact]
    public void TowerTurnsToTheFirstZombieInRangeAndShootsItDown()
    {
        // The minion at -2.5 starts 2.75 from the tower, outside the turret's 2.7 reach with its
        // own 0.2 radius, and walks in.
        Play("start", "tower", Mouse(0.25f, 0), "press", "release");
        GameObject minion = Alone(0, -2.5f, 0);
        watchTowerShoot turret = Tagged("colliderIgnore")[0].GetComponent<watchTowerShoot>();
        zombieHealth health = minion.GetComponent<zombieHealth>();
        Type("wait 4.55");
        Assert.Same(minion, turret.nearestZombie);
        // right.x of -1 means the turret points along -x, toward the zombie.
        Assert.Equal(-1, turret.transform.right.x, 3);
        Assert.Equal((0, 20f), (Program.projectiles.transform.childCount, health.healthAmount));
        health.takeHealing(5);
        // A hit within 0.15 s takes the healed 25 back to 20.
        Type("wait 0.15");
        Assert.Equal(20, health.healthAmount);
        Type("wait 0.5");
        Assert.True(minion == null);
        Assert.Contains("round=2 zombies=0 tiles=450 resources=11 bullets=0", Program.Status());
        Object.Instantiate(turret.bullet, Program.projectiles.transform);
        // A copied bullet counts until some time between 1.9 s and 2.1 s.
        Assert.Contains("bullets=1", Type("wait 1.9"));
        Assert.Contains("bullets=0", Type("wait 0.2"));
    }
}
