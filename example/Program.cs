// The example start, doing the host's part for the scripts in src/: it builds the menu and game
// scenes with plain prefabs, runs the frames and feeds the mouse and the buttons from typed
// commands (README.md).
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Status dereferences the scene-1 fields only while scene 1 is loaded; the Run guards test them
/// first.
/// </summary>
public static class Program
{
    /// <summary>
    /// These are set by the scene builders and never cleared, but Unload marks old objects removed,
    /// so the overloaded == makes a stale menu or cursor compare equal to null.
    /// </summary>
    public static startMenu menu;
    public static moveToMouse cursor;
    public static rounds waves;
    public static GameObject buildings, projectiles;

    public static void Main()
    {
        // Register must come first, because LoadScene calls builders[index] directly and fails for
        // a missing index.
        Register();
        SceneManager.LoadScene(0);
        System.Console.WriteLine(Status());
        for (string line; (line = System.Console.ReadLine()) != null && line.Trim() != "quit";)
            System.Console.WriteLine(Run(line));
    }

    public static void Register()
    {
        // The invariant culture makes float.TryParse and the F2 and 0.## formats use '.', so
        // "mouse 925 450" parses and statuses match on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.builders[0] = () =>
        {
            MainCamera();
            menu = Make("Menu").AddComponent<startMenu>();
        };
        SceneManager.builders[1] = BuildGame;
    }

