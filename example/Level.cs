// The host's part of a scene: builds one level as the engine's scene file would hold it, on the
// stand-in in stubs/. The start (Program.cs) and the tests play it.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The constructor makes every object while the scene is loading, so no Awake, OnEnable or Start
/// runs until Host.Begin, and every field set here is in place before any script reads it.
/// </summary>
public class Level
{
    /// <summary>
    /// The path component and every path-name field of both spawners are set from this one
    /// constant, so they cannot drift apart.
    /// </summary>
    public const string PathName = "EnemyPath";
    public Camera camera;
    public CameraPan cameraPan;
    public GameObject floor, teslaTower, startComponents;
    public GUIScript gui;
    public towerInterfaceManager towerInterface;
    public EnemySpawnManager spawnManager;
    public BossSpawner bossSpawner;
    public GameController gameController;
    public PoolerScript pool;
    public UseOrGetCharge revive;
    public GetCharges chargesText;
    // the tower prefabs, in the order the game prices them
    public GameObject[] towers;

    /// <summary>
    /// Starts a new scene, with nothing kept from the last one, and builds the level in it. Its
    /// objects wake when the host begins the scene.
    /// </summary>
    public Level()
    {
        // With false, every root object goes, kept ones too, and resources, time, ads and input
        // are reset; it also marks the scene as loading, so the objects made below stay asleep.
        Host.NewScene(false);

        // the rig pans level with the ground; the main camera below it looks down
        cameraPan = Make("CameraRig", null, typeof(CameraPan)).GetComponent<CameraPan>();
        // A child of the rig, so moving the rig carries it; the MainCamera tag below is how
        // Camera.main and Host.ScreenPoint find it.
        camera = Make("Main Camera", cameraPan.gameObject, typeof(Camera), typeof(VignetteAndChromaticAberration), typeof(CameraChake), typeof(CameraDistort)).GetComponent<Camera>();
        camera.tag = "MainCamera";
        // If the camera sits at the rig's origin, height 30 and z -12, a view pitched 65 degrees
        // down meets the floor about 30 / tan 65° ≈ 14 units ahead, near z = 2, by the path's end
        // at the origin.
        camera.transform.rotation = Quaternion.Euler(65, 0, 0);
        cameraPan.transform.position = new Vector3(0, 30, -12);
        cameraPan.speed = 1;
        cameraPan.xMoveDelta = 1;
        cameraPan.yMoveDelta = 1;
        float[,] corners = { { -20, -20 }, { 20, -20 }, { -20, 20 }, { 20, 20 } };
        for (int i = 0; i < 4; i++)
        {
            Make("CameraBoundary", null, typeof(MeshRenderer), typeof(CameraBoundary)).transform.position = new Vector3(corners[i, 0], 0, corners[i, 1]);
        }

        floor = Make("Floor", null, typeof(Collider));
        floor.tag = "Floor";
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.transform.localScale = new Vector3(60, 1, 60);
        // Left at the origin, which is the path's last node, so the enemies end their walk on it.
        teslaTower = Make("TeslaTower", null, typeof(TeslaTower));

        // the enemies walk in from the left and end at the tesla tower
        iTweenPath path = Make("Path", null, typeof(iTweenPath)).GetComponent<iTweenPath>();
        path.pathName = PathName;
        // Straight, the legs are 15, 10 and 5 units, 30 in all; any curve through the nodes in
        // this order is at least that long.
        path.nodes.AddRange(new[] { new Vector3(-20, 0, 10), new Vector3(-5, 0, 10), new Vector3(-5, 0, 0), new Vector3(0, 0, 0) });

        // One prefab, held outside the scene, serves both enemy types and the boss; they differ
        // only in the numbers set on the spawners.
        GameObject enemy = Host.Hold(Make("Enemy", null, typeof(Enemy)));
        spawnManager = Make("EnemySpawnManager", null, typeof(EnemySpawnManager)).GetComponent<EnemySpawnManager>();
        spawnManager.transform.position = new Vector3(-20, 0, 10);
        spawnManager.spawnDelay = 1;
        // Five type-one, three type-two and one boss make nine enemies; if each hit does the
        // towers' projectileStrength of 10, they take 3, 5 and 12 hits for health 30, 50 and 120.
        spawnManager.numberOfTypeOneEnemies = 5;
        spawnManager.typeOneEnemyPrefab = enemy;
        spawnManager.typeOneSpawnRate = 2;
        spawnManager.enemyOneHealth = 30;
        spawnManager.enemyOneMoveSpeed = 3;
        spawnManager.enemyOneAttackPower = 2;
        spawnManager.enemyOnePathName = PathName;
        spawnManager.enemyOneEnergyValue = 5;
        spawnManager.numberOfTypeTwoEnemies = 3;
        spawnManager.typeTwoEnemyPrefab = enemy;
        spawnManager.typeTwoSpawnRate = 3;
        spawnManager.enemyTwoHealth = 50;
        spawnManager.enemyTwoMoveSpeed = 2;
        spawnManager.enemyTwoAttackPower = 3;
        spawnManager.enemyTwoPathName = PathName;
        spawnManager.enemyTwoEnergyValue = 5;

        bossSpawner = Make("BossSpawner", null, typeof(BossSpawner)).GetComponent<BossSpawner>();
        bossSpawner.transform.position = new Vector3(-20, 0, 10);
        bossSpawner.numberOfTypeOneBosses = 1;
        bossSpawner.typeOneBossPrefab = enemy;
        bossSpawner.typeOneBossSpawnRate = 1;
        bossSpawner.bossOneHealth = 120;
        bossSpawner.bossOneMoveSpeed = 1.5f;
        bossSpawner.bossOneAttackPower = 5;
        bossSpawner.bossOnePathName = PathName;
        bossSpawner.bossOneEnergyValue = 10;

        // If the spawners pass on their attack values, enemies reaching the tesla tower take 2, 3
        // and 5 from the GUI's health: all nine cost 5 × 2 + 3 × 3 + 5 = 24, more than this 20,
        // the eight small ones alone 19.
        Make("LevelInfo", null, typeof(LevelInfo)).GetComponent<LevelInfo>().health = 20;
        startComponents = Make("StartComponents", null, typeof(StartComponents));
        gameController = Make("GameController", null, typeof(GameController)).GetComponent<GameController>();

        GameObject projectile = Host.Hold(Make("Projectile", null, typeof(Projectile)));
        pool = Make("Pool", null, typeof(PoolerScript)).GetComponent<PoolerScript>();
        // PoolerScript.Start makes 20 inactive copies of it; with all 20 in flight GetPooledObject
        // gives null.
        pool.pooledObject = projectile;
        pool.pooledAmount = 20;
        Host.Hold(Make("MoveToPoint", null), "MoveToPoint");

        // Each id equals the prefab's index here; the slow and tracking kinds appear twice, with
        // different ids.
        towers = new[] { Tower<TowerStraight>(0), Tower<TowerDiagonal>(1), Tower<TowerTracking>(2), Tower<TowerSlow>(3), Tower<TowerSlow>(4), Tower<TowerTracking>(5) };

        GameObject canvas = Make("Canvas", null);
        gui = Make("GUI", canvas, typeof(GUIScript)).GetComponent<GUIScript>();
        gui.availableTowers = towers;
        gui.spawnLocation = Make("SpawnLocation", null).transform;
        gui.energyCount = Make("EnergyText", canvas, typeof(Text)).GetComponent<Text>();
        gui.enemyCount = Make("EnemyText", canvas, typeof(Text)).GetComponent<Text>();
        gui.healthbar = Make("HealthBar", canvas, typeof(Image)).GetComponent<Image>();
        gui.refillHealth = Sound("RefillHealth", canvas);
        gui.cannotBuy = Sound("CannotBuy", canvas);
        gui.canBuy = Sound("CanBuy", canvas);
        gui.siren = Sound("Siren", canvas);
        for (int i = 0; i < 6; i++)
        {
            gui.buttons.Add(Make("TowerButton" + i, canvas, typeof(Button)));
        }
        for (int i = 0; i < 2; i++)
        {
            gui.dropMesh.Add(Make("DropMesh" + i, canvas));
        }
        gui.winGame = Make("WinMenu", canvas);
        // Both menus start hidden; the start's loop ends as soon as either becomes active.
        gui.winGame.SetActive(false);
        gui.endgame = Make("EndMenu", canvas);
        gui.endgame.SetActive(false);
        // Under the hidden end menu, so Begin does not wake it; its OnEnable refreshes the charge
        // count only once the menu is shown.
        chargesText = Make("ChargesText", gui.endgame, typeof(Text), typeof(GetCharges)).GetComponent<GetCharges>();
        GameObject reviveButton = Make("ReviveButton", gui.endgame, typeof(Button), typeof(UseOrGetCharge));
        revive = reviveButton.GetComponent<UseOrGetCharge>();
        revive.buttonText = Make("Label", reviveButton, typeof(Text)).GetComponent<Text>();
        revive.endGameComponents = gui.endgame;

        towerInterface = Make("TowerInterface", canvas, typeof(towerInterfaceManager)).GetComponent<towerInterfaceManager>();
        towerInterface.cancelButton = Make("Cancel", canvas, typeof(Button));
        towerInterface.SellButton = Make("Sell", canvas, typeof(Button));
        towerInterface.confirmPlacementButton = Make("Confirm", canvas, typeof(Button));
        towerInterface.RotateButton = Make("Rotate", canvas, typeof(Button));
        towerInterface.extraRotate = Make("ExtraRotate", canvas, typeof(Button));
        towerInterface.extraRotateBackground = Make("ExtraRotateBackground", canvas, typeof(Image));
        towerInterface.backGround = Make("Background", canvas, typeof(Image));
        foreach (GameObject menuPart in new[] { towerInterface.SellButton, towerInterface.confirmPlacementButton, towerInterface.RotateButton, towerInterface.extraRotate, towerInterface.extraRotateBackground })
        {
            // Only the cancel button and the background stay visible at first.
            menuPart.SetActive(false);
        }
        towerInterface.percentTowerEnergyReturn = 0.5f;
        towerInterface.click = Sound("Click", canvas);
    }

