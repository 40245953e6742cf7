/*
 * Plays the real level's waves against a weak or a well-placed tower. It checks spawning, path
 * walking, damage to the tesla tower, the boss wave, winning and the revive menu. RunUntil
 * advances frames until a condition holds or a span of game time passes, and leaves the assertion
 * to the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// waves, the boss, the win and the revive
public class WaveTests : SceneTest
{
    // a tower far from the tesla tower, too weak to reach the path
    void StartWithAWeakTower()
    {
        Begin();
        PlaceTower(0, new Vector3(15, 0, -15));
    }

    static void RunUntil(System.Func<bool> done, float seconds)
    {
        // The limit is counted from the current Time.time, so only game time counts toward it.
        for (float end = Time.time + seconds; !done() && Time.time < end;)
        {
            Frames(1);
        }
    }

    [Fact]
    public void EnemiesSpawnWithTheirStatsWalkThePathAndStrikeTheTeslaTower()
    {
        StartWithAWeakTower();
        RunUntil(() => level.spawnManager.transform.childCount > 0, 5);
        Enemy first = level.spawnManager.GetComponentInChildren<Enemy>();
        Assert.Equal(30, first.health);
        // An enemy's slow speed is half its max speed.
        Assert.Equal(3f, first.maxSpeed);
        Assert.Equal(1.5f, first.slowSpeed);
        Assert.Equal(4, first.enemyPath.Length);

        Frames(50);
        // After one second of walking, the first enemy is at (-17, 0, 10).
        Assert.Equal(new Vector3(-17, 0, 10), first.transform.position);

        RunUntil(() => first == null, 15);
        Frames(1);
        // The enemy that reaches the tesla tower drops health to 18, 18/20 of the bar, and is
        // counted as dead.
        Assert.Equal(18f, gui.health);
        Assert.Equal(1, GUIScript.numberOfDeadEnemies);
        Assert.Equal(18f / 20f, gui.healthbar.fillAmount, 3);
        Assert.False(gui.endgame.activeSelf);

        // Left alone, the rest of the waves drain health to zero, which shows the end screen and
        // sets the game-over flag.
        RunUntil(() => gui.endgame.activeSelf, 60);
        Assert.Equal(0f, gui.health);
        Assert.True(PauseScript.isGameOver);
    }

    [Fact]
    public void SpawnsKeepTheirOwnRateAndTheSharedDelay()
    {
        level.spawnManager.typeOneSpawnRate = 0;
        level.spawnManager.typeTwoSpawnRate = 0;
        level.spawnManager.spawnDelay = 1;
        StartWithAWeakTower();
        RunUntil(() => level.spawnManager.transform.childCount > 0, 5);
        // With both rates at 0, only spawnDelay paces spawns: after 49 frames (0.98 s) there is
        // still one enemy, and after 51 frames (1.02 s) there are two.
        Frames(49);
        Assert.Equal(1, level.spawnManager.transform.childCount);
        Frames(2);
        Assert.Equal(2, level.spawnManager.transform.childCount);
    }

    [Fact]
    public void TheBossWaveFollowsOnceTheEnemiesAreGone()
    {
        level.spawnManager.numberOfTypeOneEnemies = 1;
        level.spawnManager.numberOfTypeTwoEnemies = 0;
        StartWithAWeakTower();
        // With a single enemy in the wave, the boss appears within five seconds of the wave being
        // fully spawned.
        RunUntil(() => level.spawnManager.haveAllEnemiesBeenSpawned, 30);
        Assert.False(level.spawnManager.bossIsDead);

        RunUntil(() => level.bossSpawner.transform.childCount > 0, 5);
        Assert.Equal("1", gui.enemyCount.text);
        Enemy boss = level.bossSpawner.GetComponentInChildren<Enemy>();
        Assert.Equal(120, boss.health);
        Assert.False(GUIScript.bossIsDead);

        // Setting the boss's health to zero is enough: two frames later both boss flags are set
        // and the counter shows 0.
        boss.health = 0;
        Frames(2);
        Assert.True(GUIScript.bossIsDead);
        Assert.True(level.bossSpawner.isBossDead);
        Assert.Equal("0", gui.enemyCount.text);
    }

    [Fact]
    public void ATowerBesideThePathWinsTheLevel()
    {
        Begin();
        PlaceTower(2, new Vector3(-2, 0, 3));
        // Ten seconds are not enough to win, but the full run must end in a win within 120 s.
        RunUntil(() => gui.winGame.activeSelf, 10);
        Assert.False(gui.winGame.activeSelf);

        RunUntil(() => gui.winGame.activeSelf || gui.endgame.activeSelf, 120);
        Assert.True(gui.winGame.activeSelf);
        Assert.True(gui.health > 0);
        Assert.True(GUIScript.energy > 150);
    }

    [Fact]
    public void ReviveSpendsAChargeThenAsksForAnAdThatGivesTwo()
    {
        Begin();
        GameController.control.charges = 1;
        Text charges = level.chargesText.GetComponent<Text>();
        gui.health = 0;
        // Health 0 shows the end screen with one charge and the Use Charge label.
        Frames(1);
        Assert.True(gui.endgame.activeSelf);
        Assert.Equal("1", charges.text);
        Assert.Equal("Use\nCharge", level.revive.buttonText.text);

        // Spending the charge restores 10 health and clears the game-over flag.
        level.revive.UseButton();
        Assert.Equal(0, GameController.control.charges);
        Assert.Equal(10f, gui.health);
        Assert.False(gui.endgame.activeSelf);
        Assert.False(PauseScript.isGameOver);
        Frames(1);
        Assert.False(gui.endgame.activeSelf);

        // lost again: the menu shows the charge count of now
        gui.health = 0;
        Frames(1);
        Assert.Equal("0", charges.text);
        Assert.Equal("Get\ncharges", level.revive.buttonText.text);

        // no ad ready: nothing changes
        level.revive.UseButton();
        Assert.Equal(0, GameController.control.charges);
        Assert.True(gui.endgame.activeSelf);

        // Once a finished rewarded video is loaded, the button grants two charges and the label
        // switches back, while the end screen stays up.
        Host.LoadAd("rewardedVideo", UnityEngine.Advertisements.ShowResult.Finished);
        level.revive.UseButton();
        Assert.Equal(2, GameController.control.charges);
        Assert.Equal("2", charges.text);
        Assert.Equal("Use\nCharge", level.revive.buttonText.text);
        Assert.True(gui.endgame.activeSelf);
    }
}