    /// <summary>Runs one command and answers with the status after it.</summary>
    public static string Run(string command)
    {
        // Empty entries are dropped, so extra spaces don't shift the arguments; an empty line
        // gives no words, FirstOrDefault is null and the default answer follows.
        string[] words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        // Both flags share x, which is safe because they need different word counts and can't both
        // hold; TryParse leaves 0 on failure.
        bool point = words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y);
        bool seconds = words.Length == 2 && float.TryParse(words[1], out x);
        switch (words.FirstOrDefault())
        {
            // The when guards send a command whose object is missing to the default answer, e.g.
            // "start" once the menu scene is unloaded.
            case "start" when menu != null: menu.onStartGameClick(); break;
            case "wall" when cursor != null: cursor.wallSelected(); break;
            case "mine" when cursor != null: cursor.mineSelected(); break;
            case "tower" when cursor != null: cursor.towerSelected(); break;
            case "cursor" when cursor != null: cursor.cursorSelected(); break;
            case "mouse" when point: Input.mousePosition = new Vector3(x, y, 0); break;
            // Engine.Frame clears buttonWentDown after one frame, so the press is seen as new for
            // a single frame while buttonHeld lasts until release.
            case "press": Input.buttonHeld = Input.buttonWentDown = true; break;
            case "release": Input.buttonHeld = false; break;
            // wait answers at once, without the extra 0.1 s the other commands add.
            case "wait" when seconds: Wait(x); return Status();
            default: return "unknown command: " + command + " (start, wall, mine, tower, cursor, mouse X Y, press, release, wait S, quit)";
        }
        // 0.1 s is 5 frames, so "start" from t=0 answers with t=0.10.
        Wait(0.1f);
        return Status();
    }

    public static void Wait(float seconds)
    {
        // Frames are rounded from seconds over 0.02, e.g. 0.2 gives 10; zero, negative or under
        // half a frame runs none.
        for (int frames = (int)System.Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
            Engine.Frame();
    }

    public static string Status()
    {
        string status = $"t={Time.time:F2} scene={SceneManager.loadedScene}";
        if (SceneManager.loadedScene != 1)
            return status;
        // Only direct children of Buildings are listed; each gets its own line below the summary.
        var built = Enumerable.Range(0, buildings.transform.childCount).Select(i => buildings.transform.GetChild(i).gameObject).ToList();
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        GameObject tile = cursor.currentTile;
        // smoke counts buildings that have a particlePlay anywhere beneath them.
        status += $" round={waves.round} zombies={zombies.Length} tiles={GameObject.FindGameObjectsWithTag("TileBuilder").Length}"
            + $" resources={GameObject.FindGameObjectsWithTag("noPlace").Length} bullets={projectiles.transform.childCount}"
            + $" smoke={built.Count(b => b.GetComponentInChildren<particlePlay>() != null)} tile={(tile == null ? "none" : At(tile))}";
        foreach (GameObject building in built)
        {
            healthModifier health = building.GetComponentInChildren<healthModifier>();
            // The 0.## format drops trailing zeros: 90 prints as 90, 92.5 as 92.5.
            status += $"\n{building.name} {At(building)} health {health.healthAmount:0.##} bar {health.healthBar.fillAmount:F2}";
        }
        foreach (GameObject zombie in zombies)
            status += $"\n{zombie.name} {At(zombie)}";
        return status;
    }

    static string At(GameObject o) => $"({o.transform.position.x:F2}, {o.transform.position.y:F2})";

    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root.
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// A prefab root keeps itself and its children out of frames, tag searches and contacts; Copy
    /// doesn't copy isPrefab, so an instantiated copy is in the scene.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") => new GameObject(name) { tag = tag, isPrefab = true };

    static void Box(GameObject on, bool trigger)
    {
        var box = on.AddComponent<BoxCollider2D>();
        // Contacts are strict, so 0.5 boxes set 0.5 apart only share an edge and don't touch.
        box.size = new Vector2(0.5f, 0.5f);
        box.isTrigger = trigger;
    }

    static void Circle(GameObject on, bool trigger, float radius)
    {
        var circle = on.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
    }

    static void MainCamera()
    {
        var camera = Make("Main Camera", "MainCamera").AddComponent<Camera>();
        // 800 pixels over 8 units is 100 pixels a unit around (800, 400), so the screen point
        // (925, 450) is the world point (1.25, 0.5).
        camera.orthographicSize = 4;
        camera.pixelWidth = 1600;
        camera.pixelHeight = 800;
        camera.transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>A building with its health bar three deep: Canvas / Back / Bar.</summary>
    static GameObject Building(string name)
    {
        GameObject building = Prefab(name, "building");
        Box(building, false);
        GameObject bar = Make("Bar", parent: Make("Back", parent: Make("Canvas", parent: building)));
        // Status finds this health and its bar depth first through the Canvas and Back objects.
        bar.AddComponent<healthModifier>().healthBar = bar.AddComponent<Image>();
        return building;
    }

    static GameObject Zombie(string name, float radius)
    {
        GameObject zombie = Prefab(name, "Zombie");
        Circle(zombie, false, radius);
        return zombie;
    }

    static void BuildGame()
    {
        MainCamera();

        GameObject tile = Prefab("GridPiece", "TileBuilder");
        Box(tile, true);
        tile.AddComponent<tileObject>();
        // The highlight is the tile's child 0 and starts hidden.
        Make("Highlight", parent: tile).AddComponent<SpriteRenderer>().enabled = false;
        Make("Grid").AddComponent<GenerateGrid>().gridPiece = tile;

        GameObject rock = Prefab("Rock", "noPlace"), tree = Prefab("Tree", "noPlace");
        Box(rock, true);
        Box(tree, true);
        Make("Resources").AddComponent<genResources>().resSpawn = new[] { rock, tree };

        buildings = Make("Buildings");

        GameObject bullet = Prefab("Bullet");
        Circle(bullet, true, 0.05f);
        bullet.AddComponent<bulletTravel>();
        GameObject tower = Building("Tower");
        // The turret is a 2.5 trigger circle under the tower, so each placed tower copy gets its
        // own turret aimed by its own script.
        GameObject turret = Make("Turret", "colliderIgnore", tower);
        turret.AddComponent<watchTowerShoot>().bullet = bullet;
        Circle(turret, true, 2.5f);
        GameObject smoke = Prefab("Smoke");
        GameObject particles = Make("Particles", parent: smoke);
        particles.AddComponent<ParticleSystem>();
        // This reference lies inside Smoke's hierarchy, so Instantiate points each copy's field at
        // that copy's own Particles.
        smoke.AddComponent<particlePlay>().pe = particles;

        GameObject cursorObject = Make("Cursor");
        cursor = cursorObject.AddComponent<moveToMouse>();
        // The cursor is only a 0.01 trigger circle.
        Circle(cursorObject, true, 0.01f);
        cursor.buildings = buildings;
        cursor.wall = Building("Wall");
        cursor.mine = Building("Mine");
        cursor.tower = tower;
        cursor.smokePlace = smoke;

        GameObject minion = Zombie("MinionZombie", 0.2f);
        minion.AddComponent<minionZombie>();
        minion.AddComponent<zombieHealth>();
        GameObject detector = Make("Detector", parent: minion);
        Circle(detector, true, 0.3f);
        // zombieParent points at the minion root, inside the copied hierarchy, so each spawned
        // copy's detector refers to its own minion.
        detector.AddComponent<zombieBuildingDetector>().zombieParent = minion;
        GameObject tank = Zombie("TankZombie", 0.25f);
        tank.AddComponent<tankZombie>();
        tank.AddComponent<zombieHealth>();

        GameObject zombieParent = Make("Zombies");
        var spawner = zombieParent.AddComponent<SpawnBehaviour>();
        // Index 0 is the minion prefab and 1 the tank; the tests spawn by these indexes.
        spawner.zombieSpawn = new[] { minion, tank };
        spawner.zombieParent = zombieParent;
        waves = zombieParent.AddComponent<rounds>();
        waves.zombieParent = zombieParent;

        // Status counts this object's children as bullets.
        projectiles = Make("Projectiles", "ProjectileParent");
    }
}