    // a tower prefab: collider, spawn point, range nodes, range line, light, placement and a grid
    // snapper that is off until the tower is placed
    GameObject Tower<T>(int id) where T : CombatTower
    {
        GameObject tower = Host.Hold(Make(typeof(T).Name, null, typeof(Collider), typeof(Rigidbody), typeof(LineRenderer), typeof(T), typeof(ConfirmPlacementScript), typeof(GridSnapper), typeof(AudioSource)));
        tower.GetComponent<GridSnapper>().enabled = false;
        Make("spawnPoint", tower);
        Make("Light", tower, typeof(Light));
        T combat = tower.GetComponent<T>();
        combat.towerID = id;
        combat.projectileSpeed = 12;
        combat.projectileStrength = 10;
        // When the prefab is instantiated, Host.Copy relinks this field and the nodes array to the
        // copy's own AudioSource and range nodes.
        combat.shotSound = tower.GetComponent<AudioSource>();
        // Eight nodes, which UpdateDiskAOE stands 45 degrees apart: for radius r, node 0 goes to
        // the tower's position plus (r, 0, 0) and node 2 to plus (0, 0, r).
        combat.nodes = new GameObject[8];
        for (int i = 0; i < combat.nodes.Length; i++)
        {
            combat.nodes[i] = Make("RangeNode", tower);
        }
        return tower;
    }

    AudioSource Sound(string name, GameObject parent)
    {
        AudioSource source = Make(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = new AudioClip();
        return source;
    }

    /// <summary>
    /// An object with the given components under the given parent; missing art is left blank.
    /// </summary>
    public static GameObject Make(string name, GameObject parent, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }
}
