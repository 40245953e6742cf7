using System;
using System.IO;
using UnityEngine;
using Xunit;

// the engine's state is static: one test at a time, each in a new scene
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets the example's level in a new scene, with its own save folder.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly Level level;
    protected readonly string dataPath;
    protected GUIScript gui { get { return level.gui; } }
    protected string SaveFile { get { return Path.Combine(dataPath, "playerInfo.dat"); } }

    protected SceneTest()
    {
        Host.QuietLog(true);
        dataPath = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Host.SetDataPath(dataPath);
        PauseScript.isGameOver = false;
        TutorialRunner.tutorialStep = 0;
        level = new Level();
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
    }

    /// <summary>wakes the scene and runs its first frame, then one more that takes back the camera's first shake</summary>
    protected static void Begin()
    {
        Host.Begin();
        Frames(2);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(0.02f);
        }
    }

    /// <summary>a still click on a world point: the mouse moves there, then presses</summary>
    protected static void Click(Vector3 world)
    {
        Vector3 screen = Host.ScreenPoint(world);
        Host.MoveMouse(screen.x, screen.y);
        Frames(1);
        Host.Press();
        Frames(1);
        Host.Release();
        Frames(1);
    }

    /// <summary>opens the menu, buys the tower, clicks the floor there and confirms</summary>
    protected GameObject PlaceTower(int id, Vector3 spot)
    {
        if (!gui.menuOut)
        {
            gui.dropBuild();
        }
        gui.GetReadyToSpawnTowerOfType(id);
        Click(spot);
        GameObject tower = GUIScript.towerBought;
        level.towerInterface.ConfirmTowerPlacement();
        Frames(1);
        return tower;
    }

    /// <summary>an enemy standing at a point, on a path that leads away from it</summary>
    protected Enemy MakeEnemy(Vector3 at, int health, float speed = 0)
    {
        Enemy enemy = UnityEngine.Object.Instantiate(level.spawnManager.typeOneEnemyPrefab).GetComponent<Enemy>();
        enemy.health = health;
        enemy.moveSpeed = enemy.maxSpeed = speed;
        enemy.slowSpeed = speed / 2;
        enemy.pointValuePerShot = 5;
        enemy.enemyPath = new[] { at, at + new Vector3(0, 0, 40) };
        return enemy;
    }

    /// <summary>no waves, so a test's own enemies are the only ones</summary>
    protected void NoWaves()
    {
        level.spawnManager.numberOfTypeOneEnemies = 0;
        level.spawnManager.numberOfTypeTwoEnemies = 0;
        level.bossSpawner.numberOfTypeOneBosses = 0;
    }
}
