// The start: plays the level of Level.cs as a user would, through the scripts' own handlers and
// the stand-in's input, printing the HUD once a second until the level is won or lost.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    const float Step = 0.02f;

    public static void Main()
    {
        Host.QuietLog(true);
        string data = Path.Combine(Path.GetTempPath(), "tower-defence-example");
        Directory.CreateDirectory(data);
        File.Delete(Path.Combine(data, "playerInfo.dat"));
        Host.SetDataPath(data);

        Level level = new Level();
        Host.Begin();
        // the second frame takes back the camera's first shake
        Host.Frame(Step);
        Host.Frame(Step);

        // open the build menu, buy the tracking tower and click the floor beside the path
        level.gui.dropBuild();
        level.gui.GetReadyToSpawnTowerOfType(2);
        Console.WriteLine("bought tower 2, energy now " + GUIScript.energy);
        Vector3 spot = Host.ScreenPoint(new Vector3(-2, 0, 3));
        Host.MoveMouse(spot.x, spot.y);
        Host.Frame(Step);
        Host.Press();
        Host.Frame(Step);
        Host.Release();
        Host.Frame(Step);
        Console.WriteLine("tower placed at " + GUIScript.towerBought.transform.position);
        level.towerInterface.ConfirmTowerPlacement();

        float nextPrint = 0;
        while (!level.gui.winGame.activeSelf && !level.gui.endgame.activeSelf && Time.time < 600)
        {
            Host.Frame(Step);
            if (Time.time >= nextPrint)
            {
                Console.WriteLine("t " + Time.time.ToString("0") + "s  energy " + level.gui.energyCount.text + "  enemies " + level.gui.enemyCount.text + "  health " + level.gui.health);
                nextPrint += 1;
            }
        }
        Console.WriteLine(level.gui.winGame.activeSelf ? "The level is won." : level.gui.endgame.activeSelf ? "The level is lost." : "The level did not end.");
    }
}
